/*
 * Holds the file-extension lists used across the program as ';'-separated strings of extensions
 * without leading dots, the same format that Url.HasExtensionIn accepts. Most properties return a
 * fixed literal. The rest build their value with Union from other properties, so a change to a
 * base list such as HtmlFile or Snippet carries into every list built from it. Union values are
 * rebuilt on each read, with duplicates dropped and first-seen order kept.
 */
using System.Collections.Generic;

namespace TELTATRO.CorePcl
{
    public static class FileExtensions
    {
        public static string FlareProject => "flprj;blprj";
        public static string TargetFile => "fltar";

        /// <summary>
        /// Union(HtmlFile, Snippet) yields "htm;html;flsnp;mcsnp".
        /// </summary>
        public static string ReviewableFiles => Union(HtmlFile, Snippet);

        public static string HtmFile
        {
            get { return "htm"; }
        }

        public static string HtmlFile
        {
            get { return "htm;html"; }
        }

        public static string ESSupportedFormats
        {
            // Combined value is the three XML-style extensions followed by the twelve non-XML
            // ones; no entry repeats, so nothing is dropped.
            get { return Union(ESSupportedXmlFormats, ESSupportedNonXmlFormats); }
        }

        public static string ESSupportedXmlFormats
        {
            get { return "htm;html;xml"; }
        }

        public static string ESSupportedNonXmlFormats
        {
            get { return "doc;docx;epub;odf;odt;pdf;ppt;pptx;rtf;txt;xls;xlsx"; }
        }

        public static string DocToHelpXmlTopics
        {
            get { return "xml;htm;html"; }
        }

        public static string DitaFile
        {
            get { return "dita"; }
        }

        public static string Dictionary
        {
            get { return "mcdic"; }
        }

        public static string IgnoredWords
        {
            get { return "mcign"; }
        }

        public static string Snippet
        {
            get { return "flsnp;mcsnp"; }
        }

        public static string MicroContent
        {
            get { return "flmco"; }
        }

        public static string MasterPage
        {
            get { return "flmsp"; }
        }

        public static string PageLayout
        {
            get { return "flpgl;mcpgl"; }
        }


        public static string Pdf
        {
            get { return "pdf"; }
        }

        public static string Image
        {
            // Raster list first, then "svg;ps;eps;pdf"; "pdf" is therefore also an image here, as
            // well as being listed on its own by Pdf.
            get { return Union(NonVectorImageExtensionList, NonNativeVector); }
        }

        public static string NonVectorImageExtensionList
        {
            get { return "png;bmp;jpg;jpeg;tif;tiff;gif;swd;emf;wmf;xaml;xps;exps;hdp;wdp;dib"; }
        }

        public static string MetaioSupportedImageExtensionList
        {
            get { return "png;bmp;jpg;jpeg;gif;"; }
        }

        public static string Tiff
        {
            get { return "tif;tiff"; }
        }

        public static string WebSafeImageExtensionList
        {
            get { return "png;jpg;jpeg;gif"; }
        }

        public static string NonNativeVector
        {
            get { return "svg;ps;eps;pdf"; }
        }

        public static string StyleSheet
        {
            get { return "css"; }
        }

        public static string Audio
        {
            get { return "ecsnd"; }
        }

        public static string WebM
        {
            get { return "webm"; }
        }

        public static string H264
        {
            get { return "avi;mp4;m4v"; }
        }

        public static string HTML5Video
        {
            // Yields "webm;ogg;ogv;oga;ogx;spx;opus;avi;mp4;m4v" in that order.
            get { return Union(WebM, Ogg, H264); }
        }

        public static string Ogg
        {
            get { return "ogg;ogv;oga;ogx;spx;opus"; }
        }

        public static string Multimedia
        {
            // Duplicates across the parts are dropped. Quicktime already adds "mp4" and
            // WindowsMultimedia already adds "avi", so from HTML5Video only webm, the Ogg entries
            // and "m4v" are new.
            get { return Union(WindowsMultimedia, Flash, Quicktime, HTML5Video, Model3D); }
        }

        public static string MultimediaContributor
        {
            get { return Union(WindowsMultimedia, Flash, Quicktime); }
        }

        public static string Model3D
        {
            get { return "u3d"; }
        }

