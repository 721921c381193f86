// Stand-in for Office.Core (office.dll): the shape kinds and text ranges 021 reads.
using System;

namespace Microsoft.Office.Core
{
    public enum MsoShapeType
    {
        msoAutoShape = 1,
        msoChart = 3,
        msoPicture = 13,
        msoTextBox = 17
    }

    /// <summary>
    /// A run of a shape's text. The stand-in's workbooks have no shapes, so none is ever made from
    /// a workbook.
    /// </summary>
    public class TextRange2
    {
        private readonly string mText;

        public TextRange2(string text)
        {
            mText = text ?? string.Empty;
        }

        public int Length => mText.Length;

        /// <summary>
        /// The characters from start (1-based) of the given length; -1, -1 is the whole text.
        /// </summary>
        public TextRange2 this[int start, int length]
        {
            get
            {
                if (start < 1 || length < 0)
                    return this;
                int from = Math.Min(start - 1, mText.Length);
                return new TextRange2(mText.Substring(from, Math.Min(length, mText.Length - from)));
            }
        }

        public void Select()
        {
        }

        public void Copy()
        {
            throw new NotSupportedException("The Excel stand-in has no clipboard.");
        }
    }

    public class TextFrame2
    {
        public TextRange2 TextRange { get; set; } = new TextRange2(string.Empty);
    }
}
