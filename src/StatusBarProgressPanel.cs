namespace ExifDataChanger
{
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// Status bar panel that shows the progress of a loading.
	/// </summary>
	public class StatusBarProgressPanel : StatusBarPanel
	{
		private Pen m_penPaneLine = new Pen(SystemColors.ControlDark, 1);
		private ProgressBar m_progressBar = new ProgressBar();

		// default constructor for StatusBarProgressPanel
		public StatusBarProgressPanel()
		{
			// Owner-drawn, so nothing is painted unless ParentDrawItemHandler is subscribed to the
			// status bar's DrawItem event.
			Style = StatusBarPanelStyle.OwnerDraw;
			BorderStyle = StatusBarPanelBorderStyle.None;
		}

		// The bar is a child of the status bar over this panel, so it repaints itself at each step.
		public ProgressBar ProgressBar
		{
			get
			{
				return m_progressBar;
			}
		}

		// event handler for StatusBar.DrawItem
		public void ParentDrawItemHandler(object sender, StatusBarDrawItemEventArgs sbdevent)
		{
			// Draw the panel, if it is the correct StatusBarPanel.
			if (sbdevent.Panel == this)
			{
				Rectangle rcBounds = sbdevent.Bounds;

				// As in StatusBarInfoPanel, the box is shrunk so the border stays inside the bounds.
				rcBounds.Height -= 1;
				rcBounds.Width -= 1;

				// Render the pen that surrounds the panel.
				sbdevent.Graphics.DrawRectangle(m_penPaneLine, rcBounds);

				// Place the bar inside the border.
				Rectangle rcBar = sbdevent.Bounds;
				rcBar.Inflate(-1, -1);
				if (m_progressBar.Parent == null)
					((Control)sender).Controls.Add(m_progressBar);
				m_progressBar.Bounds = rcBar;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				m_penPaneLine.Dispose();
				m_progressBar.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
