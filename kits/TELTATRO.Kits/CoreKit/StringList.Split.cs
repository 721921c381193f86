namespace TELTATRO.CoreKit
{
    public partial class StringList
    {
        /// <summary>
        /// The items of a list written with the delimiter ("a,b,c").
        /// </summary>
        public StringList(string list, char del) : base(list, del)
        {
        }
    }
}
