using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ExifDataChanger
{
   /// <summary>
   /// Draws owner-drawn menu items: the icon from ImageList, the text, the shortcut, the check of
   /// checked items, separators, grey text for disabled items and the highlight of the selected one.
   /// </summary>
   public class MenuImage : Component
   {
      private const int nIconWidth = 16;
      private const int nItemHeight = 22;
      private const int nSeparatorHeight = 8;
      /// <summary>
      /// The text starts after the icon column; the shortcut keeps this gap from the text.
      /// </summary>
      private const int nTextLeft = 26;
      private const int nShortcutGap = 24;

      private ImageList m_ImageList = null;
      /// <summary>
      /// The icon index of each menu item, as the text SetMenuImage was given; null for none.
      /// </summary>
      private Hashtable m_hashImageIndex = new Hashtable();

      public MenuImage(IContainer container)
      {
         container.Add(this);
      }

      public ImageList ImageList
      {
         get { return m_ImageList; }
         set { m_ImageList = value; }
      }

      /// <summary>
      /// Takes the item over for drawing, with the icon at index strImageIndex, or none for null.
      /// </summary>
      public void SetMenuImage(MenuItem mnuItem, string strImageIndex)
      {
         if (!m_hashImageIndex.ContainsKey(mnuItem))
         {
            mnuItem.MeasureItem += new MeasureItemEventHandler(OnMeasureItem);
            mnuItem.DrawItem += new DrawItemEventHandler(OnDrawItem);
         }
         m_hashImageIndex[mnuItem] = strImageIndex;
      }

      private static string GetShortcutText(MenuItem mnuItem)
      {
         if (mnuItem.Shortcut == Shortcut.None || !mnuItem.ShowShortcut)
            return "";
         return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)mnuItem.Shortcut);
      }

      private void OnMeasureItem(object sender, MeasureItemEventArgs e)
      {
         MenuItem mnuItem = (MenuItem)sender;
         if (mnuItem.Text == "-")
         {
            e.ItemHeight = nSeparatorHeight;
            e.ItemWidth = nTextLeft;
            return;
         }

         Font font = SystemInformation.MenuFont;
         int nWidth = (int)e.Graphics.MeasureString(mnuItem.Text, font).Width;
         string strShortcut = GetShortcutText(mnuItem);
         if (strShortcut != "")
            nWidth += nShortcutGap + (int)e.Graphics.MeasureString(strShortcut, font).Width;

         e.ItemHeight = nItemHeight;
         e.ItemWidth = nTextLeft + nWidth + nShortcutGap;
      }

      private void OnDrawItem(object sender, DrawItemEventArgs e)
      {
         MenuItem mnuItem = (MenuItem)sender;
         Graphics g = e.Graphics;
         Rectangle r = e.Bounds;

         if (mnuItem.Text == "-")
         {
            g.FillRectangle(SystemBrushes.Menu, r);
            int y = r.Top + r.Height / 2;
            g.DrawLine(SystemPens.ControlDark, r.Left + nTextLeft, y, r.Right - 2, y);
            g.DrawLine(SystemPens.ControlLightLight, r.Left + nTextLeft, y + 1, r.Right - 2, y + 1);
            return;
         }

         bool bSelected = (e.State & DrawItemState.Selected) != 0 && mnuItem.Enabled;
         g.FillRectangle(bSelected ? SystemBrushes.Highlight : SystemBrushes.Menu, r);

         // The icon, or the check mark of a checked item, sits in the column on the left.
         Rectangle rIcon = new Rectangle(r.Left + 4, r.Top + (r.Height - nIconWidth) / 2, nIconWidth, nIconWidth);
         string strIndex = (string)m_hashImageIndex[mnuItem];
         if (mnuItem.Checked)
         {
            ControlPaint.DrawMenuGlyph(g, rIcon, MenuGlyph.Checkmark,
               bSelected ? SystemColors.HighlightText : SystemColors.MenuText,
               bSelected ? SystemColors.Highlight : SystemColors.Menu);
         }
         else if (strIndex != null && m_ImageList != null)
         {
            int nIndex = Int32.Parse(strIndex);
            if (mnuItem.Enabled)
               m_ImageList.Draw(g, rIcon.Location, nIndex);
            else
               ControlPaint.DrawImageDisabled(g, m_ImageList.Images[nIndex], rIcon.Left, rIcon.Top, SystemColors.Menu);
         }

         Brush brText = SystemBrushes.MenuText;
         if (!mnuItem.Enabled)
            brText = SystemBrushes.GrayText;
         else if (bSelected)
            brText = SystemBrushes.HighlightText;

         Rectangle rText = new Rectangle(r.Left + nTextLeft, r.Top, r.Width - nTextLeft - 4, r.Height);
         StringFormat sf = new StringFormat();
         sf.LineAlignment = StringAlignment.Center;
         sf.HotkeyPrefix = HotkeyPrefix.Show;
         g.DrawString(mnuItem.Text, SystemInformation.MenuFont, brText, rText, sf);

         string strShortcut = GetShortcutText(mnuItem);
         if (strShortcut != "")
         {
            sf.Alignment = StringAlignment.Far;
            g.DrawString(strShortcut, SystemInformation.MenuFont, brText, rText, sf);
         }
         sf.Dispose();
      }
   }
}
