using System.IO;
using System.Linq;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The project as the publishing destinations read it.
    /// </summary>
    public partial class CatapultProject : ICatapultProject
    {
        public IUrl ConditionTagSetFolder => ProjectDataFolder.AddFolder("ConditionTagSets");

        /// <summary>
        /// The tags of the project's condition tag sets (Project/ConditionTagSets/Set.flcts with
        /// ConditionTag elements) as "Set.Tag".
        /// </summary>
        public StringList GetConditionTags()
        {
            var tags = new StringList();
            foreach (Url file in FileSystem.Shared.CollectFiles(ConditionTagSetFolder, FileTreeOperation.Flat).Where(f => f.HasExtensionIn("flcts")))
            {
                var doc = new XmlDocument();
                doc.Load(file.ToFileSystemPath());
                foreach (XmlElement tag in doc.SelectNodes("//ConditionTag"))
                    tags.Add(file.GetFileName() + "." + tag.GetAttribute("Name"));
            }
            return tags;
        }
    }
}
