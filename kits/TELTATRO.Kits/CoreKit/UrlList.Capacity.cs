/*
 * Makes an empty UrlList with room reserved for capacity urls.
 */
namespace TELTATRO.CoreKit
{
    public partial class UrlList
    {
        public UrlList(int capacity) : base(capacity)
        {
        }
    }
}
