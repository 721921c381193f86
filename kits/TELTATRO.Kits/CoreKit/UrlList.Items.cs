/*
 * Adds and removes any IUrl as its Url, so removal matches by the Url's own equality.
 */
namespace TELTATRO.CoreKit
{
    public partial class UrlList
    {
        public void Add(IUrl url)
        {
            base.Add(url.ToUrl());
        }

        public bool Remove(IUrl url)
        {
            return base.Remove(url.ToUrl());
        }
    }
}
