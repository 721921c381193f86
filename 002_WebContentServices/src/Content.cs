namespace Web.ContentServices
{
    /// <summary>
    /// A nested object to incapsulate a binary resource
    /// </summary>
    public class BinaryFileContent : FileContent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BinaryFileContent"/> class.
        /// </summary>
        public BinaryFileContent() { }
    }

    /// <summary>
    /// A nested object to incapsulate a file resource
    /// </summary>
    public class FileContent
    {
        /// <summary>
        /// Gets or sets the original file path.
        /// </summary>
        /// <value>
        /// The original file path.
        /// </value>
        public string OriginalPath { get; set; }

        /// <summary>
        /// Gets or sets the expanded full file path.
        /// </summary>
        /// <value>
        /// The expanded full file path.
        /// </value>
        public string FullPath { get; set; }

        /// <summary>
        /// Gets or sets the destination file path.
        /// </summary>
        /// <value>
        /// The destination path.
        /// </value>
        public string TargetPath { get; set; }

        /// <summary>
        /// Gets or sets the content, this can be a string or a base64 string
        /// </summary>
        /// <value>
        /// The content.
        /// </value>
        public string Content { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [encoded].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [encoded]; otherwise, <c>false</c>.
        /// </value>
        public bool Encoded { get; set; }
    }

    /// <summary>
    /// A nested object to incapsulate a text resource
    /// </summary>
    public class TextFileContent : FileContent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TextFileContent"/> class.
        /// </summary>
        public TextFileContent() { }
    }
}
