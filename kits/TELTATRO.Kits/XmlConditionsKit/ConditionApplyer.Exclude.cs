using System;
using System.Linq;
using System.Xml;

namespace TELTATRO.XmlConditionsKit
{
    public partial class ConditionApplyer
    {
        /// <summary>
        /// Whether the node (a TOC entry, say) is left out by its conditions attribute
        /// ("Conditions" in any case, tags separated by ',' or ';'); a node without tags stays.
        /// </summary>
        public bool Exclude(XmlNode node)
        {
            var attribute = node?.Attributes?.Cast<XmlAttribute>().FirstOrDefault(a => a.LocalName.Equals("conditions", StringComparison.OrdinalIgnoreCase));
            return attribute != null && Exclude(SplitTags(attribute.Value), false);
        }
    }
}
