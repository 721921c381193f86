/*
 * Builds a PPTX file with Aspose.Slides. The constructor applies the library licence from a
 * resource stream and keeps the target URL. OpenPresentation must run first, because AddSlide,
 * OpenSlide and ClosePresentation all use the presentation it creates. Slides are added one by
 * one, drawn through OpenSlide, and saved by ClosePresentation. Dispose releases the presentation
 * if one was opened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Aspose.Slides;
using Aspose.Slides.Export;

using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.AppKit;

namespace TELTATRO.PptxKit
{
    public class PptxPresentationWriter : Controller, IDisposable
    {
        private IUrl _url;
        private Presentation _presentation;

        public PptxPresentationWriter(IUrl url)
        {
            var asposeLicense = new Aspose.Slides.License();

            using (var stream = CommonInterfacesKit.ResourceLoader.GetAsposeLicenseStream())
            {
                asposeLicense.SetLicense(stream);
            }

            _url = url;
        }

        public void OpenPresentation(PptxPresentationProperties properties, List<MetaTagModel> metaData)
        {
            _presentation = new Presentation();
            // A new Presentation starts with one slide; removing it means every slide comes from
            // AddSlide.
            _presentation.Slides.RemoveAt(0);

            var documentProperties = _presentation.DocumentProperties;
            properties?.SetDocumentProperties(documentProperties);

            if (metaData != null)
            {
                foreach (var m in metaData)
                {
                    // Meta tags are applied after the fixed properties, so a tag named after a
                    // built-in property, such as Title, replaces that value.
                    documentProperties.SetPropertyValue(m.Name, m.EvaluatedContent);
                }
            }
        }

        public void AddSlide()
        {
            var layout = _presentation.LayoutSlides.GetByType(SlideLayoutType.Blank);

            _presentation.Slides.AddEmptySlide(layout);
        }

        public DrawContext OpenSlide(int slideIndex, SizeF size, IDictionary<string, BookmarkInfo> bookmarkMap)
        {
            // slideIndex must point to a slide already added with AddSlide; the draw context
            // shares this writer's ExecContext.
            var context = new PptxDrawContext(_presentation, _presentation.Slides[slideIndex], size, bookmarkMap)
            {
                ExecContext = ExecContext,
            };

            return new DrawContext(context, true);
        }

        public void ClosePresentation()
        {
            // Empty placeholder tables are removed before saving, so unused text boxes do not
            // reach the file.
            _presentation.Slides.RemoveEmptyShapes();

            _presentation.Save(_url.ToFileSystemPath(), Aspose.Slides.Export.SaveFormat.Pptx);
        }

        public void Dispose()
        {
            _presentation?.Dispose();
        }
    }
}
