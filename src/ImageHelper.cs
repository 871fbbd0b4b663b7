/*
 * Fetches report images as JPEG or raw bytes from a source picked by a type code, and also
 * converts, shrinks and uploads or downloads photos through a web API. The sources are bytes the
 * caller already holds, a file on a shared path, an FTP server, an authenticated web API that is
 * sent a GUID, or a plain URL; PDFs are turned into JPEG on the way. Each fetch method first makes
 * sure the pdfTOimg and ftpFile work folders exist under the application's startup folder, then
 * switches on the trimmed reayType; an empty reayType defers to a system parameter from
 * Query_sys_para_lstBF. Most failures are caught and handed back as text through the ref strResult
 * argument, with a null array or empty list as the result. The compression helpers all write a
 * fixed old.jpg and new.jpg pair in one folder, so calls that share that folder must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Common;
using CommonAccess;
using System.Windows.Forms;

using CommonHelper;
using CheckUpBE;


namespace CheckUpBF
{
    /// <summary>
    /// Stateless static helpers; every method takes all its inputs as arguments and shares nothing
    /// but the on-disk work folders under the startup path.
    /// </summary>
    public class ImageHelper
    {
        /// <summary>
        /// Holds no state; every member is static and needs no instance.
        /// </summary>
        public ImageHelper() { }
        /// <summary>
        /// Returns one image as bytes, or null on failure with the reason in strResult. Handles
        /// reayType "" (server-configured source), "1" (shared path) and "2" (FTP URL); any other
        /// code returns null and leaves strResult as it was. strResult is only written on failure,
        /// so a caller must pass it in empty to tell success apart. Unlike GetImageByType, it opens
        /// files with Image.FromFile before converting, adds no prefix to error texts and does not
        /// rewrite strResult at the end.
        /// </summary>
        public static byte[] GetImageByType1(string reayType,string filePath,string fileType,string strUserName,string strUserPwd,byte[] downByte,ref string strResult)
        {

            // PDF pages converted to JPEG are written here; the path ends in "/", and the folder
            // is created on first use and reused by later calls.
            string newFilePath = string.Format("{0}/{1}/", Application.StartupPath, "pdfTOimg");
            if (!Directory.Exists(newFilePath))
            {
                Directory.CreateDirectory(newFilePath);
            }
            // Files downloaded from FTP land here under their remote file name, so two downloads
            // of the same name overwrite each other.
            string ftpFile = string.Format("{0}/{1}/", Application.StartupPath, "ftpFile");
            if (!Directory.Exists(ftpFile))
            {
                Directory.CreateDirectory(ftpFile);
            }

            // Stays null unless a branch loads an image, which is how the caller tells that
            // nothing was fetched.
            byte[] resultByte = null;


            // Trim makes a blank or whitespace-only code take the "" branch.
            switch (reayType.Trim())
            {
                case "":

                    #region 展示图片来源：服务器端
                    // The system parameter picks the source: "0" returns downByte, "1" reads
                    // filePath from a share, "2" asks FtpBF for the file; any other value leaves
                    // the result null and strResult untouched.
                    switch (new Query_sys_para_lstBF().Get_ReportPicResource())
                    {
                        case "0":
                            try
                            {
                                // Returns the caller's own array, not a copy, so later changes to
                                // downByte show in the result.
                                resultByte = downByte;
                            }
                            catch (Exception ex)
                            {
                                strResult = ex.Message;
                            }

                            break;
                        case "1":
                            // A shared-path read needs a path, a user name and a password; if any
                            // is empty, only the configuration error text is returned.
                            if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                            {
                                // connectState hands back text; a non-empty trimmed reply is taken
                                // as the connection error and returned as is, while an empty reply
                                // lets the file be read.
                                string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                                if (MessBuildCon != string.Empty)
                                {
                                    strResult = MessBuildCon;
                                }
                                else
                                {
                                    try
                                    {
                                        using System.Drawing.Image imgPhotoQuery = System.Drawing.Image.FromFile(filePath);
                                        if (imgPhotoQuery != null)
                                        {
                                            // The using declaration disposes the image when the
                                            // try block ends, after its bytes are taken, which
                                            // releases the file that FromFile keeps open.
                                            resultByte = imgConvert.ReturnByteByImage(imgPhotoQuery);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        strResult = ex.Message;
                                    }
                                }

                            }
                            else
                            {
                                // Reached when the path or either credential is empty; no
                                // connection is tried.
                                strResult = "共享路径配置错误";
                            }
                            break;
                        case "2":
                            // Only the user name is checked here; an empty password is still
                            // passed on to FtpBF.
                            if (strUserName != string.Empty)
                            {
                                try
                                {
                                    // filePath goes to getPhoto unparsed; any exception comes back
                                    // as its message with an "ftp:" prefix.
                                    resultByte = (new CheckUpBF.FtpBF()).getPhoto(filePath, strUserName, strUserPwd);
                                }
                                catch (Exception ex)
                                {
                                    strResult = "ftp:" + ex.Message;
                                }
                            }
                            else
                            {
                                strResult = "ftp配置错误";
                            }
                            break;
                        default:
                            break;
                    }

                    #endregion

                    break;
                case "1":

                    #region 本地
                    // The local branch runs the same credential check and share connection as the
                    // server-configured shared-path case, then converts PDFs before loading.
                    if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                    {
                        string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                        if (MessBuildCon != string.Empty)
                        {
                            strResult = MessBuildCon;
                        }
                        else
                        {

                            try
                            {
                                // Any fileType whose text contains "2" is treated as a PDF, so
                                // "12" or "20" also go down this path.
                                if (fileType.Contains("2"))
                                {
                                    // A fresh GUID names the JPEG so that conversions sharing the
                                    // pdfTOimg folder never write over each other's output.
                                    Guid newGuid = Guid.NewGuid();
                                    string newGuidFileName = newGuid.ToString().Trim();
                                    // The converter writes a JPEG named after the GUID into
                                    // pdfTOimg; the path rebuilt below must match that name for
                                    // FromFile to find it.
                                    PdfConvertImg.ConvertPDF2Image(filePath, newFilePath, newGuidFileName, 1, 1, System.Drawing.Imaging.ImageFormat.Jpeg, PdfConvertImg.Definition.FOUR);
                                    // newFilePath already ends in a "/", so this path carries a
                                    // doubled separator, which path handling accepts.
                                    filePath = string.Format("{0}/{1}.jpg", newFilePath, newGuidFileName);
                                }
                                using System.Drawing.Image imgPhotoQuery = System.Drawing.Image.FromFile(filePath);
                                if (imgPhotoQuery != null)
                                {
                                    resultByte = imgConvert.ReturnByteByImage(imgPhotoQuery);
                                }
                            }
                            catch (Exception ex)
                            {
                                strResult = ex.Message;
                            }

                        }
                    }
                    else
                    {
                        strResult = "共享路径配置错误";
                    }
                    #endregion

                    break;
                case "2":
                    #region ftp

                    filePath = filePath.Replace("ftp:", "").Trim();
                    filePath = filePath.Replace("//", "").Trim();
                    // More than one part after splitting on '@' means the URL carries credentials
                    // in its first part.
                    string[] ftpInfo = filePath.Split('@');
                    if (ftpInfo.Length > 1)
                    {
                        // For "user:pw" this gives user "user" and password "pw", and these
                        // replace the strUserName and strUserPwd arguments; a password containing
                        // ':' is cut at that colon.
                        string[] userInfo = ftpInfo[0].Split(':');
                        strUserName = userInfo[0].Trim();
                        strUserPwd = userInfo[1].Trim();
                        // Rebuilds "user:pw@" and removes it, leaving "host/dir/sub/a.pdf";
                        // Replace removes every occurrence of that prefix.
                        string userPrefix = string.Format("{0}:{1}@", strUserName, strUserPwd);
                        filePath = filePath.Replace(userPrefix, "");
                    }

                    string strHost = string.Empty;
                    string strFileName = string.Empty;
                    string strFilePath = string.Empty;
                    // For "host/dir/sub/a.pdf": strHost is "host", strFileName is "a.pdf" and
                    // strFilePath is "dir/sub". With no '/', the whole string is the host and the
                    // file name stays empty; with "host/a.pdf" the first and last slash coincide,
                    // so strFilePath stays empty.
                    int indexNum = filePath.IndexOf('/');
                    if (indexNum == -1)
                    {
                        strHost = filePath;
                    }
                    else
                    {
                        strHost = filePath.Substring(0, indexNum);
                        int lastIndex = filePath.LastIndexOf('/');
                        strFileName = filePath.Substring(lastIndex + 1);

                        int firstIndex = indexNum + 1;
                        if (lastIndex > firstIndex)
                        {
                            strFilePath = filePath.Substring(firstIndex, lastIndex - firstIndex);
                        }
                    }


                    FTPHelper ftphelper = null;
                    // With no user name from the arguments or the URL, FTPHelper logs in as
                    // "anonymous" with an empty password.
                    if (strUserName == string.Empty)
                    {

                        ftphelper = new FTPHelper(strHost, strFilePath, "anonymous", string.Empty);
                    }
                    else
                    {
                        ftphelper = new FTPHelper(strHost, strFilePath, strUserName, strUserPwd);
                    }

                    try
                    {
                        string ftpFileName = string.Empty;
                        // Both branches download strFileName into ftpFile; the PDF branch also
                        // converts it and points filePath at the JPEG.
                        if (fileType.Contains("2"))
                        {
                            ftphelper.Download(ftpFile, strFileName);
                            ftpFileName = string.Format("{0}/{1}", ftpFile, strFileName);
                            // Only the lower-case ".pdf" is removed, and every occurrence of it;
                            // "A.PDF" keeps its extension, giving an output named "A.PDF.jpg".
                            strFileName = strFileName.Replace(".pdf", "");
                            PdfConvertImg.ConvertPDF2Image(ftpFileName, newFilePath, strFileName, 1, 1, System.Drawing.Imaging.ImageFormat.Jpeg, PdfConvertImg.Definition.FOUR);

                            filePath = string.Format("{0}/{1}.jpg", newFilePath, strFileName); ;
                        }
                        else
                        {
                            ftphelper.Download(ftpFile, strFileName);
                            filePath = string.Format("{0}/{1}", ftpFile, strFileName); ;

                        }
                        using System.Drawing.Image imgPhotoQuery = System.Drawing.Image.FromFile(filePath);

                        if (imgPhotoQuery != null)
                        {

                            resultByte = imgConvert.ReturnByteByImage(imgPhotoQuery);
                        }
                    }
                    catch (Exception ex)
                    {
                        strResult = ex.Message;
                    }
                    #endregion

                    break;
                default:
                    break;
            }

            return resultByte;
        }
        /// <summary>
        /// Returns one image as bytes, or null with the reason in strResult, and adds code "3" (web
        /// API by GUID) to the codes "", "1" and "2". Shared files go straight through
        /// ReturnByteByImage with the path, FTP goes through FluentFtpHelper with a connection
        /// check first, and FTP PDFs are converted at Definition.EIGHT while local PDFs use FOUR.
        /// Error texts get short prefixes, and strResult is cleaned at the end on every path, so it
        /// must not be null on entry.
        /// </summary>
        public static byte[] GetImageByType(string reayType, string filePath, string fileType, string strUserName, string strUserPwd, byte[] downByte, ref string strResult)
        {

            string newFilePath = string.Format("{0}/{1}/", Application.StartupPath, "pdfTOimg");
            if (!Directory.Exists(newFilePath))
            {
                Directory.CreateDirectory(newFilePath);
            }
            string ftpFile = string.Format("{0}/{1}/", Application.StartupPath, "ftpFile");
            if (!Directory.Exists(ftpFile))
            {
                Directory.CreateDirectory(ftpFile);
            }

            byte[] resultByte = null;


            switch (reayType.Trim())
            {
                case "":

                    #region 展示图片来源：服务器端
                    switch (new Query_sys_para_lstBF().Get_ReportPicResource())
                    {
                        case "0":
                            try
                            {
                                // Returns the caller's own array; no copy is made.
                                resultByte = downByte;
                            }
                            catch (Exception ex)
                            {
                                strResult = ex.Message;
                            }

                            break;
                        case "1":
                            if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                            {
                                string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                                if (MessBuildCon != string.Empty)
                                {
                                    strResult = MessBuildCon;
                                }
                                else
                                {
                                    try
                                    {
                                        // Here the path itself is handed to ReturnByteByImage, so
                                        // no Image object is opened in this method.
                                        resultByte = imgConvert.ReturnByteByImage(filePath);
                                    }
                                    catch (Exception ex)
                                    {
                                        // The prefix marks the failure as happening while loading
                                        // the image, as opposed to connecting to the share.
                                        strResult ="加载图片："+ ex.Message;
                                    }
                                }

                            }
                            else
                            {
                                strResult = "共享路径配置错误";
                            }
                            break;
                        case "2":
                            if (strUserName != string.Empty)
                            {
                                try
                                {
                                    resultByte = (new CheckUpBF.FtpBF()).getPhoto(filePath, strUserName, strUserPwd);
                                }
                                catch (Exception ex)
                                {
                                    strResult = "ftp:" + ex.Message;
                                }
                            }
                            else
                            {
                                strResult = "ftp配置错误";
                            }
                            break;
                        default:
                            break;
                    }

                    #endregion

                    break;
                case "1":

                    #region 本地
                    if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                    {
                        string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                        if (MessBuildCon != string.Empty)
                        {
                            strResult = MessBuildCon;
                        }
                        else
                        {
                            try
                            {

                                // A fileType containing "2" means PDF; the page is converted into
                                // pdfTOimg under a GUID name and filePath is switched to that JPEG
                                // before loading.
                                if (fileType.Contains("2"))
                                {
                                    Guid newGuid = Guid.NewGuid();
                                    string newGuidFileName = newGuid.ToString().Trim();
                                    PdfConvertImg.ConvertPDF2Image(filePath, newFilePath, newGuidFileName, 1, 1, System.Drawing.Imaging.ImageFormat.Jpeg, PdfConvertImg.Definition.FOUR);
                                    filePath = string.Format("{0}/{1}.jpg", newFilePath, newGuidFileName);
                                }
                                // Runs for both PDF and image input; for a PDF, filePath now names
                                // the converted JPEG.
                                resultByte = imgConvert.ReturnByteByImage(filePath);
                            }
                            catch (Exception ex)
                            {
                                // The prefix marks the failure as happening during conversion or
                                // loading, after the share connection succeeded.
                                strResult ="转换图片："+ ex.Message;
                            }
                        }

                    }
                    else
                    {
                        strResult = "共享路径配置错误";
                    }
                    #endregion

                    break;
                case "2":

                    #region ftp

                    filePath = filePath.Replace("ftp:", "").Trim();
                    filePath = filePath.Replace("//", "").Trim();
                    string[] ftpInfo = filePath.Split('@');
                    if (ftpInfo.Length > 1)
                    {
                        string[] userInfo = ftpInfo[0].Split(':');
                        strUserName = userInfo[0].Trim();
                        strUserPwd = userInfo[1].Trim();
                        string userPrefix = string.Format("{0}:{1}@", strUserName, strUserPwd);
                        filePath = filePath.Replace(userPrefix, "");
                    }

                    string strHost = string.Empty;
                    string strFileName = string.Empty;
                    string strFilePath = string.Empty;
                    int indexNum = filePath.IndexOf('/');
                    if (indexNum == -1)
                    {
                        strHost = filePath;
                    }
                    else
                    {
                        strHost = filePath.Substring(0, indexNum);
                        int lastIndex = filePath.LastIndexOf('/');
                        strFileName = filePath.Substring(lastIndex + 1);

                        int firstIndex = indexNum + 1;
                        if (lastIndex > firstIndex)
                        {
                            strFilePath = filePath.Substring(firstIndex, lastIndex - firstIndex);
                        }
                    }
                    // FluentFtpHelper receives the whole remaining path, such as "host/dir/a.pdf",
                    // and the credentials as they now stand; with no credentials in the URL, these
                    // are the caller's arguments, even if empty.
                    CommonAccess.FluentFtpHelper ftphelper = new CommonAccess.FluentFtpHelper(filePath, string.Empty, strUserName, strUserPwd);
                    // Connection returns an empty string on success; otherwise its message goes
                    // into strResult and the break skips the download, though the cleanup at the
                    // end of the method still runs.
                    strResult = ftphelper.Connection();
                    if (strResult != string.Empty)
                    {
                        break;
                    }
                    try
                    {
                        string ftpFileName = string.Empty;
                        if (fileType.Contains("2"))
                        {
                            // The download goes into ftpFile under strFileName; the next line
                            // builds the local path from the same two values.
                            ftphelper.DownloadFile(ftpFile, string.Empty, strFileName);
                            ftpFileName = string.Format("{0}/{1}", ftpFile, strFileName);
                            strFileName = strFileName.Replace(".pdf", "");
                            // Only ".pdf" is stripped from the base name, and the JPEG path built
                            // below uses the same stripped name.
                            PdfConvertImg.ConvertPDF2Image(ftpFileName, newFilePath, strFileName, 1, 1, System.Drawing.Imaging.ImageFormat.Jpeg, PdfConvertImg.Definition.EIGHT);

                            filePath = string.Format("{0}/{1}.jpg", newFilePath, strFileName); ;
                        }
                        else
                        {
                            ftphelper.DownloadFile(ftpFile, string.Empty, strFileName);
                            filePath = string.Format("{0}/{1}", ftpFile, strFileName); ;

                        }
                        using System.Drawing.Image imgPhotoQuery = System.Drawing.Image.FromFile(filePath);

                        if (imgPhotoQuery != null)
                        {

                            resultByte = imgConvert.ReturnByteByImage(imgPhotoQuery);
                        }
                    }
                    catch (Exception ex)
                    {
                        strResult = ex.Message;
                    }
                    #endregion

                    break;
                // For code "3", filePath must read "apihost@guid": the part before '@' is the API
                // host and the part after is the photo GUID sent to GetPhotoApi.
                case "3":
                    #region WebApi
                    if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                    {

                        try
                        {
                            string[] strWebInfo = filePath.Split('@');
                            // Zero or two or more '@' signs give the wrong number of parts and
                            // only the path format error is returned.
                            if (strWebInfo.Length != 2)
                            {
                                strResult = "图片api路径格式不正确!";
                            }
                            else
                            {
                                string strWebApiIp = strWebInfo[0].Trim();
                                string strWebGuid = strWebInfo[1].Trim();
                                CheckUpBE.PhotoResult checkUpBEPhotoResult = CheckUpBF.ImageHelper.GetPhotoApi(strWebGuid, strWebApiIp, strUserName, strUserPwd);
                                // GetPhotoApi reports failure through opt_resultP; its RetMessage
                                // becomes strResult and no bytes are returned.
                                if (!checkUpBEPhotoResult.opt_resultP.IsSucess)
                                {
                                    strResult =  checkUpBEPhotoResult.opt_resultP.RetMessage;
                                }
                                else
                                {
                                    // On success the bytes come straight from the decoded web API
                                    // reply, without re-encoding.
                                    resultByte = checkUpBEPhotoResult.fileServiceBE.FileBytes;
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            // Exceptions from the split or the API call are reported with an "A："
                            // prefix.
                            strResult = "A：" + ex.Message;
                        }

                    }
                    else
                    {
                        strResult = "图片webapi路径配置错误";
                    }
                    #endregion
                    break;
                default:
                    break;
            }
            // Runs after every branch: it removes two fixed phrases wherever they appear in the
            // message, so a null strResult on entry that no branch set would throw here.
            strResult = strResult.Replace("系统错误", "").Replace("发生", "");
            return resultByte;

        }
        /// <summary>
        /// List version of the fetch: PDFs become the list that PdfToImg.ConvertPDF2ImageMulit_Byte
        /// builds, and other sources add one entry. It adds code "5", which downloads filePath as a
        /// URL. On failure the list is empty, not null, with the reason in strResult. The FTP
        /// branch returns early on connection and download errors, so those messages skip the
        /// rewrite at the end. Only this method maps a "cannot find" message to a fixed text.
        /// </summary>
        public static List<byte[]> GetImageByTypeMulit_old(string reayType, string filePath, string fileType, string strUserName, string strUserPwd, byte[] downByte, ref string strResult)
        {
            List<byte[]> resultByteList = new List<byte[]>();
            string newFilePath = string.Format("{0}/{1}/", Application.StartupPath, "pdfTOimg");
            if (!Directory.Exists(newFilePath))
            {
                Directory.CreateDirectory(newFilePath);
            }
            string ftpFile = string.Format("{0}/{1}/", Application.StartupPath, "ftpFile");
            if (!Directory.Exists(ftpFile))
            {
                Directory.CreateDirectory(ftpFile);
            }

            byte[] resultByte = null;


            switch (reayType.Trim())
            {
                case "":

                    #region 展示图片来源：服务器端
                    switch (new Query_sys_para_lstBF().Get_ReportPicResource())
                    {
                        case "0":
                            try
                            {
                                resultByte = downByte;
                                // The passed array is added even when it is null, so the list can
                                // hold one null entry.
                                resultByteList.Add(resultByte);
                            }
                            catch (Exception ex)
                            {
                                strResult = ex.Message;
                            }

                            break;
                        case "1":
                            if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                            {
                                string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                                if (MessBuildCon != string.Empty)
                                {
                                    strResult = MessBuildCon;
                                }
                                else
                                {
                                    try
                                    {
                                        // The path goes to ReturnByteByImage and the result
                                        // becomes the single list entry.
                                        resultByte = imgConvert.ReturnByteByImage(filePath);
                                        resultByteList.Add(resultByte);
                                    }
                                    catch (Exception ex)
                                    {
                                        strResult = "加载图片："+ex.Message;
                                    }
                                }

                            }
                            else
                            {
                                strResult = "共享路径配置错误";
                            }
                            break;
                        case "2":
                            if (strUserName != string.Empty)
                            {
                                try
                                {
                                    resultByte = (new CheckUpBF.FtpBF()).getPhoto(filePath, strUserName, strUserPwd);
                                    resultByteList.Add(resultByte);
                                }
                                catch (Exception ex)
                                {
                                    strResult = "ftp:" + ex.Message;
                                }
                            }
                            else
                            {
                                strResult = "ftp配置错误";
                            }
                            break;
                        default:
                            break;
                    }

                    #endregion

                    break;
                case "1":

                    #region 本地
                    if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                    {
                        string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                        if (MessBuildCon != string.Empty)
                        {
                            strResult = MessBuildCon;
                        }
                        else
                        {
                            try
                            {

                                if (fileType.Contains("2"))//pdf
                                {
                                    // The converter's list replaces the empty one, and the
                                    // converter reports its own errors through strResult.
                                    resultByteList = PdfToImg.ConvertPDF2ImageMulit_Byte(filePath, newFilePath,"jpg", ref strResult);
                                }
                                else//jpg
                                {
                                    // Non-PDF input is read as one image and gives a one-entry
                                    // list.
                                    resultByte = imgConvert.ReturnByteByImage(filePath);
                                    resultByteList.Add(resultByte);
                                }
                            }
                            catch (Exception ex)
                            {
                                // The prefix marks the failure as happening during conversion,
                                // after the share connection succeeded.
                                strResult = "转换图片："+ex.Message;
                            }
                        }

                    }
                    else
                    {
                        strResult = "共享路径配置错误";
                    }
                    #endregion

                    break;
                case "2":

                    #region ftp

                    // Same URL parsing as the single-image methods; credentials embedded in the
                    // URL override the strUserName and strUserPwd arguments.
                    filePath = filePath.Replace("ftp:", "").Trim();
                    filePath = filePath.Replace("//", "").Trim();
                    string[] ftpInfo = filePath.Split('@');
                    if (ftpInfo.Length > 1)
                    {
                        string[] userInfo = ftpInfo[0].Split(':');
                        strUserName = userInfo[0].Trim();
                        strUserPwd = userInfo[1].Trim();
                        string userPrefix = string.Format("{0}:{1}@", strUserName, strUserPwd);
                        filePath = filePath.Replace(userPrefix, "");
                    }

                    string strHost = string.Empty;
                    string strFileName = string.Empty;
                    string strFilePath = string.Empty;
                    int indexNum = filePath.IndexOf('/');
                    if (indexNum == -1)
                    {
                        strHost = filePath;
                    }
                    else
                    {
                        strHost = filePath.Substring(0, indexNum);
                        int lastIndex = filePath.LastIndexOf('/');
                        strFileName = filePath.Substring(lastIndex + 1);

                        int firstIndex = indexNum + 1;
                        if (lastIndex > firstIndex)
                        {
                            strFilePath = filePath.Substring(firstIndex, lastIndex - firstIndex);
                        }
                    }
                    CommonAccess.FluentFtpHelper ftphelper = new CommonAccess.FluentFtpHelper(filePath, string.Empty, strUserName, strUserPwd);
                    // An empty string means connected; any other text is the error.
                    strResult = ftphelper.Connection();

                    if (strResult != string.Empty)
                    {
                        // Returning here skips the message rewrite at the end of the method, so
                        // the connection error reaches the caller unchanged.
                        return resultByteList;
                    }
                    try
                    {
                        string ftpFileName = string.Empty;
                        if (fileType.Contains("2"))
                        {
                            // DownloadFile returns empty on success; a non-empty message ends the
                            // call early with an empty list.
                            strResult = ftphelper.DownloadFile(ftpFile, string.Empty, strFileName);
                            if (strResult != string.Empty)
                            {
                                return resultByteList;
                            }

                            ftpFileName = string.Format("{0}/{1}", ftpFile, strFileName);
                            strFileName = strFileName.Replace(".pdf", "");
                            // The downloaded PDF is converted from ftpFile into images, with work
                            // files going to pdfTOimg.
                            resultByteList = PdfToImg.ConvertPDF2ImageMulit_Byte(ftpFileName, newFilePath, "jpg", ref strResult);
                            // A converter message discards any partial list; the throw lands in
                            // the catch below, which puts the same message back into strResult, so
                            // the caller gets an empty list and the converter's text.
                            if (!string.IsNullOrEmpty(strResult))
                            {
                                resultByteList = new List<byte[]>();
                                throw new Exception(strResult);
                            }
                        }
                        else
                        {
                            // Same success test as the PDF branch: any non-empty text from
                            // DownloadFile is returned as the error.
                            strResult = ftphelper.DownloadFile(ftpFile, string.Empty, strFileName);
                            if (strResult != string.Empty)
                            {
                                return resultByteList;
                            }
                            filePath = string.Format("{0}/{1}", ftpFile, strFileName); ;
                            using System.Drawing.Image imgPhotoQuery = System.Drawing.Image.FromFile(filePath);
                            if (imgPhotoQuery != null)
                            {
                                resultByte = imgConvert.ReturnByteByImage(imgPhotoQuery);
                                resultByteList.Add(resultByte);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        strResult = ex.Message;
                    }
                    #endregion

                    break;
                case "3":
                    #region WebApi
                    if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                    {

                        try
                        {
                            string[] strWebInfo = filePath.Split('@');
                            if (strWebInfo.Length != 2)
                            {
                                strResult = "图片api路径格式不正确!";
                            }
                            else
                            {
                                string strWebApiIp = strWebInfo[0].Trim();
                                string strWebGuid = strWebInfo[1].Trim();
                                // Same GUID lookup as in GetImageByType; a failed lookup leaves
                                // the list empty.
                                CheckUpBE.PhotoResult checkUpBEPhotoResult = GetPhotoApi(strWebGuid, strWebApiIp, strUserName, strUserPwd);
                                if (!checkUpBEPhotoResult.opt_resultP.IsSucess)
                                {
                                    strResult =  checkUpBEPhotoResult.opt_resultP.RetMessage;
                                }
                                else
                                {
                                    resultByte = checkUpBEPhotoResult.fileServiceBE.FileBytes;
                                    resultByteList.Add(resultByte);
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            strResult = "A：" + ex.Message;
                        }
                    }
                    else
                    {
                        strResult = "图片webapi路径配置错误";
                    }
                    #endregion
                    break;
                // Code "5" treats filePath as a URL and downloads it into pdfTOimg under a new
                // GUID name; fileType decides whether the download is saved as JPEG or PDF.
                case "5":
                    #region WebApi
                    if (filePath != string.Empty)
                    {

                        if (!fileType.Contains("2"))
                        {
                            string fileGuid = Guid.NewGuid().ToString().Trim();
                            // newFilePath already ends in "/", so joining with "{0}{1}" gives a
                            // single separator, e.g. ".../pdfTOimg/<guid>.jpg".
                            string tempImgFile = string.Format("{0}{1}.jpg", newFilePath, fileGuid);
                            // The helper's returned text is kept in strResult whether or not it
                            // reports an error, so on success the caller gets that text too.
                            strResult = CommonAccess.WebApiHelper.HttpApiImage(filePath, string.Empty, "get", tempImgFile);
                            // Success is judged only by whether the returned text contains the
                            // error word "错误"; an image is loaded from the temp file only then.
                            if (!strResult.Contains("错误"))
                            {
                                filePath = tempImgFile;
                                resultByte = imgConvert.ReturnByteByImage(filePath);
                                resultByteList.Add(resultByte);
                            }
                        }
                        else
                        {
                            string fileGuid = Guid.NewGuid().ToString().Trim();
                            string tempImgFile = string.Format("{0}{1}.pdf", newFilePath, fileGuid);
                            // The PDF is saved to a GUID-named file first so that the converter
                            // below can read it from disk.
                            strResult = CommonAccess.WebApiHelper.HttpApiPdf(filePath, string.Empty, "get", tempImgFile);
                            if (!strResult.Contains("错误"))
                            {
                                try
                                {
                                    // The converter's list replaces the empty one; any message it
                                    // sets discards the list through the throw and catch below.
                                    resultByteList = PdfToImg.ConvertPDF2ImageMulit_Byte(tempImgFile, newFilePath, "jpg", ref strResult);
                                    if (!string.IsNullOrEmpty(strResult))
                                    {
                                        resultByteList = new List<byte[]>();
                                        throw new Exception(strResult);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    strResult = ex.Message;
                                }
                            }
                        }
                    }
                    else
                    {
                        strResult = "图片webapi路径配置错误5";
                    }
                    #endregion
                    break;
                default:
                    break;
            }
            // A message containing "cannot find" is replaced as a whole by a fixed file-not-found
            // text; any other message has the same two phrases removed as in the other methods.
            if (strResult.Contains("cannot find"))
            {
                strResult = "系统找不到指定的文件";
            }
            else strResult = strResult.Replace("系统错误", "").Replace("发生", "");
            return resultByteList;

        }
        /// <summary>
        /// Same sources and list result as GetImageByTypeMulit_old, but PDF output and FTP
        /// downloads go into subfolders named by strPacsHit, so callers with different strPacsHit
        /// values don't share work files. Error texts carry no prefixes, FTP download results are
        /// not checked, and there is no "cannot find" mapping.
        /// </summary>
        public static List<byte[]> GetImageByTypeMulitWithHit(string strPacsHit,string reayType, string filePath, string fileType, string strUserName, string strUserPwd, byte[] downByte, ref string strResult)
        {
            List<byte[]> resultByteList = new List<byte[]>();
            string newFilePath = string.Format("{0}/{1}/", Application.StartupPath, "pdfTOimg");
            if (!Directory.Exists(newFilePath))
            {
                Directory.CreateDirectory(newFilePath);
            }
            // newFilePath already ends in a "/", so the result has a doubled separator, e.g.
            // ".../pdfTOimg//HIT/", which path handling accepts.
            newFilePath = $"{newFilePath}/{strPacsHit}/";
            if (!Directory.Exists(newFilePath))
            {
                Directory.CreateDirectory(newFilePath);
            }
            string ftpFile = string.Format("{0}/{1}/", Application.StartupPath, "ftpFile");
            if (!Directory.Exists(ftpFile))
            {
                Directory.CreateDirectory(ftpFile);
            }
            // The strPacsHit subfolder is added the same way to the FTP download folder.
            ftpFile = $"{ftpFile}/{strPacsHit}/";
            if (!Directory.Exists(ftpFile))
            {
                Directory.CreateDirectory(ftpFile);
            }

            byte[] resultByte = null;

            switch (reayType.Trim())
            {
                case "":

                    #region 展示图片来源：服务器端
                    switch (new Query_sys_para_lstBF().Get_ReportPicResource())
                    {
                        case "0":
                            try
                            {
                                // Returns the caller's array as the single entry, even when it is
                                // null.
                                resultByte = downByte;
                                resultByteList.Add(resultByte);
                            }
                            catch (Exception ex)
                            {
                                strResult = ex.Message;
                            }

                            break;
                        case "1":
                            if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                            {
                                string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                                if (MessBuildCon != string.Empty)
                                {
                                    strResult = MessBuildCon;
                                }
                                else
                                {
                                    try
                                    {
                                        resultByte = imgConvert.ReturnByteByImage(filePath);
                                        resultByteList.Add(resultByte);
                                    }
                                    catch (Exception ex)
                                    {
                                        strResult = ex.Message;
                                    }
                                }

                            }
                            else
                            {
                                strResult = "共享路径配置错误";
                            }
                            break;
                        case "2":
                            if (strUserName != string.Empty)
                            {
                                try
                                {
                                    resultByte = (new CheckUpBF.FtpBF()).getPhoto(filePath, strUserName, strUserPwd);
                                    resultByteList.Add(resultByte);
                                }
                                catch (Exception ex)
                                {
                                    strResult = "ftp:" + ex.Message;
                                }
                            }
                            else
                            {
                                strResult = "ftp配置错误";
                            }
                            break;
                        default:
                            break;
                    }

                    #endregion

                    break;
                case "1":

                    #region 本地
                    if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                    {
                        string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                        if (MessBuildCon != string.Empty)
                        {
                            strResult = MessBuildCon;
                        }
                        else
                        {
                            try
                            {

                                if (fileType.Contains("2"))//pdf
                                {
                                    // PDF pages are written into the strPacsHit subfolder of
                                    // pdfTOimg.
                                    resultByteList = PdfToImg.ConvertPDF2ImageMulit_Byte(filePath, newFilePath, "jpg", ref strResult);

                                }
                                else//jpg
                                {
                                    resultByte = imgConvert.ReturnByteByImage(filePath);
                                    resultByteList.Add(resultByte);
                                }
                            }
                            catch (Exception ex)
                            {
                                strResult = ex.Message;
                            }
                        }

                    }
                    else
                    {
                        strResult = "共享路径配置错误";
                    }
                    #endregion

                    break;
                case "2":

                    #region ftp

                    filePath = filePath.Replace("ftp:", "").Trim();
                    filePath = filePath.Replace("//", "").Trim();
                    string[] ftpInfo = filePath.Split('@');
                    if (ftpInfo.Length > 1)
                    {
                        string[] userInfo = ftpInfo[0].Split(':');
                        strUserName = userInfo[0].Trim();
                        strUserPwd = userInfo[1].Trim();
                        string userPrefix = string.Format("{0}:{1}@", strUserName, strUserPwd);
                        filePath = filePath.Replace(userPrefix, "");
                    }

                    string strHost = string.Empty;
                    string strFileName = string.Empty;
                    string strFilePath = string.Empty;
                    int indexNum = filePath.IndexOf('/');
                    if (indexNum == -1)
                    {
                        strHost = filePath;
                    }
                    else
                    {
                        strHost = filePath.Substring(0, indexNum);
                        int lastIndex = filePath.LastIndexOf('/');
                        strFileName = filePath.Substring(lastIndex + 1);

                        int firstIndex = indexNum + 1;
                        if (lastIndex > firstIndex)
                        {
                            strFilePath = filePath.Substring(firstIndex, lastIndex - firstIndex);
                        }
                    }
                    CommonAccess.FluentFtpHelper ftphelper = new CommonAccess.FluentFtpHelper(filePath, string.Empty, strUserName, strUserPwd);
                    // An empty string means connected; any other text is returned at once with an
                    // empty list and without the cleanup at the end of the method.
                    strResult = ftphelper.Connection();

                    if (strResult != string.Empty)
                    {
                        return resultByteList;
                    }
                    try
                    {
                        string ftpFileName = string.Empty;
                        if (fileType.Contains("2"))
                        {
                            // The download's returned text is not stored, so a failed download
                            // shows up only if the converter or FromFile fails on the missing
                            // file.
                            ftphelper.DownloadFile(ftpFile, string.Empty, strFileName);
                            ftpFileName = string.Format("{0}/{1}", ftpFile, strFileName);
                            strFileName = strFileName.Replace(".pdf", "");
                            resultByteList = PdfToImg.ConvertPDF2ImageMulit_Byte(ftpFileName, newFilePath, "jpg", ref strResult);
                            // A converter message discards any partial list; the throw is caught
                            // below, which leaves strResult holding the converter's text.
                            if (!string.IsNullOrEmpty(strResult))
                            {
                                resultByteList = new List<byte[]>();
                                throw new Exception(strResult);
                            }
                        }
                        else
                        {
                            ftphelper.DownloadFile(ftpFile, string.Empty, strFileName);
                            filePath = string.Format("{0}/{1}", ftpFile, strFileName); ;
                            using System.Drawing.Image imgPhotoQuery = System.Drawing.Image.FromFile(filePath);
                            if (imgPhotoQuery != null)
                            {
                                resultByte = imgConvert.ReturnByteByImage(imgPhotoQuery);
                                resultByteList.Add(resultByte);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        strResult = ex.Message;
                    }
                    #endregion

                    break;
                case "3":
                    #region WebApi
                    if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                    {

                        try
                        {
                            string[] strWebInfo = filePath.Split('@');
                            if (strWebInfo.Length != 2)
                            {
                                strResult = "图片api路径格式不正确!";
                            }
                            else
                            {
                                string strWebApiIp = strWebInfo[0].Trim();
                                string strWebGuid = strWebInfo[1].Trim();
                                // Same "apihost@guid" lookup as GetImageByTypeMulit_old; a failed
                                // lookup leaves the list empty.
                                CheckUpBE.PhotoResult checkUpBEPhotoResult = GetPhotoApi(strWebGuid, strWebApiIp, strUserName, strUserPwd);
                                if (!checkUpBEPhotoResult.opt_resultP.IsSucess)
                                {
                                    strResult = checkUpBEPhotoResult.opt_resultP.RetMessage;
                                }
                                else
                                {
                                    resultByte = checkUpBEPhotoResult.fileServiceBE.FileBytes;
                                    resultByteList.Add(resultByte);
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            strResult = "A：" + ex.Message;
                        }

                    }
                    else
                    {
                        strResult = "图片webapi路径配置错误";
                    }
                    #endregion
                    break;
                case "5":
                    #region WebApi
                    if (filePath != string.Empty)
                    {

                        if (!fileType.Contains("2"))
                        {
                            string fileGuid = Guid.NewGuid().ToString().Trim();
                            // The JPEG is saved into the strPacsHit subfolder under a GUID name;
                            // newFilePath ends in "/", so "{0}{1}" adds no separator.
                            string tempImgFile = string.Format("{0}{1}.jpg", newFilePath, fileGuid);
                            strResult = CommonAccess.WebApiHelper.HttpApiImage(filePath, string.Empty, "get", tempImgFile);
                            if (!strResult.Contains("错误"))
                            {
                                filePath = tempImgFile;
                                resultByte = imgConvert.ReturnByteByImage(filePath);
                                resultByteList.Add(resultByte);
                            }
                        }
                        else
                        {
                            string fileGuid = Guid.NewGuid().ToString().Trim();
                            string tempImgFile = string.Format("{0}{1}.pdf", newFilePath, fileGuid);
                            strResult = CommonAccess.WebApiHelper.HttpApiPdf(filePath, string.Empty, "get", tempImgFile);
                            if (!strResult.Contains("错误"))
                            {
                                try
                                {
                                    // The PDF saved from the URL is converted from the strPacsHit
                                    // subfolder.
                                    resultByteList = PdfToImg.ConvertPDF2ImageMulit_Byte(tempImgFile, newFilePath, "jpg", ref strResult);
                                    if (!string.IsNullOrEmpty(strResult))
                                    {
                                        resultByteList = new List<byte[]>();
                                        throw new Exception(strResult);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    strResult = ex.Message;
                                }

                            }
                        }
                    }
                    else
                    {
                        strResult = "图片webapi路径配置错误5";
                    }
                    #endregion
                    break;
                default:
                    break;
            }
            
            
            // Both phrases are removed wherever they appear; strResult must be non-null on entry
            // for this to run.
            strResult = strResult.Replace("系统错误", "").Replace("发生","");
            return resultByteList;

        }
        /// <summary>
        /// Single-image fetch with the same codes "", "1", "2" and "3" and the same error prefixes
        /// as the seven-argument GetImageByType. The local PDF case here runs two converter calls,
        /// and the web API error prefix differs. strPacsHit is part of the signature, but the body
        /// shown does not use it.
        /// </summary>
        public static byte[] GetImageByType(string reayType, string filePath, string fileType, string strUserName, string strUserPwd, byte[] downByte, ref string strResult,string strPacsHit)
        {

            string newFilePath = string.Format("{0}/{1}/", Application.StartupPath, "pdfTOimg");
            if (!Directory.Exists(newFilePath))
            {
                Directory.CreateDirectory(newFilePath);
            }
            string ftpFile = string.Format("{0}/{1}/", Application.StartupPath, "ftpFile");
            if (!Directory.Exists(ftpFile))
            {
                Directory.CreateDirectory(ftpFile);
            }

            byte[] resultByte = null;


            switch (reayType.Trim())
            {
                case "":

                    #region 展示图片来源：服务器端
                    switch (new Query_sys_para_lstBF().Get_ReportPicResource())
                    {
                        case "0":
                            try
                            {
                                // Returns the caller's own array; no copy is made.
                                resultByte = downByte;
                            }
                            catch (Exception ex)
                            {
                                strResult = ex.Message;
                            }

                            break;
                        case "1":
                            if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                            {
                                string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                                if (MessBuildCon != string.Empty)
                                {
                                    strResult = MessBuildCon;
                                }
                                else
                                {
                                    try
                                    {
                                        // The shared file is read through ReturnByteByImage with
                                        // the path, as in the seven-argument overload.
                                        resultByte = imgConvert.ReturnByteByImage(filePath);
                                    }
                                    catch (Exception ex)
                                    {
                                        strResult = "加载图片：" + ex.Message;
                                    }
                                }

                            }
                            else
                            {
                                strResult = "共享路径配置错误";
                            }
                            break;
                        case "2":
                            if (strUserName != string.Empty)
                            {
                                try
                                {
                                    resultByte = (new CheckUpBF.FtpBF()).getPhoto(filePath, strUserName, strUserPwd);
                                }
                                catch (Exception ex)
                                {
                                    strResult = "ftp:" + ex.Message;
                                }
                            }
                            else
                            {
                                strResult = "ftp配置错误";
                            }
                            break;
                        default:
                            break;
                    }

                    #endregion

                    break;
                case "1":

                    #region 本地
                    if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                    {
                        string MessBuildCon = DirFile.connectState(filePath, strUserName, strUserPwd).Trim();
                        if (MessBuildCon != string.Empty)
                        {
                            strResult = MessBuildCon;
                        }
                        else
                        {
                            try
                            {

                                if (fileType.Contains("2"))
                                {
                                    Guid newGuid = Guid.NewGuid();
                                    string newGuidFileName = newGuid.ToString().Trim();
                                    // The first call converts the PDF into a GUID-named JPEG in
                                    // pdfTOimg, using the same settings as the other local
                                    // branches.
                                    PdfConvertImg.ConvertPDF2Image(filePath, newFilePath, newGuidFileName, 1, 1, System.Drawing.Imaging.ImageFormat.Jpeg, PdfConvertImg.Definition.FOUR);
                                    string jpgFile = string.Format("{0}/{1}.jpg", newFilePath, newGuidFileName);
                                    // The two-argument overload is then given the full target path
                                    // of that same JPEG, which filePath is set to next.
                                    PdfConvertImg.ConvertPDF2Image(filePath, jpgFile);
                                    filePath = string.Format("{0}/{1}.jpg", newFilePath, newGuidFileName); ;
                                }

                                resultByte = imgConvert.ReturnByteByImage(filePath);
                            }
                            catch (Exception ex)
                            {
                                strResult = "转换图片：" + ex.Message;
                            }
                        }

                    }
                    else
                    {
                        strResult = "共享路径配置错误";
                    }
                    #endregion

                    break;
                case "2":

                    #region ftp

                    filePath = filePath.Replace("ftp:", "").Trim();
                    filePath = filePath.Replace("//", "").Trim();
                    string[] ftpInfo = filePath.Split('@');
                    if (ftpInfo.Length > 1)
                    {
                        string[] userInfo = ftpInfo[0].Split(':');
                        strUserName = userInfo[0].Trim();
                        strUserPwd = userInfo[1].Trim();
                        string userPrefix = string.Format("{0}:{1}@", strUserName, strUserPwd);
                        filePath = filePath.Replace(userPrefix, "");
                    }

                    string strHost = string.Empty;
                    string strFileName = string.Empty;
                    string strFilePath = string.Empty;
                    int indexNum = filePath.IndexOf('/');
                    if (indexNum == -1)
                    {
                        strHost = filePath;
                    }
                    else
                    {
                        strHost = filePath.Substring(0, indexNum);
                        int lastIndex = filePath.LastIndexOf('/');
                        strFileName = filePath.Substring(lastIndex + 1);

                        int firstIndex = indexNum + 1;
                        if (lastIndex > firstIndex)
                        {
                            strFilePath = filePath.Substring(firstIndex, lastIndex - firstIndex);
                        }
                    }
                    CommonAccess.FluentFtpHelper ftphelper = new CommonAccess.FluentFtpHelper(filePath, string.Empty, strUserName, strUserPwd);
                    // An empty string means connected; on any other text the break skips the
                    // download but still runs the cleanup at the end.
                    strResult = ftphelper.Connection();
                    if (strResult != string.Empty)
                    {
                        break;
                    }
                    try
                    {
                        string ftpFileName = string.Empty;
                        if (fileType.Contains("2"))
                        {
                            // The download's returned text is not stored; a missing file surfaces
                            // when the converter or FromFile fails, and the catch reports it.
                            ftphelper.DownloadFile(ftpFile, string.Empty, strFileName);
                            ftpFileName = string.Format("{0}/{1}", ftpFile, strFileName);
                            strFileName = strFileName.Replace(".pdf", "");
                            // FTP PDFs are converted with Definition.EIGHT, while the local branch
                            // above uses FOUR.
                            PdfConvertImg.ConvertPDF2Image(ftpFileName, newFilePath, strFileName, 1, 1, System.Drawing.Imaging.ImageFormat.Jpeg, PdfConvertImg.Definition.EIGHT);

                            filePath = string.Format("{0}/{1}.jpg", newFilePath, strFileName); ;
                        }
                        else
                        {
                            ftphelper.DownloadFile(ftpFile, string.Empty, strFileName);
                            filePath = string.Format("{0}/{1}", ftpFile, strFileName); ;

                        }
                        using System.Drawing.Image imgPhotoQuery = System.Drawing.Image.FromFile(filePath);

                        if (imgPhotoQuery != null)
                        {

                            resultByte = imgConvert.ReturnByteByImage(imgPhotoQuery);
                        }
                    }
                    catch (Exception ex)
                    {
                        strResult = ex.Message;
                    }
                    #endregion

                    break;
                case "3":
                    #region WebApi
                    if (filePath != string.Empty && strUserName != string.Empty && strUserPwd != string.Empty)
                    {

                        try
                        {
                            string[] strWebInfo = filePath.Split('@');
                            if (strWebInfo.Length != 2)
                            {
                                strResult = "图片api路径格式不正确!";
                            }
                            else
                            {
                                string strWebApiIp = strWebInfo[0].Trim();
                                string strWebGuid = strWebInfo[1].Trim();
                                CheckUpBE.PhotoResult checkUpBEPhotoResult = CheckUpBF.ImageHelper.GetPhotoApi(strWebGuid, strWebApiIp, strUserName, strUserPwd);
                                if (!checkUpBEPhotoResult.opt_resultP.IsSucess)
                                {
                                    strResult =  checkUpBEPhotoResult.opt_resultP.RetMessage;
                                }
                                else
                                {
                                    resultByte = checkUpBEPhotoResult.fileServiceBE.FileBytes;
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            // Web API failures in this overload carry their own prefix, unlike the
                            // "A：" used by the other methods.
                            strResult = "图片Api：" + ex.Message;
                        }

                    }
                    else
                    {
                        strResult = "图片webapi路径配置错误";
                    }
                    #endregion
                    break;
                default:
                    break;
            }
            // Both phrases are removed wherever they appear; strResult must be non-null on entry
            // for this to run.
            strResult = strResult.Replace("系统错误", "").Replace("发生", "");
            return resultByte;

        }
        /// <summary>
        /// Decodes the file and encodes it again as JPEG, so the result is JPEG whatever the source
        /// format, and even JPEG input is re-encoded. The file stream stays open until the save is
        /// done, because an image read from a stream needs that stream while it is in use.
        /// </summary>
        public static byte[] GetByteFromImgPath(string strImgPath)
        {
            //定义内存流
            MemoryStream stream = new MemoryStream();
            //定义文件流
            FileStream stream2 = new FileStream(strImgPath,
                FileMode.Open, FileAccess.Read);
            //将文件流复制到内存流
            System.Drawing.Image img = System.Drawing.Image.FromStream(stream2);
            // Encoding to the memory stream has to finish before the file stream is closed below.
            img.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
            //关闭文件流，释放资源
            stream2.Close();
            // After this the memory stream holds the full JPEG; its length sizes the array, and
            // Convert.ToInt32 keeps the read within int range.
            stream2.Dispose();
            //定义byte数组
            byte[] bytes = new byte[stream.Length];
            //流指针定位到开始
            stream.Position = 0;
            //内存流读数据存成字节到bytes
            stream.Read(bytes, 0, Convert.ToInt32(stream.Length));
            //关闭内存流
            stream.Close();
            // The bytes were copied out of the memory stream, so closing it does not affect the
            // returned array.
            return bytes;
        }
        /// <summary>
        /// Copies the image into a new Bitmap and saves that as JPEG, so the source image's own
        /// format and backing stream don't matter. The caller's image is neither changed nor
        /// disposed; only the copy is released.
        /// </summary>
        public static byte[] GetByteFromImage(System.Drawing.Image image)
        {
            //定义内存流
            MemoryStream stream = new MemoryStream();
            //将图片保存到内存流
            System.Drawing.Bitmap btp = new System.Drawing.Bitmap(image);
            // The copy is saved as JPEG and disposed right away; only the encoded bytes in the
            // memory stream are kept.
            btp.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
            btp.Dispose();
            //定义byte数组
            byte[] bytes = new byte[stream.Length];
            //流指针定位到开始
            stream.Position = 0;
            //内存流读数据存成字节到bytes
            stream.Read(bytes, 0, Convert.ToInt32(stream.Length));
            //关闭内存流
            stream.Close();
            // The returned array holds the whole encoded JPEG, copied out of the memory stream
            // before it was closed.
            return bytes;
        }
        /// <summary>
        /// Copies the whole file into memory before decoding, so the file handle is closed before
        /// returning and the file on disk can be moved or deleted while the image is still in use.
        /// </summary>
        public static System.Drawing.Image GetImageFromImgPath(string strImgPath)
        {
            //定义内存流
            MemoryStream stream = new MemoryStream();
            //定义文件流
            FileStream stream2 = new FileStream(strImgPath,
                FileMode.Open, FileAccess.Read);
            //从文件流读取图片
            stream2.CopyTo(stream);
            // The image decodes from the memory stream, not the file stream, which is why the file
            // stream can be closed on the next lines.
            System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
            //关闭文件流，释放资源
            stream2.Close();
            stream2.Dispose();            
            // The image is read from a memory copy of the file, which stays open for the image's
            // lifetime as GDI+ needs, so the returned image can be saved and drawn.
            return img;
        }
        /// <summary>
        /// Writes the bytes into a new memory stream and builds a Bitmap from it. The stream is not
        /// disposed here and stays with the bitmap; the caller owns the returned bitmap and
        /// disposes it.
        /// </summary>
        public static System.Drawing.Image GetImageFromByte(byte[] byteList)
        {
            //定义内存流            
            MemoryStream stream = new MemoryStream();
            //将字节写入内存流
            stream.Write(byteList, 0, byteList.Length);            
          
            // The bitmap reads from the memory stream filled above, which must hold a complete
            // encoded image.
            System.Drawing.Bitmap tempBitmap = new System.Drawing.Bitmap(stream); 
            return tempBitmap;

        }
        /// <summary>
        /// Returns the image as JPEG bytes, shrunk through temp files when IsZip is true. The image
        /// is written to old.jpg, GetPicThumbnail writes new.jpg at half the height and width with
        /// a last argument of 50, and new.jpg is read back. Example: a 2000×1000 image gives 1000
        /// and 500 as the new width and height; integer division turns an odd 1001 into 500.
        /// </summary>
        public static byte[] GetByteWithZip(System.Drawing.Image image,bool IsZip,string strZipDirectoryPath)
        { 
            byte[] tempByteList = ImageHelper.GetByteFromImage(image);
            // Without compression the plain JPEG bytes from GetByteFromImage are returned and no
            // files are touched.
            if (!IsZip) return tempByteList;

            // Every call writes into the same compressionImage folder under strZipDirectoryPath,
            // so two calls sharing that folder at once would write over each other's files.
            string zipImagePath = string.Format("{0}/compressionImage", strZipDirectoryPath);
            if (!Directory.Exists(zipImagePath))
            {
                Directory.CreateDirectory(zipImagePath);
            }
            string oldPath = string.Format("{0}/old.jpg", zipImagePath);
            string newPath = string.Format("{0}/new.jpg", zipImagePath);
            // Old files are deleted first so that, if no new.jpg is written this time, FromFile
            // throws instead of returning a stale result.
            if (File.Exists(oldPath))
            {
                File.Delete(oldPath);
            }
            if (File.Exists(newPath))
            {
                File.Delete(newPath);
            }
            // The image rebuilt from the JPEG bytes is the one saved and measured, so its size
            // gives the halved dimensions.
            System.Drawing.Image tempImage = imgConvert.ReturnGetImageByByte(tempByteList);            

            tempImage.Save(oldPath);
            // Arguments go height first, then width, each halved with integer division.
            imgConvert.GetPicThumbnail(oldPath, newPath,tempImage.Height/2, tempImage.Width / 2, 50);
            // new.jpg is opened with FromFile, which keeps the file open for as long as the
            // image lives, so the image is disposed once its bytes are taken.
            using (System.Drawing.Image newTempPic = System.Drawing.Image.FromFile(newPath))
            {
                return imgConvert.ConvertImageToByte(newTempPic);
            }
        }        
        /// <summary>
        /// Same as the image overload, but it starts from a file path: the file is re-encoded to
        /// JPEG by GetByteFromImgPath, then halved through old.jpg and new.jpg when IsZip is true.
        /// </summary>
        public static byte[] GetByteWithZip(string strFilePath, bool IsZip, string strZipDirectoryPath)
        {
            byte[] tempByteList = ImageHelper.GetByteFromImgPath(strFilePath);
            // Without compression the re-encoded JPEG bytes of the file are returned as they are.
            if (!IsZip) return tempByteList;

            string zipImagePath = string.Format("{0}/compressionImage", strZipDirectoryPath);
            if (!Directory.Exists(zipImagePath))
            {
                Directory.CreateDirectory(zipImagePath);
            }
            string oldPath = string.Format("{0}/old.jpg", zipImagePath);
            string newPath = string.Format("{0}/new.jpg", zipImagePath);
            // Removing both temp files first makes a failed thumbnail step show up as a missing
            // new.jpg rather than an old result.
            if (File.Exists(oldPath))
            {
                File.Delete(oldPath);
            }
            if (File.Exists(newPath))
            {
                File.Delete(newPath);
            }
            System.Drawing.Image tempImage = imgConvert.ReturnGetImageByByte(tempByteList);

            tempImage.Save(oldPath);
            // Height and width are halved with integer division before the thumbnail is written to
            // new.jpg.
            imgConvert.GetPicThumbnail(oldPath, newPath, tempImage.Height / 2, tempImage.Width / 2, 50);
            // The using block disposes the image opened from new.jpg once its bytes are returned,
            // releasing that file.
            using (System.Drawing.Image newTempPic = System.Drawing.Image.FromFile(newPath))
            {
                return imgConvert.ConvertImageToByte(newTempPic);
            }
        }
        /// <summary>
        /// Compresses only when the JPEG bytes exceed xM megabytes. Example: xM = 2 gives a limit
        /// of 2,097,152 bytes, so a 3 MB encoding is halved once; 0 compresses any non-empty image.
        /// The limit is computed in int, so an xM of 2048 or more overflows to a negative or zero
        /// limit and every image is compressed. A single halving pass is made, so the result can
        /// still exceed the limit.
        /// </summary>
        public static byte[] GetByteWithAutoZip(System.Drawing.Image image, string strZipDirectoryPath,int xM)
        {
            byte[] tempByteList = ImageHelper.GetByteFromImage(image);
            // At or below the limit the plain JPEG bytes from GetByteFromImage are returned and no
            // files are touched.
            if (tempByteList.Length<=(1024 * 1024 * xM)) return tempByteList;

            // The same shared compressionImage folder and fixed file names as GetByteWithZip are
            // used, so these helpers must not run at once on one folder.
            string zipImagePath = string.Format("{0}/compressionImage", strZipDirectoryPath);
            if (!Directory.Exists(zipImagePath))
            {
                Directory.CreateDirectory(zipImagePath);
            }
            string oldPath = string.Format("{0}/old.jpg", zipImagePath);
            string newPath = string.Format("{0}/new.jpg", zipImagePath);
            if (File.Exists(oldPath))
            {
                File.Delete(oldPath);
            }
            if (File.Exists(newPath))
            {
                File.Delete(newPath);
            }
            System.Drawing.Image tempImage = imgConvert.ReturnGetImageByByte(tempByteList);

            tempImage.Save(oldPath);
            // Height and width are halved once with integer division.
            imgConvert.GetPicThumbnail(oldPath, newPath, tempImage.Height / 2, tempImage.Width / 2, 50);
            using (System.Drawing.Image newTempPic = System.Drawing.Image.FromFile(newPath))
            {
                return imgConvert.ConvertImageToByte(newTempPic);
            }
        }
        /// <summary>
        /// Path version of GetByteWithAutoZip: the file is re-encoded to JPEG first, and the size
        /// limit of 1024 × 1024 × xM bytes is checked against those bytes, not against the file's
        /// size on disk.
        /// </summary>
        public static byte[] GetByteWithAutoZip(string strFilePath, string strZipDirectoryPath, int xM)
        {
            byte[] tempByteList = ImageHelper.GetByteFromImgPath(strFilePath);
            // Same int limit as the image overload; at or below it, the re-encoded bytes are
            // returned without touching the temp files.
            if (tempByteList.Length <= (1024 * 1024 * xM)) return tempByteList;

            string zipImagePath = string.Format("{0}/compressionImage", strZipDirectoryPath);
            if (!Directory.Exists(zipImagePath))
            {
                Directory.CreateDirectory(zipImagePath);
            }
            string oldPath = string.Format("{0}/old.jpg", zipImagePath);
            string newPath = string.Format("{0}/new.jpg", zipImagePath);
            if (File.Exists(oldPath))
            {
                File.Delete(oldPath);
            }
            if (File.Exists(newPath))
            {
                File.Delete(newPath);
            }
            System.Drawing.Image tempImage = imgConvert.ReturnGetImageByByte(tempByteList);

            tempImage.Save(oldPath);
            // Height and width are halved once; the result can still exceed the limit.
            imgConvert.GetPicThumbnail(oldPath, newPath, tempImage.Height / 2, tempImage.Width / 2, 50);
            using (System.Drawing.Image newTempPic = System.Drawing.Image.FromFile(newPath))
            {
                return imgConvert.ConvertImageToByte(newTempPic);
            }
        }
        

        #region 远程api图片使用

        /// <summary>
        /// Posts a file object as JSON to the SavePhoto endpoint and returns the outcome. A null
        /// file gives code "-2" with no request sent; a reply containing the error word gives
        /// "-200" with the raw reply as the message. Otherwise the reply is parsed as Opt_resultP
        /// and replaces the local object, so IsSucess and the codes come from the server.
        /// </summary>
        public static CheckUpBE.Opt_resultP SavePhotoByApi(CheckUpBE.FileServiceBE fileServiceBE, string strWebApiIp, string strName, string strPwd)
        {
            string result = string.Empty;
            CheckUpBE.Opt_resultP opt_resultP = new CheckUpBE.Opt_resultP();
            opt_resultP.IsSucess = false;
            if (fileServiceBE == null)
            {
                opt_resultP.RetCode = "-2";
                opt_resultP.RetMessage = "文件对象不能为空！";
                return opt_resultP;
            }
            // Plain http is used; strWebApiIp may include a port, as in "host:8080".
            string strUrl = string.Format("http://{0}/api/Photo/SavePhoto", strWebApiIp);
            string strJson = new CommonAccess.JsonDataConvert().ClassToJson(fileServiceBE);
            
                result = CommonAccess.WebApiHelper.HttpApiAuth(strUrl, strJson, "post", strName, strPwd);
                // Any reply text containing "错误" counts as a failed call, whether it comes from
                // the helper or from the server.
                if (result.Contains("错误"))
                {
                    opt_resultP.RetCode = "-200";
                    opt_resultP.RetMessage = result;
                }
                else
                {
                    // The parsed reply replaces the object built above, including the IsSucess =
                    // false set earlier.
                    opt_resultP = (CheckUpBE.Opt_resultP)new CommonAccess.JsonDataConvert().JsonToClass(result, typeof(CheckUpBE.Opt_resultP));
                }


            return opt_resultP;
        }
        /// <summary>
        /// Posts the GUID to the GetPhoto endpoint and returns the parsed PhotoResult; the type-3
        /// branches read opt_resultP.IsSucess and fileServiceBE.FileBytes from it. When the reply
        /// contains the error word, the default result is marked failed with code "-200" and the
        /// raw reply as its message.
        /// </summary>
        public static CheckUpBE.PhotoResult GetPhotoApi(string strGuid, string strWebApiIp, string strName, string strPwd)
        {
            string result = string.Empty;
            CheckUpBE.PhotoResult photoResult = new CheckUpBE.PhotoResult();

            string strUrl = string.Format("http://{0}/api/Photo/GetPhoto", strWebApiIp);
            // Only FileGuid is set on the request object before it is serialized as the request
            // body.
            CheckUpBE.FileServiceReturnBE returnFile = new CheckUpBE.FileServiceReturnBE { FileGuid = strGuid };
            string strJson = new CommonAccess.JsonDataConvert().ClassToJson(returnFile);          

            result = CommonAccess.WebApiHelper.HttpApiAuth(strUrl, strJson, "post", strName, strPwd);
            // The same error-word test as SavePhotoByApi decides between a local failure result
            // and parsing the server's reply.
            if (result.Contains("错误"))
            {
                photoResult.opt_resultP.IsSucess = false;
                photoResult.opt_resultP.RetCode = "-200";
                photoResult.opt_resultP.RetMessage = result;
            }
            else
            {
                // On success the reply is parsed as PhotoResult and replaces the default object
                // built above.
                photoResult = (CheckUpBE.PhotoResult)new CommonAccess.JsonDataConvert().JsonToClass(result, typeof(CheckUpBE.PhotoResult));
            }

            return photoResult;
        }
        #endregion
    }
}
