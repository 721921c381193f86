/*
 * Builds output files straight from the command line. Pptx lays out each topic and hands the
 * layouts to a BoxLayoutPptxSaver configured from a target document. Svg renders a picture either
 * through SvgManager to a bitmap of a given size, or through the shared SvgRasterizer to PNG or
 * PDF. Each command returns 1 when the saver's ExecContext collected exceptions or the PDF was not
 * written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.SvgKit;
using TELTATRO.XmlTextKit;
using TELTATRO.XmlTextPptxKit;

namespace Cli.Catapult
{
    /// <summary>
    /// The output writers: a PowerPoint file from laid-out topics (022 through 031), SVG pictures
    /// rendered (009), and Word documents (006).
    /// </summary>
    public partial class Program
    {
        private void AddWriterCommands()
        {
            _commands.Add(new Command("pptx", "pptx <topic>... <out.pptx> [--target <file.fltar>] [Title=<t> Author=<a> ...]",
                S.Get(1400, "Writes topics as a PowerPoint presentation, one slide per page, with the target's document properties."), WritePptxAsync));
            _commands.Add(new Command("svg", "svg <file.svg> <out.png|out.pdf> [--width W --height H]",
                S.Get(1401, "Renders an SVG file to PNG or PDF (with --width and --height, to a bitmap of that size saved as PNG)."), RenderSvgAsync));
        }

        /// <summary>
        /// As a PowerPoint target's build does it: each topic laid out, the saver loaded with the
        /// target's settings, one topic saved alone or several into one package.
        /// </summary>
        private Task<int> WritePptxAsync(string[] args, CancellationToken cancellationToken)
        {
            // ParseArguments fills the --target entry and the property list and returns the
            // remaining arguments. The last of these is the output and the others are topics, so
            // at least two are needed.
            var options = new Dictionary<string, string> { ["--target"] = null };
            var properties = new List<KeyValuePair<string, string>>();
            var files = ParseArguments(args, options, properties);
            string target = options["--target"];
            if (files.Count < 2)
                throw new CommandException(S.Get(1402, "Usage: catapult pptx <topic>... <out.pptx> [--target <file.fltar>] [Title=<t> Author=<a> ...]"));

            var targetDocument = new XmlDocument();
            // Without --target, a bare CatapultTarget of type MsPowerPoint is used, so
            // LoadTargetSettings always gets an element.
            if (target != null)
                targetDocument.Load(target);
            else
                targetDocument.LoadXml("<CatapultTarget Type=\"MsPowerPoint\" />");
            // Command-line properties become attributes of DocumentProperties, which is created if
            // the target lacks it. A property the target file already sets is overwritten, so
            // Title=Q3 replaces its Title attribute.
            var propertiesNode = targetDocument.DocumentElement["DocumentProperties"] ?? targetDocument.DocumentElement.AppendChild(targetDocument.CreateElement("DocumentProperties"));
            foreach (var property in properties)
                ((XmlElement)propertiesNode).SetAttribute(property.Key, property.Value);

            var application = Application.Shared ?? new Application();
            var execContext = new ExecContext();
            // The saver reports into execContext, and any exception collected there makes the
            // command return 1.
            var saver = new BoxLayoutPptxSaver { ExecContext = execContext };
            saver.LoadTargetSettings(targetDocument.DocumentElement);
            var output = new Url(Path.GetFullPath(files[files.Count - 1]));
            // ToList loads and lays out every topic, in compiler mode with default layout
            // settings, before anything is saved; a topic that fails to load therefore stops the
            // command before output starts.
            var layouts = files.Take(files.Count - 1).Select(file =>
            {
                var document = new BoxDocument(BoxDocument.Mode.Compiler);
                document.Load(new Url(Path.GetFullPath(file)));
                return document.GetLayout(new BoxLayoutSettings());
            }).ToList();
            // A single topic is saved on its own. Several go into one package, each adding its
            // pages and then itself, and EndPackage runs in finally so the package is ended even
            // when adding one fails.
            if (layouts.Count == 1)
                saver.Save(layouts[0], output);
            else
            {
                try
                {
                    saver.StartPackage(output);
                    foreach (var layout in layouts)
                    {
                        saver.AddPages(layout);
                        saver.Add(layout);
                    }
                }
                finally
                {
                    saver.EndPackage();
                }
            }
            // The slide count is the sum of page counts, one slide per page.
            Console.WriteLine(string.Format(S.Get(1403, "Wrote {0} slide(s) to {1}"), layouts.Sum(l => l.PageCount), output.ToFileSystemPath()));
            return Task.FromResult(execContext.Exceptions.Count == 0 ? 0 : 1);
        }

        private Task<int> RenderSvgAsync(string[] args, CancellationToken cancellationToken)
        {
            var files = new List<string>();
            int width = 0, height = 0;
            // --width and --height take the next argument, parsed with int.Parse, so a non-number
            // throws. A flag with nothing after it is taken as a file and fails the count check
            // below.
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--width" && i + 1 < args.Length)
                    width = int.Parse(args[++i]);
                else if (args[i] == "--height" && i + 1 < args.Length)
                    height = int.Parse(args[++i]);
                else
                    files.Add(args[i]);
            }
            // Width and height must be given together and both be positive, and a sized render
            // must go to PNG. For example, --width 200 alone, or a size together with out.pdf, is
            // a usage error.
            if (files.Count != 2 || (width > 0) != (height > 0) || !new Url(Path.GetFullPath(files[1])).HasExtensionIn(width > 0 ? "png" : "png;pdf"))
                throw new CommandException(S.Get(1404, "Usage: catapult svg <file.svg> <out.png|out.pdf> [--width W --height H]"));
            var svg = new Url(Path.GetFullPath(files[0]));
            var output = new Url(Path.GetFullPath(files[1]));
            if (width > 0)
            {
                // The host's loader: a bitmap of the size asked for, here saved as PNG.
                using (var bitmap = new SvgManager().LoadSvg(svg, width, height))
                    bitmap.Save(output.ToFileSystemPath(), System.Drawing.Imaging.ImageFormat.Png);
            }
            else if (output.HasExtensionIn("pdf"))
            {
                // RenderToPdf reports failure by returning false, which ends the command with 1.
                if (!SvgRasterizer.Shared.RenderToPdf(svg, output))
                {
                    Console.Error.WriteLine(S.Get(1405, "The PDF was not written."));
                    return Task.FromResult(1);
                }
            }
            else
                SvgRasterizer.Shared.RenderToPng(svg, output);
            Console.WriteLine(string.Format(S.Get(1406, "Wrote {0}"), output.ToFileSystemPath()));
            return Task.FromResult(0);
        }
    }
}
