// Stand-in for Aspose.Slides (see Aspose.Slides.csproj): the presentation, its slides, images,
// videos and document properties.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Aspose.Slides.Export;

namespace Aspose.Slides
{
    /// <summary>
    /// The library licence: this stand-in applies none.
    /// </summary>
    public class License
    {
        public void SetLicense(Stream stream)
        {
        }
    }

    public interface IPPImage
    {
        byte[] BinaryData { get; }
        int Width { get; }
        int Height { get; }
    }

    internal class PPImage : IPPImage
    {
        public PPImage(byte[] data)
        {
            BinaryData = data;
            using (var image = Image.FromStream(new MemoryStream(data)))
            {
                Width = image.Width;
                Height = image.Height;
            }
        }

        public byte[] BinaryData { get; }
        public int Width { get; }
        public int Height { get; }
    }

    public interface IImageCollection
    {
        IPPImage AddImage(Image image);
        IPPImage AddImage(byte[] data);
    }

    internal class ImageCollection : List<IPPImage>, IImageCollection
    {
        public IPPImage AddImage(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return AddImage(stream.ToArray());
            }
        }

        public IPPImage AddImage(byte[] data)
        {
            var image = new PPImage(data);
            Add(image);
            return image;
        }
    }

    public interface IVideo
    {
        byte[] BinaryData { get; }
    }

    internal class Video : IVideo
    {
        public Video(byte[] data)
        {
            BinaryData = data;
        }

        public byte[] BinaryData { get; }
    }

    public class VideoCollection : List<IVideo>
    {
        /// <summary>
        /// The loading behaviour is ignored and the whole stream is copied into memory at once,
        /// whereas Aspose with KeepLocked holds the stream and reads it when the presentation is
        /// saved.
        /// </summary>
        public IVideo AddVideo(Stream stream, LoadingStreamBehavior loadingStreamBehavior)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            var video = new Video(data.ToArray());
            Add(video);
            return video;
        }
    }

    public interface IDocumentProperties
    {
        string Title { get; set; }
        string Author { get; set; }
        string Subject { get; set; }
        string Keywords { get; set; }
        string Category { get; set; }
        string Comments { get; set; }
        string Company { get; set; }
        string Manager { get; set; }
        string HyperlinkBase { get; set; }
        void SetCustomPropertyValue(string name, string value);
    }

    public class DocumentProperties : IDocumentProperties
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Subject { get; set; }
        public string Keywords { get; set; }
        public string Category { get; set; }
        public string Comments { get; set; }
        public string Company { get; set; }
        public string Manager { get; set; }
        public string HyperlinkBase { get; set; }
        public Dictionary<string, string> CustomProperties { get; } = new Dictionary<string, string>();

        public void SetCustomPropertyValue(string name, string value)
        {
            CustomProperties[name] = value;
        }
    }

    /// <summary>
    /// The size of every slide, in points (720 x 540 for a new presentation).
    /// </summary>
    public class SlideSize
    {
        public SizeF Size { get; private set; } = new SizeF(720, 540);

        /// <summary>
        /// The scale type is ignored and only the size is recorded; Aspose with EnsureFit or
        /// Maximize also rescales the shapes already on the slides.
        /// </summary>
        public void SetSize(float width, float height, SlideSizeScaleType scaleType)
        {
            Size = new SizeF(width, height);
        }
    }

    public interface ILayoutSlide
    {
        SlideLayoutType LayoutType { get; }
    }

    internal class LayoutSlide : ILayoutSlide
    {
        public LayoutSlide(SlideLayoutType layoutType)
        {
            LayoutType = layoutType;
        }

        public SlideLayoutType LayoutType { get; }
    }

    public class LayoutSlideCollection
    {
        private readonly Dictionary<SlideLayoutType, ILayoutSlide> _layouts = new Dictionary<SlideLayoutType, ILayoutSlide>();

        public ILayoutSlide GetByType(SlideLayoutType layoutType)
        {
            if (!_layouts.TryGetValue(layoutType, out var layout))
                _layouts[layoutType] = layout = new LayoutSlide(layoutType);
            return layout;
        }
    }

    public interface ISlide
    {
        IShapeCollection Shapes { get; }
    }

    internal class Slide : ISlide
    {
        public IShapeCollection Shapes { get; } = new ShapeCollection();
    }

    public interface ISlideCollection : IEnumerable<ISlide>
    {
        int Count { get; }
        ISlide this[int index] { get; }
        ISlide AddEmptySlide(ILayoutSlide layout);
        void RemoveAt(int index);
    }

    internal class SlideCollection : List<ISlide>, ISlideCollection
    {
        /// <summary>
        /// The layout is not kept, so the stub slide has no layout reference, whereas an Aspose
        /// slide stays linked to the layout it was added with.
        /// </summary>
        public ISlide AddEmptySlide(ILayoutSlide layout)
        {
            var slide = new Slide();
            Add(slide);
            return slide;
        }
    }

    /// <summary>
    /// A presentation kept in memory; a new one has one empty slide. Save writes it as .pptx.
    /// </summary>
    public class Presentation : IDisposable
    {
        private readonly SlideCollection _slides = new SlideCollection();

        public Presentation()
        {
            _slides.AddEmptySlide(LayoutSlides.GetByType(SlideLayoutType.Title));
        }

        public ISlideCollection Slides => _slides;
        public LayoutSlideCollection LayoutSlides { get; } = new LayoutSlideCollection();
        public IDocumentProperties DocumentProperties { get; } = new DocumentProperties();
        public SlideSize SlideSize { get; } = new SlideSize();
        public IImageCollection Images { get; } = new ImageCollection();
        public VideoCollection Videos { get; } = new VideoCollection();

        public void Save(string fileName, SaveFormat format)
        {
            PresentationMLWriter.Write(this, fileName);
        }

        public void Dispose()
        {
        }
    }
}
