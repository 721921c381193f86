namespace TELTATRO.CatapultProjectKit
{
    public abstract partial class ImporterBase
    {
        /// <summary>
        /// Whether the files the import writes name the source they came from (so that they can
        /// be synchronised with it later).
        /// </summary>
        public bool KeepSourceLinks { get; set; }
    }
}
