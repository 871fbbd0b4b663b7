namespace CheckUpBE
{
    public class FileServiceReturnBE
    {
        public string FileGuid { get; set; }
    }
}
