namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The settings of an import of HTML pages, shared by the kinds whose sources are web pages.
    /// </summary>
    public class CatapultImportHtmlFile : CatapultImportFile
    {
        public CatapultImportHtmlFile()
        {
        }

        public CatapultImportHtmlFile(CatapultProject project) : base(project)
        {
        }

        /// <summary>
        /// Whether the pages that the imported pages link to are imported too, and the links
        /// between imported pages made links between their topics.
        /// </summary>
        [ImportSetting]
        public bool ImportLinkedHtmlFiles { get; set; } = true;
    }
}
