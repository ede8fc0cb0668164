namespace ExifDataChanger
{
	using System.Windows.Forms;
	using System.Drawing;

	/// <summary>
	/// Summary description for StatusBarInfoPanel.
	/// </summary>
	public class StatusBarInfoPanel : StatusBarPanel
	{
		private Pen m_penPaneLine = new Pen(SystemColors.ControlDark, 1);
		private Font m_fontPaneText = SystemInformation.MenuFont;
		private SolidBrush m_brSolid = new SolidBrush(SystemColors.ControlText);

		// default constructor for StatusBarInfoPanel
		public StatusBarInfoPanel()
		{
			// Owner-drawn, so nothing is painted unless ParentDrawItemHandler is subscribed to the
			// status bar's DrawItem event.
			Style = StatusBarPanelStyle.OwnerDraw;
			BorderStyle = StatusBarPanelBorderStyle.None;
		}

		// event handler for StatusBar.DrawItem
		public void ParentDrawItemHandler(object sender, StatusBarDrawItemEventArgs sbdevent)
		{
			// Draw the panel, if it is the correct StatusBarPanel.
			if (sbdevent.Panel == this)
			{
				Rectangle rcBounds = sbdevent.Bounds;

				// A one-pixel pen draws one pixel beyond Width and Height. Shrinking the box keeps
				// the border inside the bounds.
				rcBounds.Height -= 1;
				rcBounds.Width -= 1;

				// Render the pen that surrounds the panel.
				sbdevent.Graphics.DrawRectangle(m_penPaneLine, rcBounds);

				rcBounds.Inflate(-2, -2);

				// Render the pane text..
				sbdevent.Graphics.DrawString(Text, m_fontPaneText, m_brSolid, rcBounds);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				m_penPaneLine.Dispose();
				m_fontPaneText.Dispose();
				m_brSolid.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
