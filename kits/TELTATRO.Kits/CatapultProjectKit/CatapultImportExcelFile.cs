using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The settings of an Excel import: worksheets as topics or snippets (in a folder per workbook
    /// or not), the rows per topic, the first row as a repeated header, hidden rows and columns,
    /// source styles or a table stylesheet, charts (as which image kind), equations, a master
    /// topic for snippets, and the workbooks, sheets, rows and columns left out
    /// (ExclusionFilters: '|'-separated workbook addresses with Worksheets=a,b, or
    /// Worksheet=a&amp;RowNumbers=1,2&amp;ColumnNumbers=3).
    /// </summary>
    public class CatapultImportExcelFile : CatapultImportFile
    {
        public CatapultImportExcelFile()
        {
        }

        public CatapultImportExcelFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "flimpxls";

        public override string ImportType => "MS Excel";

        /// <summary>
        /// The workbooks to import; setting it replaces the list.
        /// </summary>
        public new IUrlList Files
        {
            get { return base.Files; }
            set
            {
                var files = base.Files;
                if (ReferenceEquals(files, value))
                    return;
                files.Clear();
                foreach (var url in value ?? new ObservableUrlList())
                    files.Add(url);
            }
        }

        [ImportSetting]
        public bool SaveWorkbookToFolder { get; set; }

        /// <summary>
        /// "topic" or "snippet".
        /// </summary>
        [ImportSetting]
        public string WorksheetImportType { get; set; } = "topic";

        [ImportSetting]
        public bool LimitRows { get; set; }

        [ImportSetting]
        public int LimitRowsCount { get; set; } = 30;

        [ImportSetting]
        public bool PersistFirstRowAsHeader { get; set; }

        [ImportSetting]
        public bool ImportHiddenRowsColumns { get; set; }

        [ImportSetting]
        public bool PreserveSourceStyles { get; set; } = true;

        [ImportSetting]
        public bool SaveChartsAs { get; set; }

        /// <summary>
        /// The kind the charts are saved as (a MsExcelShapeStorageTypes name).
        /// </summary>
        [ImportSetting]
        public string SaveChartsAsType { get; set; } = "ImagePng";

        [ImportSetting]
        public bool ConvertEquations { get; set; } = true;

        [ImportSetting]
        public bool CreateMasterTopic { get; set; }

        [ImportSetting]
        public bool IncludeWorksheetTitlesAsHeadings { get; set; }

        [ImportSetting]
        public string ExclusionFilters { get; set; } = string.Empty;

        public override void SetDefaults()
        {
            base.SetDefaults();
            KeepSourceLinks = true;
            AutoSync = true;
        }
    }
}
