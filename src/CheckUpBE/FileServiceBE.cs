namespace CheckUpBE
{
    public class FileServiceBE
    {
        public byte[] FileBytes { get; set; }
    }
}