        public static string WindowsMultimedia
        {
            // "wma" appears in WindowsMedia and WindowsAudio, and "wmv" in WindowsMedia and
            // WindowsVideo; each is kept once, at its WindowsMedia position, because Union keeps
            // the first occurrence.
            get { return Union(WindowsMedia, MediaPlaylist, MIDI, Movie, WindowsAudio, WindowsVideo); }
        }

        public static string Flash
        {
            get { return "swf"; }
        }

        public static string WindowsMedia
        {
            get { return "asf;wm;wma;wmv"; }
        }

        public static string MediaPlaylist
        {
            get { return "asx;wax;wvx;wmx"; }
        }

        public static string MIDI
        {
            get { return "mid;midi"; }
        }

        public static string Movie
        {
            get { return "mpeg;mpg;mpa;mpe"; }
        }

        public static string WindowsAudio
        {
            get { return "wav;au;wma;mp3"; }
        }

        public static string WindowsVideo
        {
            get { return "avi;wmv"; }
        }


        public static string Quicktime
        {
            get { return "mov;qt;mp4"; }
        }

        public static string Contribution
        {
            get { return "mcco;mccot"; }
        }

        /// <summary>
        /// Can contain Flare, Blaze or Lingo reviews.
        /// </summary>
        public static string ReviewPackage
        {
            // Yields "fltrev;bltrev;lirev".
            get { return Union(FlareReviewPackage, BlazeReviewPackage, LingoReviewPackage); }
        }

        public static string FlareReviewPackage
        {
            get { return "fltrev"; }
        }

        public static string BlazeReviewPackage
        {
            get { return "bltrev"; }
        }

        public static string LingoReviewPackage
        {
            get { return "lirev"; }
        }

        public static string XEditDocument
        {
            get { return "mcdoc;mcdoct"; }
        }


        public static string MimicMovie
        {
            get { return "mimov"; }
        }

        public static string XEdit
        {
            // Concatenates the contribution, review-package and document lists; none of their
            // entries overlap.
            get { return Union(Contribution, ReviewPackage, XEditDocument); }
        }

        public static string XhtmlFile
        {
            // Union accepts raw literals as well as properties, so "xhtml" leads the result:
            // "xhtml;htm;html;flsnp;mcsnp;flmsp".
            get { return Union("xhtml", HtmlFile, Snippet, MasterPage); }
        }

        public static string TemplateDocument
        {
            get { return "mcdoct;mccot;mcpglt;mcpresst;epubt;"; }
        }

        public static string MimicProject
        {
            get { return "miprj"; }
        }

        public static string HelpSystem
        {
            get { return "chm;mchelp;mcwebhelp"; }
        }

        public static string EPUB
        {
            get { return "epub"; }
        }

        public static string BOMFiles
        {
            // A single argument still goes through the parse-and-join round trip, which trims
            // items and drops any repeats, leaving this literal unchanged.
            get { return Union("xhtml;html;htm;xml;css;js"); }
        }


        public static string ConditionTagSet
        {
            get { return "flcts"; }
        }

        public static string VariableSet
        {
            get { return "flvar;mcvar"; }
        }

        public static string JavaScript
        {
            get { return "js"; }
        }

        public static string Razor
        {
            get { return "cshtml"; }
        }

        /// <summary>
        /// Takes a variable number of semicolon-delimited strings and combines them in a single semicolon-delimited string,
        /// with no duplicates
        /// </summary>
        /// <param name="fileExtensions"></param>
        /// <returns></returns>
        public static string Union(params string[] fileExtensions)
        {
            // The result list is created with ';' as its delimiter, which is the separator its
            // ToString later uses when joining.
            StringList extensions = new StringList(';');

            foreach (string fileExtension in fileExtensions)
            {
                // Each argument is parsed by the one-string StringList constructor: a null or
                // empty argument adds nothing, and anything else is split on ';' with each item
                // trimmed. AddUnique compares with exact, case-sensitive string equality, so "htm"
                // and "HTM" would both be kept.
                extensions.AddUnique(new StringList(fileExtension));
            }

            // Joins the items with ';'; with no arguments the list is empty and an empty string is
            // returned.
            return extensions.ToString();
        }
    }
}
