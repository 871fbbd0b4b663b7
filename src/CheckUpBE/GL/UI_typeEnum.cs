/*
 * Lists two screen modes; newClient is 0, so default(UI_typeEnum) reads as newClient.
 */
namespace CheckUpBE.GL
{
    /// <summary>
    /// 客户信息的界面：新建客户或修改客户
    /// </summary>
    public enum UI_typeEnum
    {
        newClient,
        modifyClient
    }
}
