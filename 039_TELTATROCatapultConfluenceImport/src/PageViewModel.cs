/*
 * Leaf page node of the content tree. It shares one icon across all instances and keeps the
 * selector's CheckedPages in step with its own checkbox.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using System.Windows.Media;

namespace TELTATRO.CatapultConfluenceImportUserInterfaceKit
{
    public class PageViewModel : TreeNodeViewModel
    {
        private static ImageSource SharedImage = ImageToImageSourceConverter.ConvertDrawingImageToWpfImageSource(
            ExternalImageManager.Shared.GetSmallImageForExtension(new Url("test.htm"), true));

        public ImageSource Image { get { return SharedImage; } }

        protected override void UpdateCheckbox()
        {
            base.UpdateCheckbox();
            // When suppressed, as during a folder cascade, the folder handles CheckedPages and the
            // change event instead.
            if (DisableUpdate <= 0)
            {
                if (IsChecked == true)
                {
                    ContentSelector.CheckedPages.Add(this);
                }
                else
                {
                    ContentSelector.CheckedPages.Remove(this);
                }

                ContentSelector.RaiseSelectedContentChanged();
            }
        }
    }
}
