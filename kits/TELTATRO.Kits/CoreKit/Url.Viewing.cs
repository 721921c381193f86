namespace TELTATRO.CoreKit
{
    public partial interface IUrl
    {
        string OpenAs { get; set; }
    }

    public partial class Url
    {
        /// <summary>
        /// How the file is to be opened ("html", "viewhtm"), or null to go by its extension.
        /// </summary>
        public string OpenAs { get; set; }
    }
}
