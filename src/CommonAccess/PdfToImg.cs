using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

namespace CommonAccess
{
    /// <summary>
    /// Every page of a PDF as picture bytes (rendering through PdfConvertImg).
    /// </summary>
    public static class PdfToImg
    {
        /// <summary>
        /// One JPEG (or PNG for "png") byte array per page; the pages are also written to outputPath.
        /// A failure leaves the reason in strResult and returns what was rendered before it.
        /// </summary>
        public static List<byte[]> ConvertPDF2ImageMulit_Byte(string pdfPath, string outputPath, string imgType, ref string strResult)
        {
            var list = new List<byte[]>();
            ImageFormat format = imgType == "png" ? ImageFormat.Png : ImageFormat.Jpeg;
            try
            {
                if (!Directory.Exists(outputPath)) Directory.CreateDirectory(outputPath);
                string name = Path.GetFileNameWithoutExtension(pdfPath);
                foreach (var page in PdfConvertImg.RenderPages(pdfPath, 1, int.MaxValue, (int)PdfConvertImg.Definition.FOUR))
                {
                    using (page.Value)
                    using (var ms = new MemoryStream())
                    {
                        page.Value.Save(ms, format);
                        File.WriteAllBytes(Path.Combine(outputPath, name + "_" + page.Key + "." + imgType), ms.ToArray());
                        list.Add(ms.ToArray());
                    }
                }
            }
            catch (System.Exception ex)
            {
                strResult = ex.Message;
            }
            return list;
        }
    }
}
