// Stand-in for the FlatTextBox control of the outside Flobbster.Windows.Forms library, which no
// registry here serves: a text box drawn flat, with a one-pixel border.
namespace Flobbster.Windows.Forms
{
   public class FlatTextBox : System.Windows.Forms.TextBox
   {
      public FlatTextBox()
      {
         this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      }
   }
}
