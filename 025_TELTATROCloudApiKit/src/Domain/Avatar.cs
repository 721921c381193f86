/*
 * Avatar image asset: pixel width and height plus the raw image bytes.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    public class Avatar:Asset
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public byte[] Image { get; set; } 
    }
}
