// Stands in for AvalonEdit's TextEditor (as TELTATRO.AvalonEditKit carries it): its text, the
// highlighting it is set to and undo/redo of text changes. It shows no editing surface.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TELTATRO.AvalonEditKit.Highlighting;

namespace TELTATRO.AvalonEditKit
{
    public class TextEditor : Control
    {
        public static readonly DependencyProperty SyntaxHighlightingProperty =
            DependencyProperty.Register(nameof(SyntaxHighlighting), typeof(IHighlightingDefinition), typeof(TextEditor));

        private readonly Stack<string> _undo = new Stack<string>();
        private readonly Stack<string> _redo = new Stack<string>();
        private string _text = string.Empty;

        public IHighlightingDefinition SyntaxHighlighting
        {
            get { return (IHighlightingDefinition)GetValue(SyntaxHighlightingProperty); }
            set { SetValue(SyntaxHighlightingProperty, value); }
        }

        /// <summary>
        /// Setting the text is one undoable change.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                value = value ?? string.Empty;
                if (value == _text)
                    return;
                _undo.Push(_text);
                _redo.Clear();
                _text = value;
            }
        }

        public bool CanUndo => _undo.Count > 0;

        public bool CanRedo => _redo.Count > 0;

        public bool Undo()
        {
            if (!CanUndo)
                return false;
            _redo.Push(_text);
            _text = _undo.Pop();
            return true;
        }

        public bool Redo()
        {
            if (!CanRedo)
                return false;
            _undo.Push(_text);
            _text = _redo.Pop();
            return true;
        }
    }
}
