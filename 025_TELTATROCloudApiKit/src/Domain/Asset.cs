namespace TELTATRO.CloudApiKit.Domain
{
    /// <summary>
    /// File stored on the service.
    /// </summary>
    public class Asset : Entity
    {
        //File Name with extension.
        public string FileName { get; set; }

        //Absolute file path got processing.
        public string Url { get; set; }

        //Mime type of the file being processed.
        public string MimeType { get; set; }

        //Size of the file being uploaded.
        public virtual long SizeInBytes { get; set; }
    }
}
