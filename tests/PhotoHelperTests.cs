/*
 * Checks how PhotoHelper turns EXIF property items into text and looks tags up by id and by name.
 * Item builds a bare PropertyItem from a type code and raw bytes for GetPropertyValue to format.
 */
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Xunit;

namespace ExifDataChanger.Tests
{
   public class PhotoHelperTests
   {
      static PropertyItem Item(short nType, params byte[] abValue)
      {
         // PropertyItem has no public constructor, so its parameterless one is found by reflection
         // with non-public binding included.
         ConstructorInfo ci = typeof(PropertyItem).GetConstructor(
            BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new Type[0], null);
         PropertyItem item = (PropertyItem)ci.Invoke(null);
         item.Type = nType;
         item.Len = abValue.Length;
         item.Value = abValue;
         return item;
      }

      [Fact]
      public void GetPropertyValueFormatsEachType()
      {
         // Fixes the culture so that rationals print with a dot as decimal separator, as in 2.8.
         Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

         Assert.Equal("01-02-FF", PhotoHelper.GetPropertyValue(Item(1, 1, 2, 255)));
         Assert.Equal("Canon", PhotoHelper.GetPropertyValue(Item(2, 67, 97, 110, 111, 110, 0)));
         Assert.Equal("3 1", PhotoHelper.GetPropertyValue(Item(3, 3, 0, 1, 0)));
         // Longs are little-endian and unsigned: 128,2,0,0 is 2*256+128 = 640, and four 255 bytes
         // give 4294967295.
         Assert.Equal("640 4294967295", PhotoHelper.GetPropertyValue(Item(4, 128, 2, 0, 0, 255, 255, 255, 255)));
         // Each rational is a numerator over a denominator: 28/10 prints 2.8, and 0/5 prints 0.0.
         Assert.Equal("2.8 0.0", PhotoHelper.GetPropertyValue(Item(5, 28, 0, 0, 0, 10, 0, 0, 0, 5, 0, 0, 0, 0, 0, 0, 0)));
         Assert.Equal("30-32-31-30", PhotoHelper.GetPropertyValue(Item(7, 0x30, 0x32, 0x31, 0x30)));
         Assert.Equal("-1", PhotoHelper.GetPropertyValue(Item(9, 255, 255, 255, 255)));
         // As a signed long, 254,255,255,255 is -2; divided by 3 it gives -0.66667, with five
         // decimals.
         Assert.Equal("-0.66667", PhotoHelper.GetPropertyValue(Item(10, 254, 255, 255, 255, 3, 0, 0, 0)));
         Assert.Equal("", PhotoHelper.GetPropertyValue(Item(6, 1)));
         Assert.Equal("", PhotoHelper.GetPropertyValue(null));
      }

      [Fact]
      public void NamesLeadToTheirDescriptions()
      {
         Assert.Equal("ExposureProg", PhotoHelper.GetPropertyNameFromId(0x8822));
         Assert.Equal(PhotoHelper.GetPropertyDescriptionFromId(0x8822), PhotoHelper.GetPropertyDescriptionFromName("ExposureProg"));
         Assert.StartsWith("Class of the program", PhotoHelper.GetPropertyDescriptionFromName("ExposureProg"));
         Assert.Equal("", PhotoHelper.GetPropertyNameFromId(0x7777));
         Assert.Equal("", PhotoHelper.GetPropertyDescriptionFromName("NoSuchTag"));
      }
   }
}
