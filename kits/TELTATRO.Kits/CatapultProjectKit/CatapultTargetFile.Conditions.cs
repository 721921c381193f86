using System.Xml;
using TELTATRO.XmlKit;

namespace TELTATRO.CatapultProjectKit
{
    public partial class CatapultTargetFile
    {
        /// <summary>
        /// The condition expression of the target whose root element is given
        /// ("include[...], exclude[...]"); empty when it has none.
        /// </summary>
        public string GetConditionalExpression(XmlNode root)
        {
            return XmlNodeWrapper.GetAttributeString(root, "ConditionTagExpression") ?? string.Empty;
        }

        /// <summary>
        /// Whether the output's file names have their spaces replaced by underscores.
        /// </summary>
        public bool ReplaceSpacesWithUnderscores => XmlNodeWrapper.GetAttributeBool(XmlRoot, "ReplaceSpacesWithUnderscores", false);
    }
}
