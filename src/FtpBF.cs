/*
 * Fetches files from an FTP server whose address, and for Download also the login, are read from
 * the Config/ftp nodes through xmlBF. Download requests one fixed path and hands back the live
 * response stream, which the caller must read and close. getPhoto takes the path and account from
 * the caller, copies the whole file into memory and returns it as a byte array, retrying failed
 * attempts. It returns null both for an empty file and when every attempt fails. Both methods use
 * binary transfer, so bytes arrive unchanged.
 */
using System;
using System.IO;
using System.Net;

namespace CheckUpBF
{
    /// <summary>
    /// Ftp的功能函数
    /// 关键要区分什么是本地文件什么是远程文件
    /// 以及相对路径和绝对路径约定
    /// 对初学者最好用/来打头
    /// 远程文件名如果只有一个/说明该文件在远程服务器上的根路径上.如:
    /// /index.html 说明该文件在根路径下;
    /// Index.html或index/index.html 则说明文件在相对路径下
    /// 推荐：如果你不知道自已的远程文件的根路径，可以把自已的文件都放置在二级目录下
    /// 每级目录尽量用26个英文字母的小写来表示
    /// </summary>
    public class FtpBF
    {
        /// <summary>
        /// 从ftp站点下载一个文件，
        /// </summary>
        public Stream Download()
        {

            FtpWebRequest request;
            //创建ftp站点的Url
            xmlBF xmlbf = new xmlBF();
            string ftpServerIP = xmlbf.GetNodeValue("Config/ftp/ftpServerIP");
            string ftpUserID = xmlbf.GetNodeValue("Config/ftp/ftpUserID");
            string ftpPassword = xmlbf.GetNodeValue("Config/ftp/ftpPassword");
            string strFtpPath = "/编码.jpg";
            Uri u = new Uri("ftp://" + ftpServerIP + "/" + strFtpPath);
            //初始化request对象
            request = WebRequest.Create(u) as FtpWebRequest;
            request.Method = WebRequestMethods.Ftp.DownloadFile;
            //二进制下载
            request.UseBinary = true;

            //指定服务器连接授权信息，该项必填
            request.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            //从远程服务器获得响应
            FtpWebResponse ftpResponse = request.GetResponse() as FtpWebResponse;
            //获得二进制数据流
            Stream ftpResponseStream = ftpResponse.GetResponseStream();
            // The response is not closed here, because the returned stream reads from it; the
            // caller must close the stream when done.
            return ftpResponseStream;
        }




        /// <summary>  
        /// 从文件服务器获得文件  
        /// </summary>  
        /// <param name="fileName">路径</param>  
        /// <param name="ftpUserID">用户</param>  
        /// <param name="ftpPassword">密码</param>  
        /// <returns>字节数组</returns>  
        public byte[] getPhoto(string fileName, string ftpUserID, string ftpPassword)
        {
            //创建一个uri对象  
            FtpWebRequest ftpWebRequest;
            xmlBF xmlbf = new xmlBF();
            FtpWebResponse response = null;
            Stream stream = null;
            string ftpServerIP = xmlbf.GetNodeValue("Config/ftp/ftpServerIP").ToString();
            string ftptype = xmlbf.GetNodeValue("Config/ftp/ftptype").ToString();
            Uri u = new Uri("ftp://" + ftpServerIP + "/" + fileName);
            //创建一个请求  
            ftpWebRequest = WebRequest.Create(u) as FtpWebRequest;

            //设定请求方式为下载
            ftpWebRequest.Method = WebRequestMethods.Ftp.DownloadFile;
            //传输格式为二进制类型
            ftpWebRequest.UseBinary = true;

            // A ftptype of "1" switches to active mode and drops the control connection after the
            // request; any other value keeps the FtpWebRequest defaults of passive mode and
            // keep-alive.
            if (ftptype.Equals("1"))
            {
                ftpWebRequest.KeepAlive = false;
                ftpWebRequest.UsePassive = false;
            }
            //验证用户名和密码  
            ftpWebRequest.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            // a is 1 while an attempt should start, is set to 0 once the response is open, and
            // goes back to 1 whenever the request is rebuilt; setnum counts attempts from 0 to 19.
            int a = 1;
            int setnum = 0;
            while (setnum < 20)//尝试20次
            {
                try
                {
                    if (a == 1)
                    {
                        //获得响应  
                        response = ftpWebRequest.GetResponse() as FtpWebResponse;
                        //返回响应流  
                        stream = response.GetResponseStream();
                        // Starts with 512000 bytes of capacity and grows for larger files; each
                        // Read fills the 1024-byte buffer, and only readcount bytes of it are
                        // copied.
                        MemoryStream myStream = new MemoryStream(512000);
                        //定义一个缓冲区  
                        byte[] bytes = new byte[1024];
                        //看看咱们获得文件的长度  
                        int readcount = 0;
                        int fileLength = 0;
                        a = 0;
                        while (true)
                        {
                            readcount = stream.Read(bytes, 0, bytes.Length);
                            fileLength = fileLength + readcount;
                            // Read returns 0 only at the end of the stream, which ends the copy.
                            if (readcount == 0)
                            {
                                break;
                            }
                            myStream.Write(bytes, 0, readcount);
                        }
                        // ToArray is evaluated before the finally block closes the stream and
                        // response, so the returned array is complete; a zero-length file gives
                        // null, the same result as a failure.
                        if (myStream.Length > 0)
                        {
                            //返回字节数组
                            return myStream.ToArray();
                        }
                        else
                        { return null; }
                    }





                }
                catch (Exception e)
                {
                    // The twentieth failure gives up without pausing, while earlier ones wait 500
                    // ms. At most 19 pauses, about 9.5 seconds, pass before null is returned; for
                    // example, failures at setnum 0 to 18 sleep and the one at setnum 19 returns.
                    if (setnum == 19)
                    {
                        return null;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(500);
                        // A fresh request object is built for the retry.
                        ftpWebRequest = WebRequest.Create(u) as FtpWebRequest;
                        ftpWebRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                        ftpWebRequest.UseBinary = true;
                        if (ftptype.Equals("1"))
                        {
                            ftpWebRequest.KeepAlive = false;
                            ftpWebRequest.UsePassive = false;
                        }
                        ftpWebRequest.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                        a = 1;
                    }
                }
                finally
                {
                    // Runs on success, on failure and on the returns above, closing whatever this
                    // attempt opened and nulling the references so that the next attempt starts
                    // clean.
                    if (stream != null)
                    {
                        stream.Close();
                        stream = null;
                    }
                    if (response != null)
                    {
                        response.Close();
                        response = null;
                    }
                }
                setnum++;
            }
            return null;
        }
    }
}
