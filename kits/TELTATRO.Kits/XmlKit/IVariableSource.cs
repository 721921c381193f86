using System.Collections.Generic;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// Where variables are looked up by long name ("Set.Name"): a project, a target, a snippet's
    /// overrides.
    /// </summary>
    public interface IVariableSource
    {
        VariableDefinition LookupVariable(string longName);

        UrlList CollectVariableSets();

        IUrl VariableSetFolder { get; }
    }

    /// <summary>
    /// An editor that knows the variables of what it edits (long name, definition) and expands
    /// "[%=Set.Name%]" tokens in a text.
    /// </summary>
    public interface IVariableSetProvider
    {
        IDictionary<string, string> GetVariables();

        string ProcessVariableText(string text, XmlNode node, IUrl url, HashSet<string> processedVariables);
    }

    /// <summary>
    /// Variables of a parent source with some of them overridden (a target's or a snippet's
    /// overrides).
    /// </summary>
    public class VariableOverrideSource : IVariableSource
    {
        public VariableOverrideSource(IVariableSource parentSource, VariableSet overrideSet)
        {
            ParentSource = parentSource;
            OverrideSet = overrideSet ?? new VariableSet();
        }

        public IVariableSource ParentSource { get; }

        public VariableSet OverrideSet { get; }

        public VariableDefinition LookupVariable(string longName)
        {
            return OverrideSet.Lookup(longName) ?? ParentSource?.LookupVariable(longName);
        }

        public UrlList CollectVariableSets()
        {
            return ParentSource?.CollectVariableSets();
        }

        public IUrl VariableSetFolder => ParentSource?.VariableSetFolder;
    }
}
