namespace TELTATRO.MsWordAsposeKit
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using TELTATRO.CommonInterfacesKit.Translation;
    using TELTATRO.TextUtilitiesKit;
    using Aspose.Words;
    using Aspose.Words.Fields;
    using Font = Aspose.Words.Font;

    public partial class MsWordAsposeWrapper
    {
        /// <summary>
        /// Turns one paragraph into a translation unit: the text of its own runs, with a tag for
        /// each formatting change (see GetRunStylesAndText), while each run's text in the document
        /// is replaced by the unit's id. Field codes are not translated and stay as they are; a
        /// field's result is enclosed in field tags (&lt;field fieldId="n"&gt;, n counting the
        /// paragraph's field starts), which ReplacementText and MoveOpenFieldTag read to put the
        /// translated result back into its field. A paragraph without text gives no unit.
        /// </summary>
        private void ProcessParagraph(ref bool lastTagInsert, ref bool lastIsExcluded, Paragraph para, IList<int> runsFound, IList<object> resultStrings, string kIDFormatString, ref FieldType currentFieldType, List<string> d2hLinksText, CreateUnit create)
        {
            Font paraFont = null;
            Color paraColor = Color.FromKnownColor(KnownColor.Window);
            Color paraHighlight = Color.Tomato;
            double paraSize = 0;
            var paraText = new StringBuilder();
            var tokens = new List<ITagToken>();
            var styles = new List<string>();
            var nodesWithoutStyling = new List<Node>();
            int id = 1;
            int runId = 0;
            int hiddentextId = 1;
            bool inFieldCode = false;
            bool wholeParaHidden = true;
            Node lastRun = null;
            // Each open field's tag: placed (Location set) once its result begins.
            var fieldTags = new Stack<ITagToken>();
            int fieldId = 0;
            int resultsCount = resultStrings.Count - mResultsPlaceholdersCount;

            foreach (Node curNode in para.GetChildNodes(NodeType.Any, true))
            {
                // Runs of nested paragraphs (footnotes, comments) belong to those paragraphs.
                if (curNode.ParentNode != null && curNode.ParentNode.NodeType == NodeType.Paragraph && curNode.ParentNode != para)
                {
                    continue;
                }

                if (curNode is FieldStart fieldStart)
                {
                    currentFieldType = fieldStart.FieldType;
                    inFieldCode = true;
                    fieldTags.Push(new TagToken(-1, "<field fieldId=\"" + fieldId++ + "\">", TagType.Open, 0));
                }
                else if (curNode is FieldSeparator || curNode is FieldEnd)
                {
                    inFieldCode = false;
                    currentFieldType = 0;
                    ITagToken fieldTag = fieldTags.Count > 0 ? fieldTags.Pop() : null;
                    if (fieldTag != null && curNode is FieldSeparator)
                    {
                        // The result begins: its open tag (a field that ends in another paragraph
                        // loses it in CheckBalancedTags).
                        fieldTag = new TagToken(paraText.Length, fieldTag.Content, TagType.Open, id++);
                        tokens.Add(fieldTag);
                        paraText.Append(TagHelpers.StartMarker);
                        fieldTags.Push(fieldTag);
                    }
                    else if (fieldTag != null && fieldTag.Location >= 0 && fieldTag.Location == paraText.Length - 1)
                    {
                        // An empty result keeps no tags.
                        tokens.Remove(fieldTag);
                        paraText.Length--;
                    }
                    else if (fieldTag != null && fieldTag.Location >= 0)
                    {
                        tokens.Add(TagToken.CreateBalancedToken(fieldTag));
                        paraText.Append(TagHelpers.EndMarker);
                    }
                }
                else if (curNode is Run run)
                {
                    // Run ids count the paragraph's own runs from 1, as ReplacementText reads them.
                    runId++;
                    if (inFieldCode || string.IsNullOrEmpty(run.Text))
                    {
                        continue;
                    }

                    wholeParaHidden &= run.Font.Hidden;
                    lastRun = run;
                    GetRunStylesAndText(run, para, ref paraFont, null, paraText, tokens, ref id, ref paraColor, ref paraHighlight, ref paraSize, null, styles, runId, resultsCount, kIDFormatString, ref lastTagInsert, nodesWithoutStyling);
                }
            }

            runsFound.Add(runId);
            if (lastRun == null || string.IsNullOrEmpty(paraText.ToString().Trim()))
            {
                return;
            }

            int countBefore = resultStrings.Count;
            AddToResults(resultStrings, paraText, tokens, lastRun, wholeParaHidden, d2hLinksText, ref runId, ref hiddentextId, ref id, ref lastTagInsert, create);
            lastIsExcluded = resultStrings.Count == countBefore;
        }

        /// <summary>
        /// The formatting of each field's result runs, field by field, so that it can be put back
        /// after the fields are updated.
        /// </summary>
        private List<List<FontProperties>> GetFieldResultNodeFonts()
        {
            var fonts = new List<List<FontProperties>>();
            foreach (Node node in this.mCurrentDocument.GetChildNodes(NodeType.FieldSeparator, true))
            {
                var fieldFonts = new List<FontProperties>();
                for (Node next = node.NextSibling; next != null && !(next is FieldEnd); next = next.NextSibling)
                {
                    if (next is Aspose.Words.Run run)
                    {
                        fieldFonts.Add(new FontProperties(run.Font));
                    }
                }

                fonts.Add(fieldFonts);
            }

            return fonts;
        }

        /// <summary>
        /// Puts back the formatting read by GetFieldResultNodeFonts, run by run, on fields that
        /// still have as many result runs; the last font read covers any further runs.
        /// </summary>
        private void RestoreFieldResultNodeFonts(List<List<FontProperties>> runProps)
        {
            int field = 0;
            foreach (Node node in this.mCurrentDocument.GetChildNodes(NodeType.FieldSeparator, true))
            {
                if (field >= runProps.Count)
                {
                    break;
                }

                List<FontProperties> fieldFonts = runProps[field++];
                int index = 0;
                for (Node next = node.NextSibling; next != null && !(next is FieldEnd) && fieldFonts.Count > 0; next = next.NextSibling)
                {
                    if (next is Aspose.Words.Run run)
                    {
                        CopyFontProps(run.Font, fieldFonts[System.Math.Min(index++, fieldFonts.Count - 1)]);
                    }
                }
            }
        }
    }
}
