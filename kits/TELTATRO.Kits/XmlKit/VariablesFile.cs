using System;
using System.Linq;
using System.Xml;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// A variable set file (Project/VariableSets/Name.flvar):
    /// &lt;CatapultVariableSet&gt;&lt;Variable Name="ProductName" Comment="..."&gt;Orchard&lt;/Variable&gt;
    /// ...&lt;/CatapultVariableSet&gt;; a date/time variable carries Type="DateTime" (or
    /// CreatedDateTime, ModifiedDateTime) and its format as definition. A name given twice has
    /// several definitions.
    /// </summary>
    public class VariablesFile : CatapultFile
    {
        /// <summary>
        /// The name shown for the set; the file's name when not set.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The set's name in long variable names; the file's name when not set.
        /// </summary>
        public string SetName { get; set; }

        public VariableSet VariableSet { get; private set; } = new VariableSet();

        protected override string RootNodeName => "CatapultVariableSet";

        public override void Load(IUrl url)
        {
            base.Load(url);
            string fileName = url.ToUrl().NameWithoutExtension;
            Name = Name ?? fileName;
            VariableSet = new VariableSet { SetName = SetName ?? fileName };
            foreach (XmlElement variable in Document.DocumentElement.SelectNodes("Variable").Cast<XmlElement>())
            {
                Enum.TryParse(variable.GetAttribute("Type"), out VariableType type);
                VariableSet.Define(variable.GetAttribute("Name"), variable.InnerText, variable.HasAttribute("Comment") ? variable.GetAttribute("Comment") : null, type, variable);
            }
        }
    }
}
