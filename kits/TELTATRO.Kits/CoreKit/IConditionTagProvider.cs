using System.Drawing;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Where a condition-tag editor gets its tags ("Set.Tag"), their colours and the condition
    /// tag set files they come from.
    /// </summary>
    public interface IConditionTagProvider
    {
        StringList GetConditionTags();

        Color GetConditionTagBackgroundColor(string longname);

        bool GetConditionTagDefaultState(string longname);

        IUrl ConditionTagSetFolder { get; }

        UrlList CollectConditionTagSets();
    }
}
