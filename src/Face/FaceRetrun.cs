using System.Collections.Generic;

namespace CheckUpBF.Face
{    
    /// <summary>
    /// 返回类
    /// </summary>
    public class ResultInfo
    {
        /// <summary>
        /// Common reply shape for login and sample-add calls; success drives the callers'
        /// decisions.
        /// </summary>
        public string code { get; set; }
        public string message { get; set; }
        public bool success { get; set; }
    }

    /// <summary>
    /// 查询结果的几个参数
    /// </summary>
    public class QueryResultItem
    {
        /// <summary>
        /// id
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// 比对分数
        /// </summary>
        public string searchScore { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 民族
        /// </summary>
        public string nation { get; set; }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string card { get; set; }
        /// <summary>
        /// 证件类型
        /// </summary>
        public int cardType { get; set; }
        /// <summary>
        /// 省份
        /// </summary>
        public string province { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// 常口人员
        /// </summary>
        public string personType { get; set; }
        /// <summary>
        /// 详细地址
        /// </summary>
        public string detailAddress { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        public int gender { get; set; }
        /// <summary>
        /// 性别值
        /// </summary>
        public string genderValue { get; set; }
        /// <summary>
        /// 生日
        /// </summary>
        public string birthDay { get; set; }
        /// <summary>
        /// 所属库id
        /// </summary>
        public int libId { get; set; }
        /// <summary>
        /// 所属库名
        /// </summary>
        public string libName { get; set; }
        /// <summary>
        /// 人脸框所在顶部位置
        /// </summary>
        public string top { get; set; }
        /// <summary>
        /// 人脸框所在底部位置
        /// </summary>
        public string bottom { get; set; }
        /// <summary>
        /// 人脸框所在左侧位置
        /// </summary>
        public string left { get; set; }
        /// <summary>
        /// 人脸框所在右侧位置
        /// </summary>
        public string right { get; set; }
        /// <summary>
        /// 路径
        /// </summary>
        public string path { get; set; }
        /// <summary>
        /// 人脸分值
        /// </summary>
        public string faceScore { get; set; }
        /// <summary>
        /// 切图路径
        /// </summary>
        public string cutPath { get; set; }
        /// <summary>
        /// 视频开始时间
        /// </summary>
        public string videoPositionStart { get; set; }
        /// <summary>
        /// 视频截止时间
        /// </summary>
        public string videoPositionEnd { get; set; }
        /// <summary>
        /// 视频当前时间
        /// </summary>
        public string videoPositionCurrent { get; set; }
        /// <summary>
        /// 是否收藏
        /// </summary>
        public string hasCollection { get; set; }
        /// <summary>
        /// 入库人id
        /// </summary>
        public string collectId { get; set; }
    }

    public class QueryResult
    {
        /// <summary>
        /// The private constructor still starts rows as an empty list, so a reply with no rows
        /// leaves a list rather than null, provided the deserializer can reach it.
        /// </summary>
        private QueryResult() { rows = new List<QueryResultItem>(); }
        /// <summary>
        /// QueryFaceBase treats total above zero as a hit and reads rows[0], so it assumes rows
        /// holds at least one item whenever total is positive.
        /// </summary>
        public int total { get; set; }
        public List<QueryResultItem> rows { get; set; }
    }

    /// <summary>
    /// 比对结果
    /// </summary>
    public class QueryFaceRetrun
    {
        /// <summary>
        /// code is an int here but a string in ResultInfo, since the two reply shapes are mapped
        /// separately.
        /// </summary>
        public int code { get; set; }
        public string message { get; set; }
        /// <summary>
        /// result may be null on a failed search; callers check success before reading it.
        /// </summary>
        public QueryResult result { get; set; }
        public bool success { get; set; }
    }
}
