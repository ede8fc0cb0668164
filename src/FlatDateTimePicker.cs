/*
 * Gives a standard date-time picker a flat look by intercepting its window messages, letting the
 * base control paint first, then drawing its own border and flat drop-down button over the native
 * frame. Focus, value and drop-down changes lead to repaints so the border is redrawn. The
 * drop-down flag, set by OnDropDown and cleared by OnCloseUp, makes hit tests keep invalidating
 * while the calendar is open.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ExifDataChanger
{
   public class FlatDateTimePicker : System.Windows.Forms.DateTimePicker
   {
      /// <summary>
      /// Standard Windows message values and the WM_PRINT flag; PRF_CLIENT asks the control to
      /// print only its client area.
      /// </summary>
      private const int wmEraseBkgnd = 0x0014;
      private const int wmNcHitTest = 0x0084;
      private const int prfClient = 0x0004;

      /// <summary>
      /// Static, so one checkerboard brush is shared by every instance; the focused pen below is
      /// built from it.
      /// </summary>
      private static HatchBrush	 m_brDotted = new HatchBrush(HatchStyle.SmallCheckerBoard, SystemColors.ControlDark, SystemColors.Window);

      private Pen m_penFocused = new Pen(m_brDotted, 1);
      private Pen m_penUsual = new Pen(SystemColors.ControlDark, 1);
      /// <summary>
      /// Two pixels wide in the window colour so it paints over the native border before the
      /// one-pixel frame is drawn inside it.
      /// </summary>
      private Pen m_penMasked = new Pen(SystemColors.Window, 2);
      private bool m_bIsDroppedDown = false;

      public FlatDateTimePicker()
      {
         // Double buffering with all painting in WM_PAINT reduces flicker from drawing over the
         // native frame.
         this.SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
         this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
      }

      /// <summary>
      /// Repaints after every value change so the frame and button are drawn again over the updated
      /// text.
      /// </summary>
      protected override void OnValueChanged(EventArgs eventargs)
      {
         base.OnValueChanged (eventargs);
         this.Invalidate();
      }

      protected override void WndProc(ref Message m)
      {
         // A window DC, not a client DC, so drawing starts at the outer corner and can cover the
         // non-client frame; it is fetched for every message and released at the end.
         IntPtr hdc = Win32.GetWindowDC(m.HWnd);
         Graphics g = Graphics.FromHdc(hdc);

         switch(m.Msg)
         {
            case Win32.wmNcPaint:
               // Order matters: the base handler draws the native frame, then erase, print the
               // client, paint, and draw the borders last so they stay on top of that frame.
               base.WndProc(ref m);
               Win32.SendMessage(this.Handle, wmEraseBkgnd, hdc, IntPtr.Zero);
               PrintClientArea();
               Win32.SendMessage(this.Handle, Win32.wmPaint, IntPtr.Zero, IntPtr.Zero);
               DrawBorders(g);
               m.Result = new IntPtr(1);
               break;

            case Win32.wmPaint:
               // Borders and button come after the base paint, otherwise the native rendering
               // would cover them.
               base.WndProc(ref m);
               DrawBorders(g);
               DrawButton(g);
            break;

            case wmNcHitTest:
               base.WndProc(ref m);
               // While the calendar is open, each hit test invalidates the client area (children
               // excluded) so the border and button get redrawn.
               if (m_bIsDroppedDown)
                  this.Invalidate(this.ClientRectangle, false);
               break;

            default:
               base.WndProc(ref m);
               break;
         }

         Win32.ReleaseDC(m.HWnd, hdc);
         g.Dispose();
      }

      /// <summary>
      /// Renders the client area through WM_PRINT into a fresh client Graphics; the HDC is released
      /// before that Graphics is disposed.
      /// </summary>
      private void PrintClientArea()
      {
         Graphics g = this.CreateGraphics();
         IntPtr hdc = g.GetHdc();
         Win32.SendMessage(this.Handle, Win32.wmPrint, hdc, (IntPtr)prfClient);
         g.ReleaseHdc(hdc);
         g.Dispose();
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            // Only the per-instance pens are disposed here; the brush is static and shared.
            m_penFocused.Dispose();
            m_penUsual.Dispose();
            m_penMasked.Dispose();
         }
         base.Dispose(disposing);
      }

      private void DrawButton(Graphics g)
      {
         // A 17-pixel strip ending one pixel short of the right edge, inset one pixel top and
         // bottom; for a 120x21 control that is x 102..118, y 1..19.
         Rectangle r = new Rectangle(this.Width - 18, 1, 17, this.Height - 2);
         System.Windows.Forms.ControlPaint.DrawComboButton(g, r, ButtonState.Flat);
      }

      private void DrawBorders(Graphics g)
      {
         // DrawRectangle covers width+1 pixels, so for Width 100 rOut reaches x 99 and rIn x 98;
         // the wide masked pen blanks the outer edge and the one-pixel frame sits just inside.
         Rectangle rOut = new Rectangle(1, 1, this.Width - 2, this.Height - 2);
         Rectangle rIn = new Rectangle(1, 1, this.Width - 3, this.Height - 3);
         g.DrawRectangle(m_penMasked, rOut);
         // The dotted pen shows focus only when the control is also enabled; otherwise the plain
         // dark pen is used.
         if (this.Focused && this.Enabled)
            g.DrawRectangle(m_penFocused, rIn);
         else
            g.DrawRectangle(m_penUsual, rIn);
      }
      
      protected override void OnDropDown(EventArgs eventargs)
      {
         m_bIsDroppedDown = true;
         base.OnDropDown (eventargs);
      }

      protected override void OnCloseUp(EventArgs eventargs)
      {
         m_bIsDroppedDown = false;
         base.OnCloseUp (eventargs);
      }

      /// <summary>
      /// Focus changes alter which pen DrawBorders picks, so both focus handlers repaint.
      /// </summary>
      protected override void OnLostFocus(EventArgs e)
      {
         base.OnLostFocus(e);
         this.Invalidate();
      }

      protected override void OnGotFocus(EventArgs e)
      {
         base.OnGotFocus(e);
         this.Invalidate();
      }
   }
}
