/*
 * A static helper around an HTTP face-recognition service. Its connection settings are read once
 * from system parameters when the class is first used: account, password, server URL, two library
 * IDs, a match threshold and a result limit. Each public operation logs in first, converts an
 * image file into a JPEG Base64 string, and posts hand-built JSON either to add a face sample to a
 * library or to search libraries for a match. A search tries the check-in library before the
 * all-photos library, and the matched ID card number comes back through a ref parameter. The
 * shared static token is passed by ref to every HTTP call, so the helper can replace it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using Common;
using CommonHelper;
using CommonAccess;
using CheckUpBE;

namespace CheckUpBF.Face
{
    /// <summary>
    /// All static fields are filled by Jb_sys_para_lstBF calls in their initializers, which run
    /// once before first use; if any of those calls throws, the type initializer fails and every
    /// member of this class becomes unusable.
    /// </summary>
    public static class FaceBF
    {
         //服务器链接账号
        private static string account = new Jb_sys_para_lstBF().GetFaceLoginName();

        //服务器链接密码
        private static string pwd = new Jb_sys_para_lstBF().GetFaceLoginPwd();

        //服务器链接URL
        private static string  url = new Jb_sys_para_lstBF().GetFaceServerUrl();

        //服务器链接账号的Token，账号成功链接时候更新
        private static string token = "";

        //所有库的ID
        private static string allphotolibId = new Jb_sys_para_lstBF().GetFaceAllDbId();

        //现场库的ID
        private static string checkinlibId = new Jb_sys_para_lstBF().GetFaceCheckInDbId();

        //人脸检测匹配阈值(取值0-1)
        private static string score = new Jb_sys_para_lstBF().GetFaceQueryScore();

        //检索人脸数
        private static string limit = new Jb_sys_para_lstBF().GetFaceQueryLimit();

        /// <summary>
        /// 保存图片到所有库
        /// </summary>
        public static void SaveAllFace(string path, string sfz)
        {
            //1验证链接并更新Token
            SetToken();

            //2.0为要保存的图片设置到字节
            string imgBase64 = GetBase64String(path);
            //3.图片保存至库
            SaveFaceBase(path,sfz, allphotolibId);
        }

        /// <summary>
        /// 保存图片到现场库
        /// </summary>
        public static void SaveCheckInFace(string path, string sfz)
        {
            //1.验证链接并更新Token
            SetToken();

            //2.0为要保存的图片设置到字节
            string imgBase64 = GetBase64String(path);
            //3.1图片保存至现场库
            SaveFaceBase(path, sfz, checkinlibId);
        }

        /// <summary>
        /// 保存图片到现场库和所有库
        /// </summary>
        public static void SaveAllAndCheckInFace(string path, string sfz)
        {
            //1.验证链接并更新Token
            SetToken();

            //2.0为要保存的图片设置到字节
            string imgBase64 = GetBase64String(path);
            //3.1图片保存至现场库
            SaveFaceBase(path, sfz, checkinlibId);
            //3.2图片保存至所有库
            SaveFaceBase(path, sfz, allphotolibId);
        }

        /// <summary>
        /// 比对图片对应档案的人脸,根据库ID来比对
        /// </summary>
        public static bool QueryFaceBase(string path, string libId, ref string sfz)
        {
            //1.验证链接并更新Token
            SetToken();

            //2.0为要比对的图片设置到字节
            string imgBase64 = GetBase64String(path);
            //3.图片在库中比对
            string jsondata = "{\"pageNumber\":\"1\", \"imageBase64\": \""
            + imgBase64 + "\",\"pageSize\":\"10\",\"libInfoList\":[{\"libId\":\"" + libId + "\",\"libType\":\"0\"}],\"limit\":\"" + limit + "\",\"score\":\"" + score + "\"}";
            // Asks for page 1 with a page size of 10, restricted to one library with libType "0".
            // The limit and score settings are sent as strings, and the raw response is turned
            // into text for parsing.
            object obj = JsonAPIHelper.HttpPostJsonAPI(url + "/api/v1/library/search", jsondata, ref token);

            //4.1最后序列化为请求返回的对象
            QueryFaceRetrun result = new JsonDataConvert().JsonToClass(obj.ToString(), typeof(QueryFaceRetrun)) as QueryFaceRetrun;

            //判断
            if (result != null && result.success == true && result.result.total > 0)
            {
                // A search that succeeded with at least one hit takes the card number of the first
                // returned row and trims surrounding whitespace.
                sfz = result.result.rows[0].card.Trim();
                return true;
            }
            else if (result != null && result.success == true && result.result.total == 0)
            {
                // The search succeeded but nothing passed the threshold, so sfz is cleared and
                // callers never see a value left over from an earlier call.
                sfz = "";
                return false;
            }
            else
            {
                // An unparsable response or success=false is treated like "no match" and throws
                // nothing; sfz is cleared here too.
                sfz = "";
                return false;
            }
        }

        /// <summary>
        /// 比对所有的图片对应档案的人脸
        /// </summary>
        public static bool QueryFace(string path, ref string sfz)
        {
            //1.验证链接并更新Token
            SetToken();

            //2.0为要比对的图片设置到字节
            string imgBase64 = GetBase64String(path);

            //3.1图片现场库进行匹配
            if (QueryFaceBase(path,checkinlibId, ref sfz) == true)
            {
                // A check-in hit ends the lookup here, so the all-photos library is searched only
                // when the check-in search returns false.
                return true;
            }
            //3.2图片所有库进行匹配
            else if (QueryFaceBase(path,allphotolibId, ref sfz) == true)
            {
                // By this point the failed first search has already set sfz to "", and this second
                // search overwrites it with its own hit.
                return true;
            }
            else
            {
                // Both searches missed or failed, and each cleared sfz, so the caller receives an
                // empty string.
                return false;
            }     
        }

        /// <summary>
        /// 保存图片到某个库
        /// </summary>
        public static void SaveFaceBase(string path, string sfz, string libId)
        {
            //1.验证链接并更新Token
            SetToken();

            //2.0为要保存的图片设置到字节
            string imgBase64 = GetBase64String(path);

            //3.图片保存至库
            string jsondata = "{\"imageSendType\":\"0\", \"imageBase64\": \""
            + imgBase64 + "\",\"imageName\":\"" + sfz + ".jpg\",\"idCard\":\"" + sfz + "\",\"libId\":\"" + libId + "\"}";
            // Posts one sample whose image name is the sfz value plus ".jpg" and whose idCard is
            // sfz, into the given library. For example, sfz "A1" gives imageName "A1.jpg".
            object obj = JsonAPIHelper.HttpPostJsonAPI(url + "/api/v1/library/sample/add", jsondata, ref token);

            //4.1最后序列化为请求返回的对象
            ResultInfo fapi = (ResultInfo)new JsonDataConvert().JsonToClass(obj.ToString(), typeof(ResultInfo));

            //判断
            if (fapi.success == true)
            {
                // The method returns nothing, so a successful add ends here with no value for the
                // caller.
                return;
            }
            else if (fapi.code != "")
            {
                return;
            }
        }

        /// <summary>
        /// 将图片转化为BASE64的字符
        /// </summary>
        public static string GetBase64String(string path)
        {
            // The Bitmap constructor decodes any image format GDI+ can read, and the image is
            // re-encoded as JPEG below whatever its source format.
            string imgBase64 = "";

            //将图片转化为JPG格式的流
            using (Bitmap bt = new Bitmap(path))
            //将图片转化为字符串
            using (MemoryStream ms = new MemoryStream())
            {
                bt.Save(ms, ImageFormat.Jpeg);
                byte[] bytes = new Byte[ms.Length];
                // Save leaves the stream positioned at its end. Without this rewind, Read would
                // copy 0 bytes and the array would stay all zero.
                ms.Position = 0;
                ms.Read(bytes, 0, (int)ms.Length);
                ms.Close();

                // Base64 output is 4 characters for every started group of 3 bytes, so a 3000-byte
                // JPEG becomes a 4000-character string.
                imgBase64 = Convert.ToBase64String(bytes);
            }
            return imgBase64;
        }


        /// <summary>
        /// 设置Token
        /// </summary>
        private static void SetToken()
        {
            // The login body is built by concatenation from the account and password settings.
            string jsondata = "{\"accountName\":\"" + account + "\", \"password\": \"" + pwd + "\"}";

            // Posts to the login endpoint and passes the shared token by ref, so later requests
            // use whatever value the helper leaves in it.
            object obj = JsonAPIHelper.HttpPostJsonAPI(url + "/api/v1/auth/login", jsondata, ref token);
            //最后序列化为请求返回的对象
            ResultInfo newAccount = new JsonDataConvert().JsonToClass(obj.ToString(), typeof(ResultInfo)) as ResultInfo;
            // A response that cannot be parsed into ResultInfo throws. Every public operation
            // calls this method first, so the exception stops it before any image work.
            if (newAccount == null)
            {
                throw new Exception("连接人脸数据失败！");
            }
            //判断账户是否初始化
            if (newAccount.success == false)
            {
                // A login the server rejects throws the same message as an unparsable response, so
                // callers cannot tell the two cases apart.
                throw new Exception("连接人脸数据失败！");
            }
        }
    }
}
