// Stand-in for Aspose.Cells.Charts, .Drawing and .Rendering: the types 007 uses. The stand-in
// reads no charts or drawings from a workbook, so its collections stay empty and nothing is
// rendered to an image.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
    public class ImageOrPrintOptions
    {
        public ImageFormat ChartImageType { get; set; }
        public ImageFormat ImageFormat { get; set; }
    }
}

namespace Aspose.Cells.Charts
{
    public class Title
    {
        public string Text { get; set; }
        public string LinkedSource { get; set; }
    }

    public class Axis
    {
        public Title Title { get; } = new Title();
    }

    public class ChartObject
    {
        /// <summary>
        /// Throws in this stub, unlike Aspose.Cells, which renders the chart to a bitmap.
        /// </summary>
        public Bitmap ToImage(ImageOrPrintOptions options)
        {
            throw new NotSupportedException("The Aspose.Cells stand-in does not render charts.");
        }
    }

    public class Chart
    {
        public Title Title { get; } = new Title();
        public Axis CategoryAxis { get; } = new Axis();
        public Axis ValueAxis { get; } = new Axis();
        public Axis SecondCategoryAxis { get; } = new Axis();
        public Axis SecondValueAxis { get; } = new Axis();
        public ChartObject ChartObject { get; } = new ChartObject();
    }

    public class ChartCollection : IEnumerable<Chart>
    {
        /// <summary>
        /// Nothing fills this list, so enumeration yields no charts; the Aspose.Cells collection
        /// holds the sheet's charts.
        /// </summary>
        private readonly List<Chart> mCharts = new List<Chart>();

        public IEnumerator<Chart> GetEnumerator() => mCharts.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Aspose.Cells.Drawing
{
    public class Shape
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string HtmlText { get; set; }

        /// <summary>
        /// Throws here, whereas Aspose.Cells renders the shape to a bitmap.
        /// </summary>
        public Bitmap ToImage(ImageOrPrintOptions options)
        {
            throw new NotSupportedException("The Aspose.Cells stand-in does not render shapes.");
        }
    }

    public class ChartShape : Shape
    {
        public Charts.Chart Chart { get; } = new Charts.Chart();
    }

    public class TextBox : Shape
    {
        public bool IsWordArt { get; set; }
        public bool IsRichText { get; set; }
    }

    public class CommentShape : Shape
    {
    }

    public class ShapeCollection : IEnumerable<Shape>
    {
        private readonly List<Shape> mShapes = new List<Shape>();

        public IEnumerator<Shape> GetEnumerator() => mShapes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
