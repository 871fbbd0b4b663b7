using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;

namespace CommonAccess
{
    /// <summary>
    /// Renders PDF pages to pictures through PDFium (Docnet.Core).
    /// </summary>
    public static class PdfConvertImg
    {
        /// <summary>Resolution: the page is rendered at this many times its size in points.</summary>
        public enum Definition { ONE = 1, TWO = 2, THREE = 3, FOUR = 4, FIVE = 5, SIX = 6, SEVEN = 7, EIGHT = 8, NINE = 9, TEN = 10 }

        /// <summary>
        /// Renders pages startPageNum..endPageNum (1-based, clipped to the document) into
        /// imageOutputPath as imageName.ext; with more than one page, imageName + page number.
        /// </summary>
        public static void ConvertPDF2Image(string pdfInputPath, string imageOutputPath, string imageName, int startPageNum, int endPageNum, ImageFormat imageFormat, Definition definition)
        {
            if (!Directory.Exists(imageOutputPath)) Directory.CreateDirectory(imageOutputPath);
            string ext = imageFormat.Equals(ImageFormat.Jpeg) ? "jpg" : imageFormat.ToString().ToLower();
            foreach (var page in RenderPages(pdfInputPath, startPageNum, endPageNum, (int)definition))
            {
                string name = startPageNum == endPageNum ? imageName : imageName + page.Key;
                using (page.Value) page.Value.Save(Path.Combine(imageOutputPath, name + "." + ext), imageFormat);
            }
        }

        /// <summary>Renders the first page to imageFile as JPEG.</summary>
        public static void ConvertPDF2Image(string pdfInputPath, string imageFile)
        {
            foreach (var page in RenderPages(pdfInputPath, 1, 1, (int)Definition.FOUR))
                using (page.Value) page.Value.Save(imageFile, ImageFormat.Jpeg);
        }

        /// <summary>Pages from..to (1-based, clipped) as bitmaps on white, keyed by page number.</summary>
        internal static List<KeyValuePair<int, Bitmap>> RenderPages(string pdfPath, int from, int to, int scale)
        {
            var result = new List<KeyValuePair<int, Bitmap>>();
            using (var doc = DocLib.Instance.GetDocReader(pdfPath, new PageDimensions(scale)))
            {
                int last = System.Math.Min(to, doc.GetPageCount());
                for (int i = System.Math.Max(from, 1); i <= last; i++)
                {
                    using (var page = doc.GetPageReader(i - 1))
                    {
                        int w = page.GetPageWidth(), h = page.GetPageHeight();
                        byte[] bgra = page.GetImage();
                        var raw = new Bitmap(w, h, PixelFormat.Format32bppArgb);
                        BitmapData data = raw.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                        for (int y = 0; y < h; y++)
                            Marshal.Copy(bgra, y * w * 4, data.Scan0 + y * data.Stride, w * 4);
                        raw.UnlockBits(data);
                        var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb);
                        using (Graphics g = Graphics.FromImage(bmp))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(raw, 0, 0, w, h);
                        }
                        raw.Dispose();
                        result.Add(new KeyValuePair<int, Bitmap>(i, bmp));
                    }
                }
            }
            return result;
        }
    }
}
