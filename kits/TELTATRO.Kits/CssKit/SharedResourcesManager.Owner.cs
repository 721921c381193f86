namespace TELTATRO.CssKit
{
    public partial class SharedResourcesManager
    {
        public SharedResourcesManager()
        {
        }

        /// <summary>
        /// A manager whose fonts serve one owner (a project, an exporter).
        /// </summary>
        public SharedResourcesManager(object owner)
        {
            Owner = owner;
        }

        public object Owner { get; }
    }
}
