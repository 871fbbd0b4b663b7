/*
 * Success flag plus code and message; IsSucess reads false until set.
 */
namespace CheckUpBE
{
    public class Opt_resultP
    {
        public bool IsSucess { get; set; }
        public string RetCode { get; set; }
        public string RetMessage { get; set; }
    }
}
