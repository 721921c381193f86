using System.Xml;
using TELTATRO.CatapultProjectKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlTextKit
{
    public static class SnippetExtensions
    {
        /// <summary>
        /// What inlining a snippet element (TorbeTra:snippetBlock/snippetText src="...") needs:
        /// the snippet file (its src against the content file's folder), the parameters (the
        /// condition expression to apply in it) and the variable source. False when it has no src,
        /// the file is missing, or the element itself is excluded by the conditions.
        /// </summary>
        public static bool TryGetSnippetParams(this CatapultProject project, XmlNode snippetNode, Url contentUrl, ConditionApplyer conditionApplyer, string conditionalExpression, IVariableSource variableSource, out Url url, out string[] parameters, out IVariableSource snippetVariableSource)
        {
            url = null;
            parameters = null;
            snippetVariableSource = variableSource;
            string src = XmlNodeWrapper.GetAttributeString(snippetNode, "src");
            if (string.IsNullOrEmpty(src))
                return false;
            if (conditionApplyer != null && snippetNode is XmlElement element && conditionApplyer.IsExcluded(element))
                return false;
            url = src.StartsWith("/") && project?.BaseUrl != null ? project.BaseUrl.AddFile(src).ToUrl() : contentUrl.ToFolder().AddFile(src).ToUrl();
            if (!url.DoesFileExist())
                return false;
            parameters = new[] { conditionalExpression ?? conditionApplyer?.Expression };
            return true;
        }
    }
}
