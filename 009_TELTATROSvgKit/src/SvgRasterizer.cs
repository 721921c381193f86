/*
 * Rasterizes SVG into PNG files, PDF files or GDI+ bitmaps using Svg.Skia and SkiaSharp. Each path
 * loads or receives an XmlDocument, rewrites it with SvgSkiaPreprocessor, reserializes it into an
 * SKSvg and draws that SKSvg's picture. PNG output matches the picture's bounds and gets a 96 DPI
 * pHYs chunk spliced in. PDF output uses one page of the same size, and bitmaps are scaled and
 * centred. Only the PDF methods report failure by returning false.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using TELTATRO.CoreKit;
using Svg.Skia;
using SkiaSharp;

namespace TELTATRO.SvgKit
{
    public class SvgRasterizer : ISvgRasterizer
    {
        /// <summary>
        /// This instance holds no state, and SvgManager sends all of its bitmap requests through
        /// it.
        /// </summary>
        public static SvgRasterizer Shared { get; } = new SvgRasterizer();

        private const float Dpi = 96.0f;

        public void RenderToPng(IUrl svgFile, IUrl pngFile)
            => RenderToPng(LoadDocument(svgFile), pngFile);

        public void RenderToPng(XmlDocument svgDoc, IUrl pngFile)
        {
            // Preprocessing rewrites the caller's XmlDocument in place, so a document passed in
            // here comes back altered.
            SvgSkiaPreprocessor.PreprocessSVG(svgDoc);

            using var svg = LoadSvg(svgDoc);

            var drawable = GetDrawablePicture(svg);
            var bounds = drawable.CullRect;

            // The canvas takes the picture's cull size truncated to whole pixels, so 100.7 by 50.2
            // gives 100 by 50.
            using var surface = SKSurface.Create(new SKImageInfo(
                (int)bounds.Width,
                (int)bounds.Height,
                svg.Settings.ColorType,
                svg.Settings.AlphaType,
                SKColorSpace.CreateSrgb()));

            // https://skia.org/docs/user/coordinates/
            var paint = new SKPaint()
            {
                IsAntialias = true,
                // SubpixelText, LcdRenderText, TextEncoding and TextAlign left SKPaint in SkiaSharp 3 (SKFont's now).
            };
            using (paint)
            {
                surface.Canvas.DrawPicture(drawable, paint);
            }

            using var image = surface.Snapshot();
            using var data = image.Encode(SKEncodedImageFormat.Png, 100);

            CreateDirectory(pngFile);
            // AddResolution splices a pHYs chunk into the encoded bytes before they reach disk.
            File.WriteAllBytes(pngFile.ToFileSystemPath(), AddResolution(data.ToArray()));
        }

        public bool RenderToPdf(IUrl svgFile, IUrl pdfFile)
            => RenderToPdf(LoadDocument(svgFile), pdfFile);

        public bool RenderToPdf(XmlDocument svgDoc, IUrl pdfFile)
        {
            SvgSkiaPreprocessor.PreprocessSVG(svgDoc);

            using var svg = LoadSvg(svgDoc);
            var picture = svg.Picture;

            // Unlike the PNG and bitmap paths, an empty picture here yields false rather than an
            // exception.
            if (picture is null)
                return false;

            var cullRect = picture.CullRect;
            float width = cullRect.Width;
            float height = cullRect.Height;

            // NaN is tested separately because it fails the <= 0 comparison and would otherwise
            // pass.
            if (width <= 0 || height <= 0 || float.IsNaN(width) || float.IsNaN(height))
                return false;

            CreateDirectory(pdfFile);
            using var stream = new SKFileWStream(pdfFile.ToFileSystemPath());
            using var document = SKDocument.CreatePdf(stream);

            if (document is null)
                return false;

            var canvas = document.BeginPage(width, height);

            if (canvas is null)
                return false;

            canvas.DrawPicture(picture);
            document.EndPage();

            return File.Exists(pdfFile.ToFileSystemPath());
        }

        public Bitmap RenderToBitmap(IUrl svgFile, int width, int height)
        {
            var doc = LoadDocument(svgFile);

            SvgSkiaPreprocessor.PreprocessSVG(doc);

            using var svg = LoadSvg(doc);
            using var surface = SKSurface.Create(new SKImageInfo(
                width,
                height,
                SKColorType.Bgra8888,
                SKAlphaType.Premul));

            var drawable = GetDrawablePicture(svg);
            var bounds = drawable.CullRect;

            // The scale fits the picture inside the target: for a 200 by 100 target and 50 by 50
            // bounds, min(4, 2) gives 2, so the drawing becomes 100 by 100.
            var uniformScale = Math.Min(width / bounds.Width, height / bounds.Height);

            var canvas = surface.Canvas;

            // https://skia.org/docs/user/coordinates/
            canvas.Clear(SKColors.Transparent);
            // Read bottom-up, the transforms first move the bounds' corner to the origin, then
            // scale, then centre; in the example above the offset is (200 - 100) / 2 = 50 across
            // and 0 down.
            canvas.Translate(
                (width - bounds.Width * uniformScale) / 2,
                (height - bounds.Height * uniformScale) / 2);
            canvas.Scale(uniformScale);
            canvas.Translate(-bounds.Left, -bounds.Top);

            canvas.DrawPicture(drawable);

            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            var bitmapData = bitmap.LockBits(
                new Rectangle(0, 0, width, height),
                ImageLockMode.WriteOnly,
                PixelFormat.Format32bppArgb);

            // Reading the pixels as unpremultiplied BGRA converts the premultiplied surface into
            // the straight-alpha layout that Format32bppArgb expects.
            try
            {
                // https://stackoverflow.com/a/61295040
                surface.ReadPixels(
                    new SKImageInfo(width, height, SKColorType.Bgra8888, SKAlphaType.Unpremul),
                    bitmapData.Scan0,
                    bitmapData.Stride,
                    0,
                    0);
            }
            finally
            {
                bitmap.UnlockBits(bitmapData);
            }

            return bitmap;
        }

        private static XmlDocument LoadDocument(IUrl svgFile)
        {
            var doc = new XmlDocument();
            doc.Load(svgFile.ToFileSystemPath());
            return doc;
        }

        private static SKSvg LoadSvg(XmlDocument svgDoc)
        {
            // SKSvg.Load() requires a (SVG) stream
            using var stream = new MemoryStream();
            svgDoc.Save(stream);
            // Saving leaves the stream positioned at its end, and rewinding lets SKSvg read the
            // document from the start.
            stream.Position = 0;

            var svg = new SKSvg();
            svg.Load(stream);
            return svg;
        }

        /// <summary>
        /// The PNG and bitmap paths share this check: a missing picture, or one under one unit wide
        /// or high, throws, and the negated comparisons also reject NaN sizes.
        /// </summary>
        private static SKPicture GetDrawablePicture(SKSvg svg)
        {
            var picture = svg.Picture;

            // This is the only way to check if SKPicture is empty: https://stackoverflow.com/a/55369875
            bool hasNothingToDraw = picture is null
                || !(picture.CullRect.Width >= 1)
                || !(picture.CullRect.Height >= 1);

            if (hasNothingToDraw)
                throw new InvalidDataException("The SVG has nothing to draw.");

            return picture;
        }

        private static void CreateDirectory(IUrl file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file.ToFileSystemPath()));
        }

        /// <summary>
        /// An 8-byte signature plus the 25-byte IHDR chunk fill the first 33 bytes, so the new
        /// 21-byte pHYs chunk (length, type, 9 data bytes, CRC) goes straight after IHDR.
        /// </summary>
        private static byte[] AddResolution(byte[] pngData)
        {
            using var stream = new MemoryStream();

            // Write the PNG header and IHDR chunk
            stream.Write(pngData, 0, 33);

            // Create pHYs chunk
            stream.Write(BitConverter.GetBytes(9).Reverse().ToArray(), 0, 4); // Chunk length.
            stream.Write(Encoding.ASCII.GetBytes("pHYs"), 0, 4); // pHYs

            // 96 / 0.0254 is about 3779.53, which truncates to 3779 pixels per metre.
            int pixelsPerMeter = (int)(Dpi / 0.0254); // Convert DPI to pixels per meter.

            // Reversing the bytes assumes a little-endian host and turns them into PNG's
            // big-endian order.
            stream.Write(BitConverter.GetBytes(pixelsPerMeter).Reverse().ToArray(), 0, 4); // X pixels per unit.
            stream.Write(BitConverter.GetBytes(pixelsPerMeter).Reverse().ToArray(), 0, 4); // Y pixels per unit.
            stream.WriteByte(1); // Unit specifier.

            // Calculate CRC for pHYs chunk.
            uint crc = CalculateCrc(stream.ToArray(), (int)stream.Length - 13, 13);
            // The CRC computed above spans the last 13 bytes written, the type and the nine data
            // bytes, leaving out the length field as PNG chunks require.
            stream.Write(BitConverter.GetBytes(crc).Reverse().ToArray(), 0, 4); // CRC

            // Write the rest of the PNG data.
            stream.Write(pngData, 33, pngData.Length - 33);

            return stream.ToArray();
        }

        // Calculates CRC for a PNG chunk
        private static uint CalculateCrc(byte[] buffer, int offset, int length)
        {
            // This is standard CRC-32: it starts at all ones, processes each byte bit by bit with
            // the reflected polynomial 0xEDB88320, and inverts the result at the end.
            uint crc = 0xFFFFFFFF;

            for (int i = offset; i < offset + length; i++)
            {
                crc = crc ^ buffer[i];
                for (int j = 0; j < 8; j++)
                {
                    crc = (crc & 1) == 1 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }

            return ~crc;
        }
    }

    /// <summary>
    /// SvgRasterizer implements this contract; the PNG and PDF overloads take either a file or an
    /// already parsed document.
    /// </summary>
    public interface ISvgRasterizer
    {
        void RenderToPng(IUrl svgFile, IUrl pngFile);

        void RenderToPng(XmlDocument svgDoc, IUrl pngFile);

        bool RenderToPdf(IUrl svgFile, IUrl pdfFile);

        bool RenderToPdf(XmlDocument svgDoc, IUrl pdfFile);

        Bitmap RenderToBitmap(IUrl svgFile, int width, int height);
    }
}
