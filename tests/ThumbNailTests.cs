/*
 * Runs ThumbNail.UpdateDate on copies of the test pictures and reads the three EXIF date tags back
 * to see which of them changed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

namespace ExifDataChanger.Tests
{
   /// <summary>
   /// ThumbNail.UpdateDate finds each selected tag's text in the file and overwrites the right match.
   /// </summary>
   public class ThumbNailTests
   {
      const string NewDate = "2011:03:04 05:06:07";
      const string OldDate = "2004:07:15 10:30:00";
      /// <summary>
      /// These are the EXIF DateTime, DateTimeOriginal and DateTimeDigitized tags, and the theory's
      /// nChanged indexes this order.
      /// </summary>
      static readonly int[] TagIds = { 0x0132, 0x9003, 0x9004 };

      static string[] ReadDates(string strPath)
      {
         // The using releases the file, which Image.FromFile keeps open for as long as the image
         // lives.
         using (Image image = Image.FromFile(strPath))
            return Array.ConvertAll(TagIds, nId =>
            {
               PropertyItem item = image.GetPropertyItem(nId);
               // Len - 1 drops the terminating zero byte of the ASCII value.
               return Encoding.ASCII.GetString(item.Value, 0, item.Len - 1);
            });
      }

      [Theory]
      [InlineData(true, false, false, 0)]
      [InlineData(false, true, false, 1)]
      [InlineData(false, false, true, 2)]
      public void UpdateDateOverwritesOnlyTheSelectedTag(bool bDateTime, bool bOriginal, bool bDigitized, int nChanged)
      {
         using (Pictures pics = new Pictures())
         {
            ThumbNail thumb = new ThumbNail(pics["full.jpg"]);
            Assert.True(thumb.UpdateDate(NewDate, bDateTime, bOriginal, bDigitized, false));
            thumb.Dispose();

            string[] astrExpected = { OldDate, OldDate, OldDate };
            // Only the slot of the selected tag should hold the new date; the other two keep the
            // old one.
            astrExpected[nChanged] = NewDate;
            Assert.Equal(astrExpected, ReadDates(pics["full.jpg"]));
            Assert.False(File.Exists(pics["full.jpg.bak"]));
         }
      }

      [Fact]
      public void UpdateDateWritesNothingWithoutDateTagsOrWithABadDate()
      {
         using (Pictures pics = new Pictures())
         {
            byte[] abBefore = File.ReadAllBytes(pics["nodate.jpg"]);
            ThumbNail thumb = new ThumbNail(pics["nodate.jpg"]);
            // nodate.jpg has no date tags: the call still reports success, but the file's bytes
            // stay the same and no backup is left.
            Assert.True(thumb.UpdateDate(NewDate, true, true, true, true));
            Assert.False(File.Exists(pics["nodate.jpg.bak"]));
            Assert.Equal(abBefore, File.ReadAllBytes(pics["nodate.jpg"]));
            thumb.Dispose();

            thumb = new ThumbNail(pics["full.jpg"]);
            // A date without its time part makes UpdateDate return false, and none of the three
            // tags change.
            Assert.False(thumb.UpdateDate("2011:03:04", true, true, true, true));
            thumb.Dispose();
            Assert.Equal(new[] { OldDate, OldDate, OldDate }, ReadDates(pics["full.jpg"]));
         }
      }
   }
}
