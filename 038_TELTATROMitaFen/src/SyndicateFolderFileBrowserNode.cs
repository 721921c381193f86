/*
 * Browser node for one folder, labelled with the name of the Folder held in its Url's Tag. A Tag
 * of another type makes the cast throw.
 */
using TELTATRO.FileBrowserKit;

namespace TELTATRO.MitaFen
{
    public class SyndicateFolderFileBrowserNode : GenericFileBrowserNode
    {
        public TELTATRO.MitaFen.Folder Folder => (TELTATRO.MitaFen.Folder)Url.Tag;

        protected override void InitText()
        {
            Text = Folder.Name;
        }
    }
}
