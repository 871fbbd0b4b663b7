using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace CommonAccess
{
    /// <summary>
    /// Conversions between pictures, files and bytes (System.Drawing). Pictures leave as JPEG bytes.
    /// </summary>
    public static class imgConvert
    {
        public static byte[] ReturnByteByImage(Image image)
        {
            // Drawing into a new Bitmap lets any loaded image be saved as JPEG. Any transparency
            // is lost, because JPEG has no alpha channel.
            using (var bmp = new Bitmap(image))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        public static byte[] ReturnByteByImage(string filePath)
        {
            // The stream stays open while the image is encoded, because GDI+ reads a stream-based
            // image lazily.
            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            using (var image = Image.FromStream(fs))
            {
                return ReturnByteByImage(image);
            }
        }

        public static byte[] ConvertImageToByte(Image image)
        {
            return ReturnByteByImage(image);
        }

        public static Image ReturnGetImageByByte(byte[] bytes)
        {
            // The MemoryStream is not disposed here. A Bitmap built from a stream needs that
            // stream for its whole lifetime.
            return new Bitmap(new MemoryStream(bytes));
        }

        /// <summary>
        /// Writes to dFile a copy of sFile fitted inside dHeight x dWidth (aspect kept) as JPEG of
        /// the given quality (1-100). False when sFile cannot be read or dFile written.
        /// </summary>
        public static bool GetPicThumbnail(string sFile, string dFile, int dHeight, int dWidth, int flag)
        {
            try
            {
                using (Image src = Image.FromFile(sFile))
                {
                    int w = src.Width, h = src.Height;
                    // Images are only shrunk. One that already fits inside the box keeps its size.
                    if (w > dWidth || h > dHeight)
                    {
                        // The aspect ratios are compared by cross-multiplying. For example,
                        // 800x600 into a 200x200 box: 800*200 > 600*200, so width limits: w = 200
                        // and h = 600*200/800 = 150. The integer division truncates.
                        if (w * dHeight > h * dWidth) { h = h * dWidth / w; w = dWidth; }
                        else { w = w * dHeight / h; h = dHeight; }
                    }
                    // Max(…, 1) keeps a very thin image from getting a zero side, which Bitmap
                    // rejects.
                    using (var bmp = new Bitmap(System.Math.Max(w, 1), System.Math.Max(h, 1)))
                    {
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            g.DrawImage(src, 0, 0, bmp.Width, bmp.Height);
                        }
                        // First throws if no JPEG encoder is installed; the catch below turns that
                        // into false.
                        ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                        var ps = new EncoderParameters(1);
                        ps.Param[0] = new EncoderParameter(Encoder.Quality, (long)flag);
                        bmp.Save(dFile, jpeg, ps);
                    }
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
