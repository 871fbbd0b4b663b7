namespace CheckUpBF {
    /// <summary>
    /// 日志缓存池对象类型
    /// </summary>
    public enum LogTypeS {
        
        /// <summary>
        /// 阶段BF
        /// </summary>
        StageS = 4,
        
        /// <summary>
        /// 检查BF
        /// </summary>
        Check = 5,
        
        /// <summary>
        /// 套餐BF
        /// </summary>
        MealOrCom = 6,
        
        /// <summary>
        /// 预约登记BF
        /// </summary>
        BookingOrReg = 7,
        
        /// <summary>
        /// 收费BF
        /// </summary>
        Charge = 8,
        
        /// <summary>
        /// 主检BF
        /// </summary>
        CheckMain = 9,
        
        /// <summary>
        /// 采样BF
        /// </summary>
        Sampling = 10,
        
        /// <summary>
        /// 指引单BF
        /// </summary>
        LoginIng = 11,
        
        /// <summary>
        /// 队列BF
        /// </summary>
        Queue = 12,
        
        /// <summary>
        /// 对外接口BF
        /// </summary>
        Interface = 13,
        
        /// <summary>
        /// 体检服务查询
        /// </summary>
        Query = 14,
        
        /// <summary>
        /// 报表打印
        /// </summary>
        Print = 15,
        
        /// <summary>
        /// 取消指引单
        /// </summary>
        UnLoginIng = 21,
        
        /// <summary>
        /// 客户BF
        /// </summary>
        Client = 22,
    }
}
