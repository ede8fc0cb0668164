namespace ExifDataChanger
{
	using System;
	using System.Drawing;
	using System.Windows.Forms; 

	/// <summary>
	/// Summary description for PhotoTips.
	/// </summary>
	public class PhotoTips : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelTipText;
		private System.ComponentModel.Container components = null;

		public PhotoTips()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelTipText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelTipText
			// 
			this.labelTipText.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.labelTipText.Location = new System.Drawing.Point(8, 8);
			this.labelTipText.Name = "labelTipText";
			this.labelTipText.Size = new System.Drawing.Size(320, 200);
			this.labelTipText.TabIndex = 2;
			this.labelTipText.Click += new System.EventHandler(this.OnTipClick);
			// 
			// PhotoTips
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Beige;
			this.ClientSize = new System.Drawing.Size(336, 214);
			this.ControlBox = false;
			this.Controls.Add(this.labelTipText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "PhotoTips";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Click += new System.EventHandler(this.OnClick);
			this.Load += new System.EventHandler(this.OnLoad);
			this.Deactivate += new System.EventHandler(this.OnDeactivated);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnClick(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The tip also closes when another window takes focus.
		/// </summary>
		private void OnDeactivated(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Opens at the cursor and flips left or up when it would pass the right or bottom edge of
		/// the working area under the cursor. Example: area 1024 wide, form 300 wide, cursor at x
		/// 900. 900 + 300 = 1200 &gt; 1024, so the form opens at x 600.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{		
			int nScreenWidth;
			int nScreenHeight;

			int nFormWidth;
			int nFormHeight;

			int nMouseX;
			int nMouseY;

			int nFormX;
			int nFormY;

			// Рассчет размеров рабочей поверхности экрана
			Rectangle r = Screen.GetWorkingArea(Control.MousePosition);
			nScreenWidth = r.Right;
			nScreenHeight = r.Bottom;

			// Габариты всплывающей формы
			nFormWidth = this.Width;
			nFormHeight = this.Height;			

			// координаты курсора мыши
			Point p = Control.MousePosition;
			nMouseX = p.X;
			nMouseY = p.Y;

			// начальная точка формы равна точке, где находится курсор
			nFormX = nMouseX;
			nFormY = nMouseY;

			// далее коррекция всплывающей формы по осям, если форма
			// не может быть размещена, исходя из координаты курсора 

			// 1) если экранных точек по ширине нехватает до размещения формы
			if ((nFormX + nFormWidth) > nScreenWidth)
				nFormX = nFormX - nFormWidth;

			// аналогично по высоте
			if ((nFormY + nFormHeight) > nScreenHeight)
				nFormY = nFormY - nFormHeight;

			this.Left = nFormX; 
			this.Top = nFormY;
		}

		/// <summary>
		/// Call before showing. The form height is set here from the wrapped text height plus 20,
		/// and OnLoad uses that height to keep the form on screen.
		/// </summary>
		public void SetTipText(string strText)
		{
			labelTipText.Text = strText;

			// Устанавливаем необходимую высоту
			Graphics g;		
			g = Graphics.FromHwnd(labelTipText.Handle);
			int nHeight = (int)g.MeasureString(strText, labelTipText.Font, labelTipText.Width).Height;
			this.Height = nHeight + 20;
			g.Dispose();			
		}

		private void OnTipClick(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
