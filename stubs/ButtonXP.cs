// Stand-in for the ButtonXP control of the outside Flobbster.Windows.Forms library, which no
// registry here serves. It holds only what this program's forms set: a flat button in a colour
// scheme, with a hint shown as its tooltip.
using System.Drawing;
using System.Windows.Forms;

namespace Flobbster.Windows.Forms
{
   public class ButtonXP : System.Windows.Forms.Button
   {
      public enum Schemes
      {
         Blue
      }

      private Schemes m_Scheme = Schemes.Blue;
      private bool m_bDefaultScheme = true;
      private string m_strHint = "";
      private ToolTip m_ToolTip = new ToolTip();

      public ButtonXP()
      {
         this.FlatStyle = FlatStyle.Flat;
         this.FlatAppearance.BorderColor = Color.FromArgb(0, 60, 116);
      }

      public Schemes Scheme
      {
         get { return m_Scheme; }
         set { m_Scheme = value; }
      }

      /// <summary>
      /// While true, the scheme's colours are used instead of BackColor.
      /// </summary>
      public bool DefaultScheme
      {
         get { return m_bDefaultScheme; }
         set
         {
            m_bDefaultScheme = value;
            this.Invalidate();
         }
      }

      public string Hint
      {
         get { return m_strHint; }
         set
         {
            m_strHint = value;
            m_ToolTip.SetToolTip(this, value);
         }
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         base.OnPaint(e);
         if (m_bDefaultScheme)
         {
            // The blue scheme: a light face with a blue frame and the caption in the middle.
            Rectangle r = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            e.Graphics.FillRectangle(SystemBrushes.Window, r);
            using (Pen pen = new Pen(this.FlatAppearance.BorderColor))
               e.Graphics.DrawRectangle(pen, r);
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, r,
               this.Enabled ? SystemColors.ControlText : SystemColors.GrayText,
               TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
            m_ToolTip.Dispose();
         base.Dispose(disposing);
      }
   }
}
