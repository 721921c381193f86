using System.Collections.Generic;
using System.Drawing;
using TELTATRO.CoreKit;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// What the Excel importer asks of a workbook, whichever program reads it (Excel through COM,
    /// or a workbook library): the SpreadsheetML 2003 conversion, the sheet names, charts and
    /// equations, table styles and number formats (sheet, then 1-based row and column).
    /// </summary>
    public interface IMsExcelWrapper
    {
        bool IsMinimumVersionInstalled { get; }
        void SaveToXml(IUrl sourceUrl, IUrl targetUrl);
        List<string> GetWorksheetNames(IUrl wbook);
        List<MsExcelShapeData> GetShapesData(IUrl wbUrl, MsExcelShapeTypes type, MsExcelShapeStorageTypes format);
        List<MsExcelTableData> GetTablesData(IUrl wbUrl);
        Dictionary<string, Dictionary<int, Dictionary<int, string>>> GetTablesFormats(IUrl wbUrl);
    }

    /// <summary>
    /// A job object that logs to a context and keeps its last failure.
    /// </summary>
    public interface IController
    {
        ExecContext ExecContext { get; set; }
        System.Exception LastException { get; }
        string LastExceptionString { get; }
    }

    public enum MsExcelShapeTypes
    {
        Chart,
        Equation
    }

    /// <summary>
    /// How a shape is stored; the image kinds in the order of the wrappers' OpaqueImageTypes
    /// (BMP, GIF, PNG, JPEG, EPS, TIFF), then MathML text.
    /// </summary>
    public enum MsExcelShapeStorageTypes
    {
        ImageBmp,
        ImageGif,
        ImagePng,
        ImageJpg,
        Gmf,
        ImageTiff,
        MathML
    }

    /// <summary>
    /// The parts of a table style (Excel's XlTableStyleElementType).
    /// </summary>
    public enum MsExcelTableStyleItemType
    {
        WholeTable,
        HeaderRow,
        TotalRow,
        FirstColumn,
        LastColumn,
        FirstRowStripe,
        SecondRowStripe,
        FirstColumnStripe,
        SecondColumnStripe,
        FirstHeaderCell,
        LastHeaderCell,
        FirstTotalCell,
        LastTotalCell,
        FirstSubtotalColumn,
        SecondSubtotalColumn,
        ThirdSubtotalColumn,
        FirstSubtotalRow,
        SecondSubtotalRow,
        ThirdSubtotalRow,
        BlankRow,
        FirstColumnSubheading,
        SecondColumnSubheading,
        ThirdColumnSubheading,
        FirstRowSubheading,
        SecondRowSubheading,
        ThirdRowSubheading,
        PageFieldLabels,
        PageFieldValues,
        GrandTotalRow,
        GrandTotalColumn
    }

    /// <summary>
    /// A border of a cell range, numbered as Excel's XlBordersIndex.
    /// </summary>
    public enum MsExcelBorderType
    {
        DiagonalDown = 5,
        DiagonalUp = 6,
        Left = 7,
        Top = 8,
        Bottom = 9,
        Right = 10,
        InsideVertical = 11,
        InsideHorizontal = 12
    }

    /// <summary>
    /// Excel's XlBorderWeight.
    /// </summary>
    public enum MsExcelBorderWeight
    {
        Hairline = 1,
        Thin = 2,
        Medium = -4138,
        Thick = 4
    }

    /// <summary>
    /// Excel's XlLineStyle; a thin line is a continuous one.
    /// </summary>
    public enum MsExcelLineStyle
    {
        None = -4142,
        Continuous = 1,
        Thin = 1,
        Dash = -4115,
        DashDot = 4,
        DashDotDot = 5,
        Dot = -4118,
        Double = -4119,
        SlantDashDot = 13
    }

    /// <summary>
    /// Excel's XlPattern (the fill of a cell).
    /// </summary>
    public enum MsExcelPatternType
    {
        None = -4142,
        Solid = 1,
        Gray50 = -4125,
        Gray75 = -4126,
        Gray25 = -4124,
        Horizontal = -4128,
        Vertical = -4166,
        Down = -4121,
        Up = -4162,
        Checker = 9,
        SemiGray75 = 10,
        LightHorizontal = 11,
        LightVertical = 12,
        LightDown = 13,
        LightUp = 14,
        Grid = 15,
        CrissCross = 16,
        Gray16 = 17,
        Gray8 = 18
    }

    /// <summary>
    /// A chart or equation of a sheet, exported.
    /// </summary>
    public class MsExcelShapeData
    {
        public string Name { get; set; }
        public string ShapeName { get; set; }
        public string Sheet { get; set; }
        public MsExcelShapeStorageTypes ExportType { get; set; }
        public byte[] Data { get; set; }
    }

    public class MsExcelBorderData
    {
        public Color Color { get; set; } = Color.Transparent;
        public Color ThemeColor { get; set; } = Color.Transparent;
        public double TintAndShade { get; set; }
        public MsExcelLineStyle LineStyle { get; set; } = MsExcelLineStyle.None;
        public MsExcelBorderWeight BorderWeight { get; set; } = MsExcelBorderWeight.Hairline;
    }

    /// <summary>
    /// The look of one part of a table style; a part the style does not format has HasFormat
    /// false and transparent colours.
    /// </summary>
    public class MsExcelTableStyleItemData
    {
        public MsExcelTableStyleItemType Type { get; set; }
        public bool HasFormat { get; set; }
        public Color Color { get; set; } = Color.Transparent;
        public double TintAndShade { get; set; }
        public MsExcelPatternType Pattern { get; set; } = MsExcelPatternType.None;
        public Color PatternColor { get; set; } = Color.Transparent;
        public double PatternTintAndShade { get; set; }
        private Dictionary<MsExcelBorderType, MsExcelBorderData> mBorders = WithAllBorders(null);

        /// <summary>
        /// Every border of the part; one it was not given has no line.
        /// </summary>
        public Dictionary<MsExcelBorderType, MsExcelBorderData> Borders
        {
            get { return mBorders; }
            set { mBorders = WithAllBorders(value); }
        }

        private static Dictionary<MsExcelBorderType, MsExcelBorderData> WithAllBorders(Dictionary<MsExcelBorderType, MsExcelBorderData> borders)
        {
            var all = borders == null ? new Dictionary<MsExcelBorderType, MsExcelBorderData>() : new Dictionary<MsExcelBorderType, MsExcelBorderData>(borders);
            foreach (MsExcelBorderType type in System.Enum.GetValues(typeof(MsExcelBorderType)))
            {
                if (!all.ContainsKey(type))
                    all[type] = new MsExcelBorderData();
            }
            return all;
        }
        public Font Font { get; set; }
        public Color FontColor { get; set; } = Color.Transparent;
        public FontStyle FontStyle { get; set; }
        public bool FontSuperscript { get; set; }
        public bool FontSubscript { get; set; }
    }

    /// <summary>
    /// The parts of a table style; a part it does not have reads as an unformatted one.
    /// </summary>
    public class MsExcelTableStyleData
    {
        private readonly Dictionary<MsExcelTableStyleItemType, MsExcelTableStyleItemData> mItems = new Dictionary<MsExcelTableStyleItemType, MsExcelTableStyleItemData>();

        public MsExcelTableStyleItemData this[MsExcelTableStyleItemType type]
        {
            get
            {
                if (!mItems.TryGetValue(type, out var item))
                    mItems[type] = item = new MsExcelTableStyleItemData { Type = type };
                return item;
            }
            set { mItems[type] = value; }
        }
    }

    /// <summary>
    /// A table (or pivot table) style of a workbook and the sheet whose table uses it.
    /// </summary>
    public class MsExcelTableData
    {
        public string Name { get; set; }
        public string OwnerSheet { get; set; }
        public MsExcelTableStyleData StyleData { get; set; } = new MsExcelTableStyleData();
    }
}
