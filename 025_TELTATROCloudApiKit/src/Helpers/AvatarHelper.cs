/*
 * Draws a fallback avatar: a 35 by 35 pixel bitmap filled dark gray with the user's Initials in
 * white. The Graphics and Font used for painting are disposed before returning, but the Bitmap is
 * handed back undisposed, so the caller owns it and must dispose it.
 */
using System.Drawing;
using TELTATRO.CloudApiKit.Models.Identity;

namespace TELTATRO.CloudApiKit.Helpers
{
    public static class AvatarHelper
    {
        private const int smAvatarWidth = 35;
        private const int smAvatarHeight = 35;

        public static Bitmap CreateDefaultAvatarImage(UserModel user)
        {
            var resultBmp = new Bitmap(smAvatarWidth, smAvatarHeight);
            using (var pic = Graphics.FromImage(resultBmp))
            {
                // Fill background
                pic.FillRectangle(Brushes.DarkGray, 0, 0, resultBmp.Width, resultBmp.Height);

                // Paint the text out
                using (var font = new Font("Gothic", 11))
                {
                    var stringPosition = new Rectangle(0, 0, resultBmp.Width, resultBmp.Height);
                    var format = new StringFormat();
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    // Both alignments are set to Center and the layout rectangle covers the whole
                    // bitmap, so the initials sit in the middle both ways; user must be non-null
                    // because Initials is read here.
                    pic.DrawString(user.Initials, font, Brushes.White, stringPosition, format);
                }
            }

            return resultBmp;
        }
    }
}
