using System;
using System.IO;
using FluentFTP;

namespace CommonAccess
{
    /// <summary>
    /// FTP access through FluentFTP. The server is "host[:port][/folder…]"; the part after the host
    /// is the remote folder (a trailing file name in it, as callers pass "host/dir/file", is the
    /// file itself).
    /// </summary>
    public class FluentFtpHelper
    {
        private readonly string host, basePath, user, pwd;
        private FtpClient client;

        public FluentFtpHelper(string ftpServer, string ftpRemotePath, string ftpUserID, string ftpPassword)
        {
            int slash = ftpServer.IndexOf('/');
            host = slash < 0 ? ftpServer : ftpServer.Substring(0, slash);
            basePath = (slash < 0 ? "" : ftpServer.Substring(slash + 1)).Trim('/');
            if (!string.IsNullOrEmpty(ftpRemotePath)) basePath = (basePath + "/" + ftpRemotePath.Trim('/')).Trim('/');
            user = string.IsNullOrEmpty(ftpUserID) ? "anonymous" : ftpUserID;
            pwd = ftpPassword ?? string.Empty;
        }

        /// <summary>Connects; empty on success, else the reason.</summary>
        public string Connection()
        {
            try
            {
                string h = host; int port = 21;
                int colon = host.LastIndexOf(':');
                if (colon > 0) { h = host.Substring(0, colon); port = int.Parse(host.Substring(colon + 1)); }
                client = new FtpClient(h, user, pwd, port);
                client.Connect();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return "ftp连接失败：" + ex.Message;
            }
        }

        /// <summary>Downloads remoteFolder/fileName (under the server's folder) into localFolder; empty on success, else the reason.</summary>
        public string DownloadFile(string localFolder, string remoteFolder, string fileName)
        {
            string dir = basePath;
            if (dir == fileName || dir.EndsWith("/" + fileName)) dir = dir.Substring(0, dir.Length - fileName.Length).Trim('/');
            if (!string.IsNullOrEmpty(remoteFolder)) dir = (dir + "/" + remoteFolder.Trim('/')).Trim('/');
            string remote = "/" + (dir == "" ? "" : dir + "/") + fileName;
            try
            {
                return client.DownloadFile(Path.Combine(localFolder, fileName), remote) == FtpStatus.Success ? string.Empty : "ftp下载失败：" + remote;
            }
            catch (Exception ex)
            {
                return "ftp下载失败：" + ex.Message;
            }
        }
    }
}
