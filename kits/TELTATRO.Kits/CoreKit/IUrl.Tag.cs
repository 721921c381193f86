namespace TELTATRO.CoreKit
{
    public partial interface IUrl
    {
        /// <summary>
        /// What the code that made the address keeps with it (the remote folder it names, say).
        /// </summary>
        object Tag { get; set; }
    }
}
