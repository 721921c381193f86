/*
 * Stack of open structure elements, innermost on top. It finds the current target shape and
 * resolves styles by walking outward. Stack<T> enumerates from the most recently pushed item down,
 * so the nearest ancestor is always seen first.
 */
using System.Collections.Generic;
using System.Drawing;

using Aspose.Slides;

using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.PptxKit
{
    public class PptxStructElementStack : Stack<PptxStructElement>
    {
        public IShape GetCurrentShape()
        {
            // Returns the shape of the innermost element that has one, or null when none does or
            // the stack is empty.
            foreach (var se in this)
            {
                if (se.HasShape)
                {
                    return se.Shape;
                }
            }

            return null;
        }

        public T GetInheritedStyleProperty<T>(IInheritedStyle boxStyle, bool inheritParent, System.Func<IInheritedStyle, T> getProperty, System.Func<T, bool> isPropertySet, T defaultValue = default(T))
        {
            // With inheritParent false, the lookup stays inside the current shape: it runs only
            // when the top entry has no shape, and stops at the first entry that has one. Peek
            // throws on an empty stack unless inheritParent is true.
            if (inheritParent || !this.Peek().HasShape)
            {
                // The boxStyle argument is checked before any stack entry, so the element's own
                // value always wins.
                var value = getProperty.Invoke(boxStyle);

                if (isPropertySet.Invoke(value))
                {
                    return value;
                }

                foreach (var se in this)
                {
                    if (!inheritParent && se.HasShape)
                    {
                        break;
                    }

                    value = getProperty.Invoke(se.BoxStyle);

                    if (isPropertySet.Invoke(value))
                    {
                        return value;
                    }
                }
            }

            return defaultValue;
        }

        public CssDecoration GetUnderline(IInheritedStyle boxStyle)
        {
            // Underline and line-through pass true, so they reach past shape boundaries; a run
            // inside a shape-owning cell still picks up an underline set outside it.
            // Vertical-align and background colour stop at that cell.
            return this.GetInheritedStyleProperty(boxStyle, true, (b) => { return b.Style.TextDecorationUnderline; }, (x) => { return x != CssDecoration.None && x != CssDecoration.Inherit; }, CssDecoration.None);
        }

        public CssDecoration GetLineThrough(IInheritedStyle boxStyle)
        {
            return this.GetInheritedStyleProperty(boxStyle, true, (b) => { return b.Style.TextDecorationLineThrough; }, (x) => { return x != CssDecoration.None && x != CssDecoration.Inherit; }, CssDecoration.None);
        }

        public CssVerticalAlignKeyword GetVerticalAlign(IInheritedStyle boxStyle)
        {
            return this.GetInheritedStyleProperty(boxStyle, false, (b) => { return b.Style.VerticalAlign.Keyword; }, (x) => { return x != CssVerticalAlignKeyword.None && x != CssVerticalAlignKeyword.Inherit; }, CssVerticalAlignKeyword.None);
        }

        public Color GetBackgroundColor(IInheritedStyle boxStyle)
        {
            // A colour counts as set when its alpha is above zero, so fully transparent
            // backgrounds are skipped while walking outward.
            return (Color)this.GetInheritedStyleProperty(boxStyle, false, (b) => { return b.BackgroundColor; }, (x) => { return x.A > 0; }, CssColor.Empty);
        }
    }
}
