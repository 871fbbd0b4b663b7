using System.IO;
using System.Net;

namespace CommonAccess
{
    /// <summary>
    /// FTP downloads over FtpWebRequest from ftp://host/remotePath.
    /// </summary>
    public class FTPHelper
    {
        private readonly string ftpServerIP, ftpRemotePath, ftpUserID, ftpPassword;

        public FTPHelper(string ftpServerIP, string ftpRemotePath, string ftpUserID, string ftpPassword)
        {
            this.ftpServerIP = ftpServerIP;
            this.ftpRemotePath = ftpRemotePath;
            this.ftpUserID = ftpUserID;
            this.ftpPassword = ftpPassword;
        }

        /// <summary>Downloads fileName from the remote folder into filePath (a folder).</summary>
        public void Download(string filePath, string fileName)
        {
            // An empty remote path puts fileName directly under the server root. Otherwise a
            // single slash joins the path and the name.
            string uri = "ftp://" + ftpServerIP + "/" + (ftpRemotePath == "" ? "" : ftpRemotePath + "/") + fileName;
            var request = (FtpWebRequest)WebRequest.Create(uri);
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            // Binary mode copies the bytes unchanged.
            request.UseBinary = true;
            request.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            using (var response = (FtpWebResponse)request.GetResponse())
            using (Stream body = response.GetResponseStream())
            using (var file = new FileStream(Path.Combine(filePath, fileName), FileMode.Create))
            {
                body.CopyTo(file);
            }
        }
    }
}
