/*
 * Wraps the numeric values of a use flag in a nested enum: 0 for unused, 1 for used.
 */
namespace Common
{
    public class CommonEnum
    {
        /// <summary>use_flag values</summary>
        public enum Use_FlagS
        {
            UnUsedS = 0,
            UsedS = 1,
        }
    }
}
