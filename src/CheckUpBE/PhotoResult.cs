/*
 * Pairs a status object created at construction with a file payload that starts null.
 */
namespace CheckUpBE
{
    public class PhotoResult
    {
        public Opt_resultP opt_resultP { get; set; } = new Opt_resultP();
        public FileServiceBE fileServiceBE { get; set; }
    }
}
