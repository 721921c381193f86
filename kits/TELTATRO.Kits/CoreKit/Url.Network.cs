namespace TELTATRO.CoreKit
{
    public partial class Url
    {
        /// <summary>
        /// The port of a web address (the scheme's default when none is written); -1 for a
        /// relative address.
        /// </summary>
        public int Port => PublicUri.IsAbsoluteUri ? PublicUri.Port : -1;
    }
}
