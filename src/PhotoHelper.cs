/*
 * Turns GDI+ image property items into readable text, and looks up a short name and a longer
 * description for known TIFF and EXIF tag ids. GetPropertyValue reads a PropertyItem's Type code
 * and hands the item to one private formatter. That formatter walks the raw Value bytes in steps
 * of the element width and joins the decoded numbers with single spaces, or renders the bytes as
 * hex or as text. The name and description lookups are fixed tables keyed by tag id.
 * GetPropertyDescriptionFromName goes from name to id and then through
 * GetPropertyDescriptionFromId, so the two tables must agree on ids. Every member is static and no
 * field changes, so calls share no state and can come in any order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;

namespace ExifDataChanger
{
    /// <summary>
    /// Holds only static lookup and formatting routines plus constants. The public constructor
    /// exists, but no member reads or writes instance state, so creating an instance gains nothing
    /// over calling the static methods directly.
    /// </summary>
    public class PhotoHelper
    {
        /// <summary>
        /// Numeric format used for both rational formatters. It always prints at least one integer
        /// digit and one decimal digit, plus up to five more decimals only when they are non-zero,
        /// rounding the rest. For example, 72/1 prints "72.0", 28/10 prints "2.8" and 1/3 prints
        /// "0.33333". No format provider is passed to ToString, so the decimal separator follows
        /// the current culture.
        /// </summary>
        private const string DOUBLETYPE_FORMAT = "0.0####";
        
        /// <summary>
        /// Element widths in bytes. Each loop uses its width as the step through
        /// PropertyItem.Value, and the separator check also uses it. A 16-bit unsigned value takes
        /// two bytes, so a Value of Len 6 holds three shorts at offsets 0, 2 and 4.
        /// </summary>
        private const int BYTEJUMP_SHORT = 2;
        /// <summary>
        /// A 32-bit unsigned element takes four bytes. FormatTagRational also uses this width as
        /// the offset of the denominator inside each numerator/denominator pair.
        /// </summary>
        private const int BYTEJUMP_LONG = 4;
        /// <summary>
        /// One unsigned rational is two consecutive 4-byte unsigned integers, numerator first, so
        /// each pair advances the read position by eight bytes.
        /// </summary>
        private const int BYTEJUMP_RATIONAL = 8;
        /// <summary>
        /// Same width as BYTEJUMP_LONG. Only the read differs: FormatTagSLong reads these bytes as
        /// signed, and FormatTagSRational uses this width as its denominator offset.
        /// </summary>
        private const int BYTEJUMP_SLONG = 4;
        /// <summary>
        /// One signed rational is two signed 4-byte integers, so each pair advances eight bytes, as
        /// with the unsigned form.
        /// </summary>
        private const int BYTEJUMP_SRATIONAL = 8;

        /* PropertyTag Types */
        private const int PropertyTagTypeByte = 1;
        /// <summary>
        /// Type codes compared against PropertyItem.Type in GetPropertyValue. ASCII items carry a
        /// trailing terminator byte, which FormatTagAscii drops before decoding. A code without a
        /// constant here, such as 6 or 8, falls to the default branch and is shown as an empty
        /// string.
        /// </summary>
        private const int PropertyTagTypeASCII = 2;
        /// <summary>
        /// Items of this type are decoded two bytes at a time as unsigned 16-bit numbers by
        /// FormatTagShort.
        /// </summary>
        private const int PropertyTagTypeShort = 3;
        /// <summary>
        /// Items of this type are decoded four bytes at a time as unsigned 32-bit numbers by
        /// FormatTagLong.
        /// </summary>
        private const int PropertyTagTypeLong = 4;
        /// <summary>
        /// Items of this type are decoded by FormatTagRational as unsigned numerator/denominator
        /// pairs and printed as one decimal value per pair.
        /// </summary>
        private const int PropertyTagTypeRational = 5;
        /// <summary>
        /// Items of this type are shown by FormatTagUndefined as a hyphen-joined hex dump, the same
        /// output the byte type produces.
        /// </summary>
        private const int PropertyTagTypeUndefined = 7;
        /// <summary>
        /// Items of this type are decoded by FormatTagSLong as signed 32-bit numbers, so a value
        /// with its high bit set prints as negative.
        /// </summary>
        private const int PropertyTagTypeSLong = 9;
        /// <summary>
        /// Items of this type are decoded by FormatTagSRational as signed pairs, so negative
        /// quotients such as -2/3 print with a leading minus sign.
        /// </summary>
        private const int PropertyTagTypeSRational = 10;

        /// <summary>
        /// Does nothing. All functionality is reached through the static members, so this
        /// constructor only lets callers create an instance.
        /// </summary>
        public PhotoHelper()
        {
        }

        /// <summary>
        /// Maps a tag name to its description in two hops: the if-chain turns the name into a tag
        /// id, and GetPropertyDescriptionFromId supplies the text. Matching uses string.Equals on
        /// the argument, so it is exact and case-sensitive. For example, "Orientation" resolves to
        /// 0x112 and returns the eight-line orientation legend, while "orientation" or any unlisted
        /// name returns "". Because Equals is called on strName itself, a null argument throws
        /// NullReferenceException instead of returning "". When adding a tag, add the name here and
        /// the id to both switch methods so all three lookups stay in step.
        /// </summary>
        public static String GetPropertyDescriptionFromName(String strName)
        {
            // Names are tested top to bottom, and the first match returns immediately, so a name
            // near the end costs more comparisons than one near the start. The spellings here must
            // match those returned by GetPropertyNameFromId, including unusual ones such as
            // "ThreshHolding" and "StripBytesCount". Otherwise a name obtained from an id will not
            // find its way back to the description.
            if (strName.Equals("ImageWidth"))
                return GetPropertyDescriptionFromId(0x100);
            else if (strName.Equals("ImageHeight"))
                return GetPropertyDescriptionFromId(0x101);
            else if (strName.Equals("BitsPerSample"))
                return GetPropertyDescriptionFromId(0x102);
            else if (strName.Equals("Compression"))
                return GetPropertyDescriptionFromId(0x103);
            else if (strName.Equals("PhotometricInterp"))
                return GetPropertyDescriptionFromId(0x106);
            else if (strName.Equals("ThreshHolding"))
                return GetPropertyDescriptionFromId(0x107);
            else if (strName.Equals("CellWidth"))
                return GetPropertyDescriptionFromId(0x108);
            else if (strName.Equals("CellHeight"))
                return GetPropertyDescriptionFromId(0x109);
            else if (strName.Equals("FillOrder"))
                return GetPropertyDescriptionFromId(0x10A);
            else if (strName.Equals("DocumentName"))
                return GetPropertyDescriptionFromId(0x10D);
            else if (strName.Equals("ImageDescription"))
                return GetPropertyDescriptionFromId(0x10E);
            else if (strName.Equals("EquipMake"))
                return GetPropertyDescriptionFromId(0x10F);
            else if (strName.Equals("EquipModel"))
                return GetPropertyDescriptionFromId(0x110);
            else if (strName.Equals("StripOffsets"))
                return GetPropertyDescriptionFromId(0x111);
            else if (strName.Equals("Orientation"))
                return GetPropertyDescriptionFromId(0x112);
            else if (strName.Equals("SamplesPerPixel"))
                return GetPropertyDescriptionFromId(0x115);
            else if (strName.Equals("RowsPerStrip"))
                return GetPropertyDescriptionFromId(0x116);
            else if (strName.Equals("StripBytesCount"))
                return GetPropertyDescriptionFromId(0x117);
            else if (strName.Equals("MinSampleValue"))
                return GetPropertyDescriptionFromId(0x118);
            else if (strName.Equals("MaxSampleValue"))
                return GetPropertyDescriptionFromId(0x119);
            else if (strName.Equals("XResolution"))
                return GetPropertyDescriptionFromId(0x11A);
            else if (strName.Equals("YResolution"))
                return GetPropertyDescriptionFromId(0x11B);
            else if (strName.Equals("PlanarConfig"))
                return GetPropertyDescriptionFromId(0x11C);
            else if (strName.Equals("PageName"))
                return GetPropertyDescriptionFromId(0x11D);
            else if (strName.Equals("XPosition"))
                return GetPropertyDescriptionFromId(0x11E);
            else if (strName.Equals("YPosition"))
                return GetPropertyDescriptionFromId(0x11F);
            else if (strName.Equals("FreeOffset"))
                return GetPropertyDescriptionFromId(0x120);
            else if (strName.Equals("FreeByteCounts"))
                return GetPropertyDescriptionFromId(0x121);
            else if (strName.Equals("GrayResponseUnit"))
                return GetPropertyDescriptionFromId(0x122);
            else if (strName.Equals("GrayResponseCurve"))
                return GetPropertyDescriptionFromId(0x123);
            else if (strName.Equals("T4Option"))
                return GetPropertyDescriptionFromId(0x124);
            else if (strName.Equals("T6Option"))
                return GetPropertyDescriptionFromId(0x125);
            else if (strName.Equals("ResolutionUnit"))
                return GetPropertyDescriptionFromId(0x128);
            else if (strName.Equals("PageNumber"))
                return GetPropertyDescriptionFromId(0x129);
            else if (strName.Equals("TransferFunction"))
                return GetPropertyDescriptionFromId(0x12D);
            else if (strName.Equals("SoftwareUsed"))
                return GetPropertyDescriptionFromId(0x131);
            else if (strName.Equals("DateTime"))
                return GetPropertyDescriptionFromId(0x132);
            else if (strName.Equals("Artist"))
                return GetPropertyDescriptionFromId(0x13B);
            else if (strName.Equals("HostComputer"))
                return GetPropertyDescriptionFromId(0x13C);
            else if (strName.Equals("Predictor"))
                return GetPropertyDescriptionFromId(0x13D);
            else if (strName.Equals("WhitePoint"))
                return GetPropertyDescriptionFromId(0x13E);
            else if (strName.Equals("PrimaryChromaticities"))
                return GetPropertyDescriptionFromId(0x13F);
            else if (strName.Equals("ColorMap"))
                return GetPropertyDescriptionFromId(0x140);
            else if (strName.Equals("HalftoneHints"))
                return GetPropertyDescriptionFromId(0x141);
            else if (strName.Equals("TileWidth"))
                return GetPropertyDescriptionFromId(0x142);
            else if (strName.Equals("TileLength"))
                return GetPropertyDescriptionFromId(0x143);
            else if (strName.Equals("TileOffset"))
                return GetPropertyDescriptionFromId(0x144);
            else if (strName.Equals("TileByteCounts"))
                return GetPropertyDescriptionFromId(0x145);
            else if (strName.Equals("InkSet"))
                return GetPropertyDescriptionFromId(0x14C);
            else if (strName.Equals("InkNames"))
                return GetPropertyDescriptionFromId(0x14D);
            else if (strName.Equals("NumberOfInks"))
                return GetPropertyDescriptionFromId(0x14E);
            else if (strName.Equals("DotRange"))
                return GetPropertyDescriptionFromId(0x150);
            else if (strName.Equals("TargetPrinter"))
                return GetPropertyDescriptionFromId(0x151);
            else if (strName.Equals("ExtraSamples"))
                return GetPropertyDescriptionFromId(0x152);
            else if (strName.Equals("SampleFormat"))
                return GetPropertyDescriptionFromId(0x153);
            else if (strName.Equals("SMinSampleValue"))
                return GetPropertyDescriptionFromId(0x154);
            else if (strName.Equals("SMaxSampleValue"))
                return GetPropertyDescriptionFromId(0x155);
            else if (strName.Equals("TransferRange"))
                return GetPropertyDescriptionFromId(0x156);
            else if (strName.Equals("Proc"))
                return GetPropertyDescriptionFromId(0x200);
            else if (strName.Equals("InterFormat"))
                return GetPropertyDescriptionFromId(0x201);
            else if (strName.Equals("InterLength"))
                return GetPropertyDescriptionFromId(0x202);
            else if (strName.Equals("RestartInterval"))
                return GetPropertyDescriptionFromId(0x203);
            else if (strName.Equals("LosslessPredictors"))
                return GetPropertyDescriptionFromId(0x205);
            else if (strName.Equals("PointTransforms"))
                return GetPropertyDescriptionFromId(0x206);
            else if (strName.Equals("QTables"))
                return GetPropertyDescriptionFromId(0x207);
            else if (strName.Equals("DCTables"))
                return GetPropertyDescriptionFromId(0x208);
            else if (strName.Equals("ACTables"))
                return GetPropertyDescriptionFromId(0x209);
            else if (strName.Equals("YCbCrCoefficients"))
                return GetPropertyDescriptionFromId(0x211);
            else if (strName.Equals("YCbCrSubsampling"))
                return GetPropertyDescriptionFromId(0x212);
            else if (strName.Equals("YCbCrPositioning"))
                return GetPropertyDescriptionFromId(0x213);
            else if (strName.Equals("REFBlackWhite"))
                return GetPropertyDescriptionFromId(0x214);
            else if (strName.Equals("Gamma"))
                return GetPropertyDescriptionFromId(0x301);
            else if (strName.Equals("ICCProfileDescriptor"))
                return GetPropertyDescriptionFromId(0x302);
            else if (strName.Equals("ImageTitle"))
                return GetPropertyDescriptionFromId(0x320);
            else if (strName.Equals("ResolutionXUnit"))
                return GetPropertyDescriptionFromId(0x5001);
            else if (strName.Equals("ResolutionYUnit"))
                return GetPropertyDescriptionFromId(0x5002);
            else if (strName.Equals("ResolutionXLengthUnit"))
                return GetPropertyDescriptionFromId(0x5003);
            else if (strName.Equals("ResolutionYLengthUnit"))
                return GetPropertyDescriptionFromId(0x5004);
            else if (strName.Equals("JPEGQuality"))
                return GetPropertyDescriptionFromId(0x5010);
            else if (strName.Equals("Copyright"))
                return GetPropertyDescriptionFromId(0x8298);
            else if (strName.Equals("ExposureTime"))
                return GetPropertyDescriptionFromId(0x829A);
            else if (strName.Equals("FNumber"))
                return GetPropertyDescriptionFromId(0x829D);
            else if (strName.Equals("IFD"))
                return GetPropertyDescriptionFromId(0x8769);
            else if (strName.Equals("ICCProfile"))
                return GetPropertyDescriptionFromId(0x8773);
            else if (strName.Equals("ExposureProg"))
                return GetPropertyDescriptionFromId(0x8822);
            else if (strName.Equals("SpectralSense"))
                return GetPropertyDescriptionFromId(0x8824);
            else if (strName.Equals("GpsIFD"))
                return GetPropertyDescriptionFromId(0x8825);
            else if (strName.Equals("ISOSpeed"))
                return GetPropertyDescriptionFromId(0x8827);
            else if (strName.Equals("OECF"))
                return GetPropertyDescriptionFromId(0x8828);
            else if (strName.Equals("ExifVersion"))
                return GetPropertyDescriptionFromId(0x9000);
            else if (strName.Equals("DateTimeOriginal"))
                return GetPropertyDescriptionFromId(0x9003);
            else if (strName.Equals("DateTimeDigitized"))
                return GetPropertyDescriptionFromId(0x9004);
            else if (strName.Equals("ComponentsConfiguration"))
                return GetPropertyDescriptionFromId(0x9101);
            else if (strName.Equals("CompBPP"))
                return GetPropertyDescriptionFromId(0x9102);
            else if (strName.Equals("ShutterSpeed"))
                return GetPropertyDescriptionFromId(0x9201);
            else if (strName.Equals("Aperture"))
                return GetPropertyDescriptionFromId(0x9202);
            else if (strName.Equals("Brightness"))
                return GetPropertyDescriptionFromId(0x9203);
            else if (strName.Equals("ExposureBias"))
                return GetPropertyDescriptionFromId(0x9204);
            else if (strName.Equals("MaxAperture"))
                return GetPropertyDescriptionFromId(0x9205);
            else if (strName.Equals("SubjectDist"))
                return GetPropertyDescriptionFromId(0x9206);
            else if (strName.Equals("MeteringMode"))
                return GetPropertyDescriptionFromId(0x9207);
            else if (strName.Equals("LightSource"))
                return GetPropertyDescriptionFromId(0x9208);
            else if (strName.Equals("Flash"))
                return GetPropertyDescriptionFromId(0x9209);
            else if (strName.Equals("FocalLength"))
                return GetPropertyDescriptionFromId(0x920A);
            else if (strName.Equals("SubjectArea"))
                return GetPropertyDescriptionFromId(0x9214);
            else if (strName.Equals("MakerNote"))
                return GetPropertyDescriptionFromId(0x927C);
            else if (strName.Equals("UserComment"))
                return GetPropertyDescriptionFromId(0x9286);
            else if (strName.Equals("DTSubsec"))
                return GetPropertyDescriptionFromId(0x9290);
            else if (strName.Equals("DTOrigSS"))
                return GetPropertyDescriptionFromId(0x9291);
            else if (strName.Equals("DTDigSS"))
                return GetPropertyDescriptionFromId(0x9292);
            else if (strName.Equals("FlashpixVersion"))
                return GetPropertyDescriptionFromId(0xA000);
            else if (strName.Equals("ColorSpace"))
                return GetPropertyDescriptionFromId(0xA001);
            else if (strName.Equals("PixXDimension"))
                return GetPropertyDescriptionFromId(0xA002);
            else if (strName.Equals("PixYDimension"))
                return GetPropertyDescriptionFromId(0xA003);
            else if (strName.Equals("RelatedWav"))
                return GetPropertyDescriptionFromId(0xA004);
            else if (strName.Equals("Interop"))
                return GetPropertyDescriptionFromId(0xA005);
            else if (strName.Equals("FlashEnergy"))
                return GetPropertyDescriptionFromId(0xA20B);
            else if (strName.Equals("SpatialFR"))
                return GetPropertyDescriptionFromId(0xA20C);
            else if (strName.Equals("FocalXRes"))
                return GetPropertyDescriptionFromId(0xA20E);
            else if (strName.Equals("FocalYRes"))
                return GetPropertyDescriptionFromId(0xA20F);
            else if (strName.Equals("FocalResUnit"))
                return GetPropertyDescriptionFromId(0xA210);
            else if (strName.Equals("SubjectLoc"))
                return GetPropertyDescriptionFromId(0xA214);
            else if (strName.Equals("ExposureIndex"))
                return GetPropertyDescriptionFromId(0xA215);
            else if (strName.Equals("SensingMethod"))
                return GetPropertyDescriptionFromId(0xA217);
            else if (strName.Equals("FileSource"))
                return GetPropertyDescriptionFromId(0xA300);
            else if (strName.Equals("SceneType"))
                return GetPropertyDescriptionFromId(0xA301);
            else if (strName.Equals("CfaPattern"))
                return GetPropertyDescriptionFromId(0xA302);
            else if (strName.Equals("CustomRendered"))
                return GetPropertyDescriptionFromId(0xA401);
            else if (strName.Equals("ExposureMode"))
                return GetPropertyDescriptionFromId(0xA402);
            else if (strName.Equals("WhiteBalance"))
                return GetPropertyDescriptionFromId(0xA403);
            else if (strName.Equals("DigitalZoomRatio"))
                return GetPropertyDescriptionFromId(0xA404);
            else if (strName.Equals("FocalLengthIn35mmFilm"))
                return GetPropertyDescriptionFromId(0xA405);
            else if (strName.Equals("SceneCaptureType"))
                return GetPropertyDescriptionFromId(0xA406);
            else if (strName.Equals("GainControl"))
                return GetPropertyDescriptionFromId(0xA407);
            else if (strName.Equals("Contrast"))
                return GetPropertyDescriptionFromId(0xA408);
            else if (strName.Equals("Saturation"))
                return GetPropertyDescriptionFromId(0xA409);
            else if (strName.Equals("Sharpness"))
                return GetPropertyDescriptionFromId(0xA40A);
            else if (strName.Equals("DeviceSettingDescription"))
                return GetPropertyDescriptionFromId(0xA40B);
            else if (strName.Equals("SubjectDistanceRange"))
                return GetPropertyDescriptionFromId(0xA40C);
            else if (strName.Equals("ImageUniqueID"))
                return GetPropertyDescriptionFromId(0xA420);
            else
                return "";

        }

        /// <summary>
        /// Reverse direction of the name chain: turns a tag id, such as a PropertyItem.Id, into its
        /// short name. For example, 0x829D returns "FNumber". Ids not listed return "" rather than
        /// throwing, so callers can treat an empty result as "unknown tag" and still display the
        /// item's value.
        /// </summary>
        public static String GetPropertyNameFromId(int nID)
        {
            // Cases are grouped by id range. The 0x100 to 0x320 block holds image-structure and
            // document tags, the 0x5001 to 0x5010 block holds private display and quality tags,
            // and 0x8298 upward holds the camera and EXIF tags. Keeping new ids in ascending order
            // makes it easy to compare against the matching block in GetPropertyDescriptionFromId.
            switch (nID)
            {
                // Case labels are int constants, so the int value of PropertyItem.Id can be passed
                // in unchanged without any cast.
                case 0x100:
                    return "ImageWidth";
                case 0x101:
                    return "ImageHeight";
                case 0x102:
                    return "BitsPerSample";
                case 0x103:
                    return "Compression";
                case 0x106:
                    return "PhotometricInterp";
                // This spelling is returned as is and is also what GetPropertyDescriptionFromName
                // expects. Renaming it in only one place would break the name-to-description round
                // trip.
                case 0x107:
                    return "ThreshHolding";
                case 0x108:
                    return "CellWidth";
                case 0x109:
                    return "CellHeight";
                case 0x10A:
                    return "FillOrder";
                case 0x10D:
                    return "DocumentName";
                case 0x10E:
                    return "ImageDescription";
                case 0x10F:
                    return "EquipMake";
                case 0x110:
                    return "EquipModel";
                case 0x111:
                    return "StripOffsets";
                case 0x112:
                    return "Orientation";
                case 0x115:
                    return "SamplesPerPixel";
                case 0x116:
                    return "RowsPerStrip";
                // Same rule as "ThreshHolding": this exact spelling is shared with the name chain
                // and must change in both places together.
                case 0x117:
                    return "StripBytesCount";
                case 0x118:
                    return "MinSampleValue";
                case 0x119:
                    return "MaxSampleValue";
                case 0x11A:
                    return "XResolution";
                case 0x11B:
                    return "YResolution";
                case 0x11C:
                    return "PlanarConfig";
                case 0x11D:
                    return "PageName";
                case 0x11E:
                    return "XPosition";
                case 0x11F:
                    return "YPosition";
                case 0x120:
                    return "FreeOffset";
                case 0x121:
                    return "FreeByteCounts";
                case 0x122:
                    return "GrayResponseUnit";
                case 0x123:
                    return "GrayResponseCurve";
                case 0x124:
                    return "T4Option";
                case 0x125:
                    return "T6Option";
                case 0x128:
                    return "ResolutionUnit";
                case 0x129:
                    return "PageNumber";
                case 0x12D:
                    return "TransferFunction";
                case 0x131:
                    return "SoftwareUsed";
                case 0x132:
                    return "DateTime";
                case 0x13B:
                    return "Artist";
                case 0x13C:
                    return "HostComputer";
                case 0x13D:
                    return "Predictor";
                case 0x13E:
                    return "WhitePoint";
                case 0x13F:
                    return "PrimaryChromaticities";
                case 0x140:
                    return "ColorMap";
                case 0x141:
                    return "HalftoneHints";
                case 0x142:
                    return "TileWidth";
                case 0x143:
                    return "TileLength";
                case 0x144:
                    return "TileOffset";
                case 0x145:
                    return "TileByteCounts";
                case 0x14C:
                    return "InkSet";
                case 0x14D:
                    return "InkNames";
                case 0x14E:
                    return "NumberOfInks";
                case 0x150:
                    return "DotRange";
                case 0x151:
                    return "TargetPrinter";
                case 0x152:
                    return "ExtraSamples";
                case 0x153:
                    return "SampleFormat";
                case 0x154:
                    return "SMinSampleValue";
                case 0x155:
                    return "SMaxSampleValue";
                case 0x156:
                    return "TransferRange";
                case 0x200:
                    return "Proc";
                case 0x201:
                    return "InterFormat";
                case 0x202:
                    return "InterLength";
                case 0x203:
                    return "RestartInterval";
                case 0x205:
                    return "LosslessPredictors";
                case 0x206:
                    return "PointTransforms";
                case 0x207:
                    return "QTables";
                case 0x208:
                    return "DCTables";
                case 0x209:
                    return "ACTables";
                case 0x211:
                    return "YCbCrCoefficients";
                case 0x212:
                    return "YCbCrSubsampling";
                case 0x213:
                    return "YCbCrPositioning";
                case 0x214:
                    return "REFBlackWhite";
                case 0x301:
                    return "Gamma";
                case 0x302:
                    return "ICCProfileDescriptor";
                case 0x320:
                    return "ImageTitle";
                // Start of the private-tag block. These ids sit between the image-structure tags
                // and the EXIF tags, and GetPropertyDescriptionFromId describes them as
                // display-unit and quality settings.
                case 0x5001:
                    return "ResolutionXUnit";
                case 0x5002:
                    return "ResolutionYUnit";
                case 0x5003:
                    return "ResolutionXLengthUnit";
                case 0x5004:
                    return "ResolutionYLengthUnit";
                case 0x5010:
                    return "JPEGQuality";
                case 0x8298:
                    return "Copyright";
                case 0x829A:
                    return "ExposureTime";
                case 0x829D:
                    return "FNumber";
                // The value of this item is described elsewhere in the class as a locator for
                // Exif-specific information. It is usually numeric, so GetPropertyValue shows it
                // as a number, not as the data it locates.
                case 0x8769:
                    return "IFD";
                case 0x8773:
                    return "ICCProfile";
                case 0x8822:
                    return "ExposureProg";
                case 0x8824:
                    return "SpectralSense";
                // Like "IFD", this names a locator item. Its description says GDI+ uses it to find
                // the GPS block, so its formatted value is an offset rather than coordinates.
                case 0x8825:
                    return "GpsIFD";
                case 0x8827:
                    return "ISOSpeed";
                case 0x8828:
                    return "OECF";
                // Start of the EXIF block. Several tags from here on have the undefined type and
                // reach FormatTagUndefined, so their values appear as hex dumps rather than text.
                case 0x9000:
                    return "ExifVersion";
                case 0x9003:
                    return "DateTimeOriginal";
                case 0x9004:
                    return "DateTimeDigitized";
                case 0x9101:
                    return "ComponentsConfiguration";
                case 0x9102:
                    return "CompBPP";
                case 0x9201:
                    return "ShutterSpeed";
                case 0x9202:
                    return "Aperture";
                case 0x9203:
                    return "Brightness";
                case 0x9204:
                    return "ExposureBias";
                case 0x9205:
                    return "MaxAperture";
                case 0x9206:
                    return "SubjectDist";
                case 0x9207:
                    return "MeteringMode";
                case 0x9208:
                    return "LightSource";
                case 0x9209:
                    return "Flash";
                case 0x920A:
                    return "FocalLength";
                case 0x9214:
                    return "SubjectArea";
                case 0x927C:
                    return "MakerNote";
                case 0x9286:
                    return "UserComment";
                case 0x9290:
                    return "DTSubsec";
                case 0x9291:
                    return "DTOrigSS";
                case 0x9292:
                    return "DTDigSS";
                // "FlashpixVersion" and "ExifVersion" share the same storage form per their
                // descriptions: four undefined-type bytes with no terminator. Both therefore print
                // as four hex pairs.
                case 0xA000:
                    return "FlashpixVersion";
                case 0xA001:
                    return "ColorSpace";
                case 0xA002:
                    return "PixXDimension";
                case 0xA003:
                    return "PixYDimension";
                case 0xA004:
                    return "RelatedWav";
                case 0xA005:
                    return "Interop";
                case 0xA20B:
                    return "FlashEnergy";
                case 0xA20C:
                    return "SpatialFR";
                case 0xA20E:
                    return "FocalXRes";
                case 0xA20F:
                    return "FocalYRes";
                case 0xA210:
                    return "FocalResUnit";
                case 0xA214:
                    return "SubjectLoc";
                case 0xA215:
                    return "ExposureIndex";
                case 0xA217:
                    return "SensingMethod";
                case 0xA300:
                    return "FileSource";
                case 0xA301:
                    return "SceneType";
                case 0xA302:
                    return "CfaPattern";
                case 0xA401:
                    return "CustomRendered";
                case 0xA402:
                    return "ExposureMode";
                case 0xA403:
                    return "WhiteBalance";
                case 0xA404:
                    return "DigitalZoomRatio";
                case 0xA405:
                    return "FocalLengthIn35mmFilm";
                case 0xA406:
                    return "SceneCaptureType";
                case 0xA407:
                    return "GainControl";
                case 0xA408:
                    return "Contrast";
                case 0xA409:
                    return "Saturation";
                case 0xA40A:
                    return "Sharpness";
                case 0xA40B:
                    return "DeviceSettingDescription";
                case 0xA40C:
                    return "SubjectDistanceRange";
                case 0xA420:
                    return "ImageUniqueID";
                // Any id not listed, including tags with the Gps prefix mentioned in the 0x8825
                // description, returns an empty name instead of throwing.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns the long help text for a tag id. For enumerated tags the text is multi-line,
        /// with one "n - meaning" line per value, so a number printed by GetPropertyValue, for
        /// example "3", can be read against the legend. Unknown ids return "". Some legends end
        /// with a trailing newline and others do not, so callers that concatenate or trim the text
        /// should allow for both.
        /// </summary>
        public static String GetPropertyDescriptionFromId(int nID)
        {
            // Case ids mirror those in GetPropertyNameFromId. Keep the two switches aligned so
            // that a name found for an id also has a description.
            switch (nID)
            {
                case 0x100:
                    return "Number of pixels per row";
                case 0x101:
                    return "Number of pixel rows";
                case 0x102:
                    return "Number of bits per color component";
                case 0x103:
                    return "Compression scheme used for the image data";
                case 0x106:
                    return "How pixel data will be interpreted";
                case 0x107:
                    return "Technique used to convert from gray pixels to black and white pixels";
                case 0x108:
                    return "Width of the dithering or halftoning matrix";
                case 0x109:
                    return "Height of the dithering or halftoning matrix";
                case 0x10A:
                    return "Logical order of bits in a byte";
                case 0x10D:
                    return "Null-terminated character string that specifies the name of the document from which the image was scanned";
                case 0x10E:
                    return "Null-terminated character string that specifies the title of the image";
                case 0x10F:
                    return "Null-terminated character string that specifies the manufacturer of the equipment used to record the image";
                case 0x110:
                    return "Null-terminated character string that specifies the model name or model number of the equipment used to record the image";
                case 0x111:
                    return "For each strip, the byte offset of that strip";
                case 0x112:
                    // FormatTagShort prints this tag as a single number. For example, a stored 6
                    // shows as "6", and the legend here explains that row 0 is the visual
                    // right-hand side. The string ends with a newline after the eighth entry.
                    return "Image orientation viewed in terms of rows and columns:\n" +
                        "1 - The 0th row is at the visual top of the image, and the 0th column is the visual left-hand side\n" +
                        "2 - The 0th row is at the visual top of the image, and the 0th column is the visual right-hand side\n" +
                        "3 - The 0th row is at the visual bottom of the image, and the 0th column is the visual right-hand side\n" +
                        "4 - The 0th row is at the visual bottom of the image, and the 0th column is the visual left-hand side\n" +
                        "5 - The 0th row is the visual left-hand side of of the image, and the 0th column is the visual top\n" +
                        "6 - The 0th row is the visual right-hand side of of the image, and the 0th column is the visual top\n" +
                        "7 - The 0th row is the visual right-hand side of of the image, and the 0th column is the visual bottom\n" +
                        "8 - The 0th row is the visual left-hand side of of the image, and the 0th column is the visual bottom\n";
                case 0x115:
                    return "Number of color components per pixel";
                case 0x116:
                    return "Number of rows per strip";
                case 0x117:
                    return "For each strip, the total number of bytes in that strip";
                case 0x118:
                    return "For each color component, the minimum value assigned to that component";
                case 0x119:
                    return "For each color component, the maximum value assigned to that component";
                case 0x11A:
                    return "Number of pixels per unit in the image width (x) direction. The unit is specified by ResolutionUnit";
                case 0x11B:
                    return "Number of pixels per unit in the image height (y) direction. The unit is specified by ResolutionUnit";
                case 0x11C:
                    return "Whether pixel components are recorded in chunky or planar format";
                case 0x11D:
                    return "Null-terminated character string that specifies the name of the page from which the image was scanned";
                case 0x11E:
                    return "Offset from the left side of the page to the left side of the image. The unit of measure is specified by ResolutionUnit";
                case 0x11F:
                    return "Offset from the top of the page to the top of the image. The unit of measure is specified by ResolutionUnit";
                case 0x120:
                    return "For each string of contiguous unused bytes, the byte offset of that string";
                case 0x121:
                    return "For each string of contiguous unused bytes, the number of bytes in that string";
                case 0x122:
                    return "Precision of the number specified by GrayResponseCurve. 1 specifies tenths, 2 specifies hundredths, 3 specifies thousandths, and so on";
                case 0x123:
                    return "For each possible pixel value in a grayscale image, the optical density of that pixel value";
                case 0x124:
                    return "Set of flags that relate to T4 encoding";
                case 0x125:
                    return "Set of flags that relate to T6 encoding";
                case 0x128:
                    // Read together with XResolution and YResolution, which are rational. For
                    // example, a stored 72/1 prints "72.0", and a unit value of 2 means that
                    // figure is per inch, according to this legend.
                    return "Unit of measure for the horizontal resolution and the vertical resolution:\n" +
                        "1 - No absolute unit of measurement. Used for images that may have a non-square aspect ratio, but no meaningful absolute dimensions\n" +
                        "2 - Inches\n" +
                        "3 - Centimeters";
                case 0x129:
                    return "Page number of the page from which the image was scanned";
                case 0x12D:
                    return "Tables that specify transfer functions for the image";
                case 0x131:
                    return "Null-terminated character string that specifies the name and version of the software or firmware of the device used to generate the image";
                case 0x132:
                    return "Date and time the image was created";
                case 0x13B:
                    return "Null-terminated character string that specifies the name of the person who created the image";
                case 0x13C:
                    return "Null-terminated character string that specifies the computer and/or operating system used to create the image";
                case 0x13D:
                    return "Type of prediction scheme that was applied to the image data before the encoding scheme was applied";
                case 0x13E:
                    return "Chromaticity of the white point of the image";
                case 0x13F:
                    return "For each of the three primary colors in the image, the chromaticity of that color";
                case 0x140:
                    return "Color palette (lookup table) for a palette-indexed image";
                case 0x141:
                    return "Information used by the halftone function";
                case 0x142:
                    return "Number of pixel columns in each tile";
                case 0x143:
                    return "Number of pixel rows in each tile";
                case 0x144:
                    return "For each tile, the byte offset of that tile";
                case 0x145:
                    return "For each tile, the number of bytes in that tile";
                case 0x14C:
                    return "Set of inks used in a separated image";
                case 0x14D:
                    return "Sequence of concatenated, null-terminated, character strings that specify the names of the inks used in a separated image";
                case 0x14E:
                    return "Number of inks";
                case 0x150:
                    return "Color component values that correspond to a 0 percent dot and a 100 percent dot";
                case 0x151:
                    return "Null-terminated character string that describes the intended printing environment";
                case 0x152:
                    return "Number of extra color components. For example, one extra component might hold an alpha value";
                case 0x153:
                    return "For each color component, the numerical format (unsigned, signed, floating point) of that component";
                case 0x154:
                    return "For each color component, the minimum value of that component";
                case 0x155:
                    return "For each color component, the maximum value of that component";
                case 0x156:
                    return "Table of values that extends the range of the transfer function";
                case 0x200:
                    return "JPEG compression process";
                case 0x201:
                    return "Offset to the start of a JPEG bitstream";
                case 0x202:
                    return "Length, in bytes, of the JPEG bitstream";
                case 0x203:
                    return "Length of the restart interval";
                case 0x205:
                    return "For each color component, a lossless predictor-selection value for that component";
                case 0x206:
                    return "For each color component, a point transformation value for that component";
                case 0x207:
                    return "For each color component, the offset to the quantization table for that component";
                case 0x208:
                    return"For each color component, the offset to the DC Huffman table (or lossless Huffman table) for that component";
                case 0x209:
                    return "For each color component, the offset to the AC Huffman table for that component";
                case 0x211:
                    return "Coefficients for transformation from RGB to YCbCr image data";
                case 0x212:
                    return "Sampling ratio of chrominance components in relation to the luminance component";
                case 0x213:
                    return "Position of chrominance components in relation to the luminance component";
                case 0x214:
                    return "Reference black point value and reference white point value";
                case 0x301:
                    // Shows the rounding users will see. The pair (100000, 45455) goes through
                    // FormatTagRational as 100000 / 45455 ≈ 2.199978, which DOUBLETYPE_FORMAT
                    // prints as "2.19998", not "2.2".
                    return "Gamma value attached to the image. The gamma value is stored as a rational number (pair of long) with a numerator of 100000. For example, a gamma value of 2.2 is stored as the pair (100000, 45455)";
                case 0x302:
                    return "Null-terminated character string that identifies an ICC profile";
                case 0x320:
                    return "Null-terminated character string that specifies the title of the image";
                case 0x5001:
                    return "Units in which to display horizontal resolution:\n" +
                        "1 - Pixels per inch\n" +
                        "2 - Pixels per centimeter";
                case 0x5002:
                    return "Units in which to display vertical resolution:\n" +
                        "1 - Pixels per inch\n" +
                        "2 - Pixels per centimeter";
                case 0x5003:
                    return "Units in which to display the image width:\n" +
                        "1 - Inches\n" +
                        "2 - Centimeters\n" +
                        "3 - Points\n" +
                        "4 - Picas\n" +
                        "5 - Columns";
                case 0x5004:
                    return "Units in which to display the image height:\n" +
                        "1 - Inches\n" +
                        "2 - Centimeters\n" +
                        "3 - Points\n" +
                        "4 - Picas\n" +
                        "5 - Columns";
                case 0x5010:
                    return "Private tag used by the Adobe Photoshop format";
                case 0x8298:
                    return "Null-terminated character string that contains copyright information";
                case 0x829A:
                    // Typically a rational. A stored 1/250 divides to 0.004 and prints as "0.004",
                    // because the format drops trailing zero decimals beyond the first.
                    return "Exposure time, measured in seconds";
                case 0x829D:
                    // Rational as well. A stored 28/10 prints as "2.8", and a stored 0/0 prints as
                    // "0.0" because the rational formatter substitutes 0 for a zero denominator.
                    return "F Number";
                case 0x8769:
                    return "Private tag used by GDI+. GDI+ uses this tag to locate Exif-specific information";
                case 0x8773:
                    return "ICC profile embedded in the image";
                case 0x8822:
                    return "Class of the program used by the camera to set exposure when the picture is taken:\n" +
                        "0 - Not defined\n" +
                        "1 - Manual\n" +
                        "2 - Normal program\n" +
                        "3 - Aperture priority\n" +
                        "4 - Shutter priority\n" +
                        "5 - Creative program (biased toward depth of field)\n" +
                        "6 - Action program (biased toward fast shutter speed)\n" +
                        "7 - Portrait mode (for closeup photos with the background out of focus)\n" +
                        "8 - Landscape mode (for landscape photos with the background in focus)";
                case 0x8824:
                    return "Null-terminated character string that specifies the spectral sensitivity of each channel of the camera used. The string is compatible with the standard developed by the ASTM Technical Committee";
                case 0x8825:
                    return "Offset to a block of GPS property items. Property items whose tags have the prefix Gps are stored in the GPS block. The GPS property items are defined in the EXIF specification. GDI+ uses this tag to locate GPS information, but GDI+ does not expose this tag for public use";
                case 0x8827:
                    return "ISO speed and ISO latitude of the camera or input device as specified in ISO 12232";
                case 0x8828:
                    return "Optoelectronic conversion function (OECF) specified in ISO 14524. The OECF is the relationship between the camera optical input and the image values";
                case 0x9000:
                    // The type is undefined, so GetPropertyValue routes this tag to
                    // FormatTagUndefined. The four bytes appear as hyphen-joined hex pairs rather
                    // than as the digits this text mentions.
                    return "Version of the EXIF standard supported. Nonexistence of this field is taken to mean nonconformance to the standard. Conformance to the standard is indicated by recording 0210 as a 4-byte ASCII string. Because the type is Undefined, there is no NULL terminator";
                case 0x9003:
                    // An ASCII item of 20 bytes including the terminator. FormatTagAscii drops the
                    // last byte, leaving the 19 characters of "YYYY:MM:DD HH:MM:SS".
                    return "Date and time when the original image data was generated. For a DSC, the date and time when the picture was taken. The format is YYYY:MM:DD HH:MM:SS with time shown in 24-hour format and the date and time separated by one blank character (0x2000). The character string length is 20 bytes including the NULL terminator. When the field is empty, it is treated as unknown";
                case 0x9004:
                    return "Date and time when the image was stored as digital data. If, for example, an image was captured by DSC and at the same time the file was recorded, then DateTimeOriginal and DateTimeDigitized will have the same contents. The format is YYYY:MM:DD HH:MM:SS with time shown in 24-hour format and the date and time separated by one blank character (0x2000). The character string length is 20 bytes including the NULL terminator. When the field is empty, it is treated as unknown";
                case 0x9101:
                    return "Information specific to compressed data. The channels of each component are arranged in order from the first component to the fourth. For uncompressed data, the data arrangement is given in the PhotometricInterp tag. However, because PhotometricInterp can only express the order of Y, Cb, and Cr, this tag is provided for cases when compressed data uses components other than Y, Cb, and Cr and to support other sequences";
                case 0x9102:
                    return "Information specific to compressed data. The compression mode used for a compressed image is indicated in unit BPP";
                case 0x9201:
                    return "Shutter speed. The unit is the Additive System of Photographic Exposure (APEX) value";
                case 0x9202:
                    return "Lens aperture. The unit is the Additive System of Photographic Exposure (APEX) value";
                case 0x9203:
                    return "Brightness value. The unit is the Additive System of Photographic Exposure (APEX) value. Ordinarily it is given in the range of -99.99 to 99.99";
                case 0x9204:
                    // Signed rational, so it goes through FormatTagSRational. A stored -2/3 prints
                    // "-0.66667", and 1/3 prints "0.33333".
                    return "Exposure bias. The unit is the Additive System of Photographic Exposure (APEX) value. Ordinarily it is given in the range -99.99 to 99.99";
                case 0x9205:
                    return "Smallest F number of the lens. The unit is the Additive System of Photographic Exposure (APEX) value. Ordinarily it is given in the range of 00.00 to 99.99, but it is not limited to this range";
                case 0x9206:
                    return "Distance to the subject, measured in meters";
                case 0x9207:
                    return "Metering Mode:\n" +
                        "0 - Unknown\n" +
                        "1 - Average\n" +
                        "2 - CenterWeightedAverage\n" +
                        "3 - Spot\n" +
                        "4 - MultiSpot\n" +
                        "5 - Pattern\n" +
                        "6 - Partial";
                case 0x9208:
                    return "Type of light source:\n" +
                        "0 - Unknown\n" +
                        "1 - Daylight\n" +
                        "2 - Fluorescent\n" +
                        "3 - Tungsten\n" +
                        "17 - Standard light A\n" +
                        "18 - Standard light B\n" +
                        "19 - Standard light C\n" +
                        "20 - D55\n" +
                        "21 - D65\n" +
                        "22 - D75";
                case 0x9209:
                    // A short. FormatTagShort prints the raw number, for example "1" or "7", and
                    // does not split out the bits this text describes.
                    return "Flash status. This tag is recorded when an image is taken using a strobe light (flash). Bit 0 indicates the flash firing status, and bits 1 and 2 indicate the flash return status:\n" +
                        "0 - Flash did not fire\n" +
                        "1 - Flash fired\n" +
                        "5 - Strobe return light not detected\n" +
                        "7 - Strobe return light detected";
                case 0x920A:
                    return "Actual focal length, in millimeters, of the lens. Conversion is not made to the focal length of a 35 millimeter film camera";
                case 0x9214:
                    return "Indicates the location and area of the main subject in the overall scene";
                case 0x927C:
                    return "Note tag. A tag used by manufacturers of EXIF writers to record information. The contents are up to the manufacturer";
                case 0x9286:
                    return "Comment tag. A tag used by EXIF users to write keywords or comments about the image besides those in ImageDescription and without the character-code limitations of the ImageDescription tag";
                case 0x9290:
                    return "Null-terminated character string that specifies a fraction of a second for the DateTime tag";
                case 0x9291:
                    return "Null-terminated character string that specifies a fraction of a second for the ExifDTOrig tag";
                case 0x9292:
                    return "Null-terminated character string that specifies a fraction of a second for the ExifDTDigitized tag";
                case 0xA000:
                    return "FlashPix format version supported by an FPXR file. If the FPXR function supports FlashPix format version 1.0, this is indicated similarly to ExifVer by recording 0100 as a 4-byte ASCII string. Because the type is Undefined, there is no NULL terminator";
                case 0xA001:
                    // A short decoded as unsigned 16-bit, so the Uncalibrated value 0xFFFF prints
                    // as "65535", not as -1.
                    return "Color space specifier. Normally sRGB (=1) is used to define the color space based on the PC monitor conditions and environment. If a color space other than sRGB is used, Uncalibrated (=0xFFFF) is set. Image data recorded as Uncalibrated can be treated as sRGB when it is converted to FlashPix";
                case 0xA002:
                    return "Information specific to compressed data. When a compressed file is recorded, the valid width of the meaningful image must be recorded in this tag, whether or not there is padding data or a restart marker. This tag should not exist in an uncompressed file";
                case 0xA003:
                    return "Information specific to compressed data. When a compressed file is recorded, the valid height of the meaningful image must be recorded in this tag whether or not there is padding data or a restart marker. This tag should not exist in an uncompressed file. Because data padding is unnecessary in the vertical direction, the number of lines recorded in this valid image height tag will be the same as that recorded in the SOF";
                case 0xA004:
                    return "The name of an audio file related to the image data. The only relational information recorded is the EXIF audio file name and extension (an ASCII string that consists of 8 characters plus a period (.), plus 3 characters). The path is not recorded. When you use this tag, audio files must be recorded in conformance with the EXIF audio format. Writers can also store audio data within APP2 as FlashPix extension stream data";
                case 0xA005:
                    return "Offset to a block of property items that contain interoperability information";
                case 0xA20B:
                    return "Strobe energy, in Beam Candle Power Seconds (BCPS), at the time the image was captured";
                case 0xA20C:
                    return "Camera or input device spatial frequency table and SFR values in the image width, image height, and diagonal direction, as specified in ISO 12233";
                case 0xA20E:
                    return "Number of pixels in the image width (x) direction per unit on the camera focal plane. The unit is specified in ExifFocalResUnit";
                case 0xA20F:
                    return "Number of pixels in the image height (y) direction per unit on the camera focal plane. The unit is specified in ExifFocalResUnit";
                case 0xA210:
                    return "Unit of measure for ExifFocalXRes and ExifFocalYRes:\n" +
                        "1 - No absolute unit of measurement\n" +
                        "2 - Inch\n" +
                        "3 - Centimeter";
                case 0xA214:
                    return "Location of the main subject in the scene. The value of this tag represents the pixel at the center of the main subject relative to the left edge. The first value indicates the column number, and the second value indicates the row number";
                case 0xA215:
                    return "Exposure index selected on the camera or input device at the time the image was"
                        + " captured";
                case 0xA217:
                    return "Image sensor type on the camera or input device:\n" +
                        "1 - Not defined\n" +
                        "2 - One-chip color area sensor\n" +
                        "3 - Two-chip color area sensor\n" +
                        "4 - Three-chip color area sensor\n" +
                        "5 - Color sequential area sensor\n" +
                        "7 - Trilinear sensor\n" +
                        "8 - Color sequential linear sensor\n";
                // Like the orientation legend, this string ends with a trailing newline after the
                // last entry.
                case 0xA300:
                    return "The image source. If a DSC recorded the image, the value of this tag is 3";
                case 0xA301:
                    return "The type of scene. If a DSC recorded the image, the value of this tag must be set to 1, indicating that the image was directly photographed";
                case 0xA302:
                    return "The color filter array (CFA) geometric pattern of the image sensor when a one-chip color area sensor is used. It does not apply to all sensing methods";
                case 0xA401:
                    return "Indicates the use of special processing on image data, such as rendering geared to output:\n" +
                        "0 - Normal process\n" +
                        "1 - Custom process";
                case 0xA402:
                    return "Indicates the exposure mode set when the image was shot:\n" +
                        "0 - Auto exposure\n" +
                        "1 - Manual exposure\n" +
                        "2 - Auto bracket";
                case 0xA403:
                    return "Indicates the white balance mode set when the image was shot:\n" +
                        "0 - Auto white balance\n" +
                        "1 - Manual white balance";
                case 0xA404:
                    // A zero numerator prints "0.0". The rational formatter also prints "0.0" for
                    // a zero denominator, so the displayed text alone cannot tell those two cases
                    // apart.
                    return "Indicates the digital zoom ratio when the image was shot. If the numerator of the recorded value is 0, this indicates that digital zoom was not used";
                case 0xA405:
                    return "Indicates the equivalent focal length assuming a 35mm film camera, in mm";
                case 0xA406:
                    return "Indicates the type of scene that was shot:\n" +
                        "0 - Standard\n" +
                        "1 - Landscape\n" +
                        "2 - Portrait\n" +
                        "3 - Night scene";
                case 0xA407:
                    return "Indicates the degree of overall image gain adjustment:\n" +
                        "0 - None\n" +
                        "1 - Low gain up\n" +
                        "2 - High gain up\n" +
                        "3 - Low gain down\n" +
                        "4 - High gain down";
                case 0xA408:
                    return "Indicates the direction of contrast processing applied by the camera when the image was shot:\n" +
                        "0 - Normal\n" +
                        "1 - Soft\n" +
                        "2 - Hard";
                case 0xA409:
                    return "Indicates the direction of saturation processing applied by the camera when the image was shot:\n" +
                        "0 - Normal\n" +
                        "1 - Low saturation\n" +
                        "2 - High saturation";
                case 0xA40A:
                    return "Indicates the direction of sharpness processing applied by the camera when the image was shot:\n" +
                        "0 - Normal\n" +
                        "1 - Low sharpness\n" +
                        "2 - High sharpness";
                case 0xA40B:
                    return "This tag indicates information on the picture-taking conditions of a particular camera model";
                case 0xA40C:
                    return "Indicates the distance to the subject:\n" +
                        "0 - Unknown\n" +
                        "1 - Macro\n" +
                        "2 - Close view\n" +
                        "3 - Distant view";
                case 0xA420:
                    return "Indicates an identifier assigned uniquely to each image";
                // Unknown ids yield "", matching the default in GetPropertyNameFromId, so both
                // lookups signal "unknown" the same way.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Entry point for showing an item's value as text. It picks a formatter from propItem.Type
        /// alone. PropertyItem.Id is never consulted, so the same bytes and type render identically
        /// whatever tag they belong to. A null item returns String.Empty, and an unrecognised type
        /// code returns "".
        /// </summary>
        public static String GetPropertyValue(PropertyItem propItem)
        {
            // Returns early for a null item, so the formatters below can dereference propItem,
            // Value and Len without checks of their own.
            if (propItem == null)
                return String.Empty;

            // This starting value is overwritten on every branch, including default, so the method
            // never returns it unchanged.
            String strValue = "";


            // PropertyItem.Type is a short. It is promoted to int to match the int constants, so
            // the codes compare directly.
            switch (propItem.Type)
            {
                // Bytes are shown as a hex dump, not as decimal numbers.
                case PropertyTagTypeByte:
                    strValue = FormatTagByte(propItem);
                    break;
                // Text items are decoded as ASCII without their final terminator byte.
                case PropertyTagTypeASCII:
                    strValue = FormatTagAscii(propItem);
                    break;
                // Each two-byte element becomes one unsigned decimal number, space-separated.
                case PropertyTagTypeShort:
                    strValue = FormatTagShort(propItem);
                    break;
                // Each four-byte element becomes one unsigned decimal number, space-separated.
                case PropertyTagTypeLong:
                    strValue = FormatTagLong(propItem);
                    break;
                // Each eight-byte numerator/denominator pair becomes one decimal quotient,
                // space-separated.
                case PropertyTagTypeRational:
                    strValue = FormatTagRational(propItem);
                    break;
                // The undefined type gets the same hex dump as the byte type, because its content
                // has no fixed meaning.
                case PropertyTagTypeUndefined:
                    strValue = FormatTagUndefined(propItem);
                    break;
                // Signed four-byte elements, so negative values keep their minus sign.
                case PropertyTagTypeSLong:
                    strValue = FormatTagSLong(propItem);
                    break;
                // Signed pairs give signed quotients, such as "-0.33333".
                case PropertyTagTypeSRational:
                    strValue = FormatTagSRational(propItem);
                    break;
                // Catches every other type code and returns an empty string. The caller then sees
                // no value rather than an exception.
                default:
                    strValue = "";
                    break;
            }
            // The result has no trailing separator, because each formatter adds a space only when
            // another element follows.
            return strValue;
        }

        /// <summary>
        /// Produces uppercase hex pairs joined by hyphens from the first Len bytes of Value. For
        /// example, bytes 0x01 and 0xAB give "01-AB", and Len 0 gives "". BitConverter.ToString
        /// throws if Len runs past the end of Value, so Len must not exceed Value.Length.
        /// </summary>
        private static String FormatTagByte(PropertyItem propItem)
        {
            return BitConverter.ToString(propItem.Value, 0, propItem.Len);
        }

        /// <summary>
        /// Len counts the terminator. For example, a Value of "Hello" plus a zero byte has Len 6,
        /// so five bytes are decoded and "Hello" is returned.
        /// </summary>
        private static String FormatTagAscii(PropertyItem propItem)
        { //end char is invisible, so don't show it!
            String strValue = "";
            // ASCIIEncoding maps any byte above 0x7F to '?', so non-ASCII text in the item is
            // shown with question marks.
            ASCIIEncoding enc = new ASCIIEncoding();
            // Math.Max keeps the count from going negative when Len is 0. Len 0 and Len 1 both
            // decode zero bytes and return "".
            strValue = enc.GetString(propItem.Value, 0, Math.Max(propItem.Len - 1, 0));
            return strValue;
        }

        /// <summary>
        /// Decodes consecutive 16-bit unsigned numbers. BitConverter uses the machine's byte order,
        /// so on a little-endian machine the bytes 01 00 02 00 (Len 4) give "1 2". Len 0 skips the
        /// loop and returns "".
        /// </summary>
        private static String FormatTagShort(PropertyItem propItem)
        {
            String strValue = "";
            // The loop steps two bytes at a time and reads two bytes at each step, so Len is
            // expected to be a multiple of 2.
            for (int i = 0; i < propItem.Len; i = i + BYTEJUMP_SHORT)
            {
                // Read as unsigned, so the range is 0 to 65535 and 0xFFFF prints as "65535".
                ushort value = BitConverter.ToUInt16(propItem.Value, i);
                strValue += value.ToString();
                // A space is added only when another element starts before Len. With Len 4, the
                // element at offset 0 gets a space because 2 < 4, and the element at offset 2 does
                // not because 4 is not less than 4.
                if (i + BYTEJUMP_SHORT < propItem.Len)
                    strValue += " ";
            }
            return strValue;
        }

        /// <summary>
        /// Decodes consecutive 32-bit unsigned numbers in machine byte order. It differs from
        /// FormatTagSLong only in the sign: the bytes FF FF FF FF print as "4294967295" here and as
        /// "-1" there.
        /// </summary>
        private static String FormatTagLong(PropertyItem propItem)
        {
            String strValue = "";
            // Steps four bytes at a time. Len is expected to be a multiple of 4 so that every read
            // stays inside the element it starts.
            for (int i = 0; i < propItem.Len; i = i + BYTEJUMP_LONG)
            {
                uint value = BitConverter.ToUInt32(propItem.Value, i);
                strValue += value.ToString();
                // Same separator rule as FormatTagShort, using the four-byte step: with Len 8,
                // only the first element gets a trailing space.
                if (i + BYTEJUMP_LONG < propItem.Len)
                    strValue += " ";
            }
            return strValue;
        }

        /// <summary>
        /// Prints one decimal quotient per eight-byte pair. For example, pairs 1/250 and 28/10 (Len
        /// 16) give "0.004 2.8". Len is expected to be a multiple of 8, because each step also
        /// reads the four bytes at i + 4.
        /// </summary>
        private static String FormatTagRational(PropertyItem propItem)
        {
            String strValue = "";
            for (int i = 0; i < propItem.Len; i = i + BYTEJUMP_RATIONAL)
            {
                uint uNumerator = BitConverter.ToUInt32(propItem.Value, i);
                // The denominator starts BYTEJUMP_LONG bytes after the numerator, inside the same
                // eight-byte pair.
                uint uDenominator = BitConverter.ToUInt32(propItem.Value, i + BYTEJUMP_LONG);
                double value;
                // A zero denominator would make the double division give Infinity, or NaN for 0/0.
                // Substituting 0 makes such pairs print as "0.0" instead.
                if (uDenominator == 0)
                    value = 0;
                else
                    value = ((double)uNumerator) / ((double)uDenominator);
                // DOUBLETYPE_FORMAT fixes the look. For example, 100000/45455 becomes "2.19998"
                // and 72/1 becomes "72.0".
                strValue += value.ToString(DOUBLETYPE_FORMAT);

                // The separator is added only if another full pair starts before Len, so the
                // output never ends with a space.
                if (i + BYTEJUMP_RATIONAL < propItem.Len)
                    strValue += " ";
            }
            return strValue;
        }

        /// <summary>
        /// Undefined-type data has no fixed layout, so it is shown byte by byte as hyphen-joined
        /// hex, exactly as FormatTagByte does.
        /// </summary>
        private static String FormatTagUndefined(PropertyItem propItem)
        {
            // Reads the first Len bytes of Value. As with FormatTagByte, Len must not exceed
            // Value.Length, and Len 0 returns "".
            String strValue = BitConverter.ToString(propItem.Value, 0, propItem.Len);
            return strValue;
        }

        /// <summary>
        /// Decodes consecutive signed 32-bit numbers in machine byte order, space-separated. Len 0
        /// returns "".
        /// </summary>
        private static String FormatTagSLong(PropertyItem propItem)
        {
            String strValue = "";

            for (int i = 0; i < propItem.Len; i = i + BYTEJUMP_SLONG)
            {
                // Read as signed, so the bytes FF FF FF FF give -1, where FormatTagLong would
                // print 4294967295.
                int value = BitConverter.ToInt32(propItem.Value, i);
                strValue += value.ToString();
                if (i + BYTEJUMP_SLONG < propItem.Len)
                    strValue += " ";
            }

            return strValue;
        }

        /// <summary>
        /// Prints one signed decimal quotient per eight-byte pair. For example, -1/3 gives
        /// "-0.33333", and -2/3 followed by 1/2 (Len 16) gives "-0.66667 0.5".
        /// </summary>
        private static String FormatTagSRational(PropertyItem propItem)
        {
            String strValue = "";
            for (int i = 0; i < propItem.Len; i = i + BYTEJUMP_SRATIONAL)
            {
                int iNumerator = BitConverter.ToInt32(propItem.Value, i);
                // The denominator sits BYTEJUMP_SLONG bytes after the numerator within the pair,
                // mirroring the unsigned layout.
                int iDenominator = BitConverter.ToInt32(propItem.Value, i + BYTEJUMP_SLONG);
                double value;
                // A zero denominator is replaced by a quotient of 0, so, for example, -5/0 prints
                // "0.0" instead of negative infinity.
                if (iDenominator == 0)
                    value = 0;
                else
                    value = ((double)iNumerator) / ((double)iDenominator);
                // Uses the same format as the unsigned case, so a negative value such as -0.5
                // keeps its first decimal and prints as "-0.5".
                strValue += value.ToString(DOUBLETYPE_FORMAT);

                // Same trailing-space rule as FormatTagRational: a space is written only when
                // another eight-byte pair begins before Len.
                if (i + BYTEJUMP_SRATIONAL < propItem.Len)
                    strValue += " ";
            }

            return strValue;


        }


    }
}
