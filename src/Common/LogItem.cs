/*
 * Numbers the add, update and delete log operations as 1, 2 and 3.
 */
namespace Common
{
    /// <summary>Operation logged (jb_operate_type.operate_type_id).</summary>
    public enum LogItem
    {
        AddS = 1,
        UpdateS = 2,
        DeleteS = 3,
    }
}
