// Stand-in for Aspose.Slides (see Aspose.Slides.csproj): the shapes of a slide.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Aspose.Slides
{
    public interface IShape : IHyperlinkContainer
    {
        float X { get; }
        float Y { get; }
        float Width { get; }
        float Height { get; }
        ShapeFrame Frame { get; set; }
        string AlternativeText { get; set; }
    }

    /// <summary>
    /// A shape's place and size, and whether it is flipped.
    /// </summary>
    public class ShapeFrame
    {
        public ShapeFrame(float x, float y, float width, float height, NullableBool flipH, NullableBool flipV, float rotationAngle)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            FlipH = flipH;
            FlipV = flipV;
            Rotation = rotationAngle;
        }

        public float X { get; }
        public float Y { get; }
        public float Width { get; }
        public float Height { get; }
        public NullableBool FlipH { get; }
        public NullableBool FlipV { get; }
        public float Rotation { get; }
    }

    public abstract class Shape : IShape
    {
        protected Shape(float x, float y, float width, float height)
        {
            Frame = new ShapeFrame(x, y, width, height, NullableBool.NotDefined, NullableBool.NotDefined, 0);
            HyperlinkManager = new HyperlinkManager(this);
        }

        public float X => Frame.X;
        public float Y => Frame.Y;
        public float Width => Frame.Width;
        public float Height => Frame.Height;
        public ShapeFrame Frame { get; set; }
        public string AlternativeText { get; set; }
        public Hyperlink HyperlinkClick { get; set; }
        public HyperlinkManager HyperlinkManager { get; }
    }

    public interface IAutoShape : IShape
    {
        ShapeType ShapeType { get; }
        IFillFormat FillFormat { get; }
        ILineFormat LineFormat { get; }
    }

    public class AutoShape : Shape, IAutoShape
    {
        internal AutoShape(ShapeType shapeType, float x, float y, float width, float height) : base(x, y, width, height)
        {
            ShapeType = shapeType;
        }

        public ShapeType ShapeType { get; }
        public IFillFormat FillFormat { get; } = new FillFormat();
        public ILineFormat LineFormat { get; } = new LineFormat();
    }

    public interface ICell
    {
        ITextFrame TextFrame { get; }
        IFillFormat FillFormat { get; }
        ILineFormat BorderTop { get; }
        ILineFormat BorderRight { get; }
        ILineFormat BorderBottom { get; }
        ILineFormat BorderLeft { get; }
        double MarginTop { get; set; }
        double MarginRight { get; set; }
        double MarginBottom { get; set; }
        double MarginLeft { get; set; }
        TextAnchorType TextAnchorType { get; set; }
    }

    public class Cell : ICell
    {
        public ITextFrame TextFrame { get; } = new TextFrame();
        public IFillFormat FillFormat { get; } = new FillFormat();
        public ILineFormat BorderTop { get; } = new LineFormat();
        public ILineFormat BorderRight { get; } = new LineFormat();
        public ILineFormat BorderBottom { get; } = new LineFormat();
        public ILineFormat BorderLeft { get; } = new LineFormat();
        public double MarginTop { get; set; } = 3.6;
        public double MarginRight { get; set; } = 7.2;
        public double MarginBottom { get; set; } = 3.6;
        public double MarginLeft { get; set; } = 7.2;
        public TextAnchorType TextAnchorType { get; set; }
    }

    public interface ITable : IShape
    {
        ICell this[int columnIndex, int rowIndex] { get; }
        double[] ColumnWidths { get; }
        double[] RowHeights { get; }
    }

    public class Table : Shape, ITable
    {
        private readonly Cell[,] _cells;

        internal Table(float x, float y, double[] columnWidths, double[] rowHeights)
            : base(x, y, (float)columnWidths.Sum(), (float)rowHeights.Sum())
        {
            ColumnWidths = columnWidths;
            RowHeights = rowHeights;
            _cells = new Cell[columnWidths.Length, rowHeights.Length];
            for (int c = 0; c < columnWidths.Length; c++)
                for (int r = 0; r < rowHeights.Length; r++)
                    _cells[c, r] = new Cell();
        }

        public ICell this[int columnIndex, int rowIndex] => _cells[columnIndex, rowIndex];
        public double[] ColumnWidths { get; }
        public double[] RowHeights { get; }
    }

    public interface IPictureFrame : IShape
    {
        IPictureFillFormat PictureFormat { get; }
    }

    public class PictureFrame : Shape, IPictureFrame
    {
        internal PictureFrame(float x, float y, float width, float height, IPPImage image) : base(x, y, width, height)
        {
            PictureFormat.Picture.Image = image;
        }

        public IPictureFillFormat PictureFormat { get; } = new PictureFillFormat();
    }

    public interface IVideoFrame : IPictureFrame
    {
        VideoPlayModePreset PlayMode { get; set; }
        bool PlayLoopMode { get; set; }
        AudioVolumeMode Volume { get; set; }
        bool FullScreenMode { get; set; }
        IVideo EmbeddedVideo { get; }
        string LinkPathLong { get; }
    }

    public class VideoFrame : PictureFrame, IVideoFrame
    {
        internal VideoFrame(float x, float y, float width, float height, IVideo video, string link) : base(x, y, width, height, null)
        {
            EmbeddedVideo = video;
            LinkPathLong = link;
        }

        public VideoPlayModePreset PlayMode { get; set; }
        public bool PlayLoopMode { get; set; }
        public AudioVolumeMode Volume { get; set; }
        public bool FullScreenMode { get; set; }
        public IVideo EmbeddedVideo { get; }
        public string LinkPathLong { get; }
    }

    public interface IShapeCollection : IEnumerable<IShape>
    {
        int Count { get; }
        IShape this[int index] { get; }
        IAutoShape AddAutoShape(ShapeType shapeType, float x, float y, float width, float height);
        ITable AddTable(float x, float y, double[] columnWidths, double[] rowHeights);
        IPictureFrame AddPictureFrame(ShapeType shapeType, float x, float y, float width, float height, IPPImage image);
        IVideoFrame AddVideoFrame(float x, float y, float width, float height, IVideo video);
        IVideoFrame AddVideoFrame(float x, float y, float width, float height, string videoUrl);
        void Remove(IShape shape);
    }

    public class ShapeCollection : IShapeCollection
    {
        private readonly List<IShape> _shapes = new List<IShape>();

        public int Count => _shapes.Count;
        public IShape this[int index] => _shapes[index];

        public IAutoShape AddAutoShape(ShapeType shapeType, float x, float y, float width, float height) => Add(new AutoShape(shapeType, x, y, width, height));
        public ITable AddTable(float x, float y, double[] columnWidths, double[] rowHeights) => Add(new Table(x, y, columnWidths, rowHeights));
        /// <summary>
        /// The shapeType argument is dropped in this stub and every picture frame is a plain
        /// PictureFrame; in Aspose.Slides it sets the geometry of the frame.
        /// </summary>
        public IPictureFrame AddPictureFrame(ShapeType shapeType, float x, float y, float width, float height, IPPImage image) => Add(new PictureFrame(x, y, width, height, image));
        public IVideoFrame AddVideoFrame(float x, float y, float width, float height, IVideo video) => Add(new VideoFrame(x, y, width, height, video, null));
        public IVideoFrame AddVideoFrame(float x, float y, float width, float height, string videoUrl) => Add(new VideoFrame(x, y, width, height, null, videoUrl));

        public void Remove(IShape shape)
        {
            _shapes.Remove(shape);
        }

        public IEnumerator<IShape> GetEnumerator() => _shapes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private T Add<T>(T shape) where T : IShape
        {
            _shapes.Add(shape);
            return shape;
        }
    }
}
