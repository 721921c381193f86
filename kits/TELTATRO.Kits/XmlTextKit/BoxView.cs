using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlKit.Extensions;

namespace TELTATRO.XmlTextKit
{
    /// <summary>
    /// The topic editor's view of a document as boxes (one per element), with its selection (the
    /// box the caret is in) and its undoable operations. Multiple-choice questions are
    /// TorbeTra:multipleChoice elements holding a TorbeTra:question (displayed as a table cell)
    /// and TorbeTra:answer elements (displayed as "math"), as the editor's stylesheet or these
    /// defaults give; the quiz commands (LMS commands) edit them.
    /// </summary>
    public class BoxView : IResponder, IResponderController
    {
        public const string MultipleChoiceName = "multipleChoice", QuestionName = "question", AnswerName = "answer";

        private BoxSelection _boxSelection;

        public BoxView(XmlDocument document, CssComputedStylesheet stylesheet = null)
        {
            Document = document;
            Stylesheet = stylesheet;
            _boxSelection = new BoxSelection(document.DocumentElement == null ? null : GetBox(document.DocumentElement));
        }

        /// <summary>
        /// The box view of the topic editor that has the focus, or null.
        /// </summary>
        public static BoxView CurrentBoxView { get; set; }

        public XmlDocument Document { get; }

        public CssComputedStylesheet Stylesheet { get; }

        public IOperationManager OperationManager { get; } = new OperationManager();

        public BoxSelection BoxSelection => _boxSelection;

        public event EventHandler SelectionChanged;

        public IBox GetBox(XmlNode node)
        {
            return node is XmlElement element ? new Box(this, element) : null;
        }

        /// <summary>
        /// Puts the caret in the box.
        /// </summary>
        public void SetSelection(IBox box)
        {
            _boxSelection = new BoxSelection(box);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Makes this the view that has the focus.
        /// </summary>
        public void Focus()
        {
            CurrentBoxView = this;
        }

        /// <summary>
        /// Opens an operation: the changes made until it runs join it, and once it has run the
        /// selection goes where SelectionAfterDo says.
        /// </summary>
        public Operation StartOperation(string name)
        {
            var operation = OperationManager.StartOperation(name);
            operation.Ran += (o, e) =>
            {
                if (OperationManager.CurrentOperation == operation)
                    OperationManager.EndOperation();
                if (operation.SelectionAfterDo is BoxSelection selection)
                    SetSelection(selection.FirstBlockBox);
            };
            return operation;
        }

        /// <summary>
        /// Sets (null removes) an attribute of the product's namespace as an undoable change.
        /// </summary>
        public bool TryRunSetNodeTorbeTraAttributeOperation(XmlNode node, string name, string value, string operationName)
        {
            return TryRunSetNodeAttributeOperation(node, "TorbeTra:" + name, value, operationName);
        }

        /// <summary>
        /// Sets (null removes) an attribute as an undoable change: it joins the open operation,
        /// or runs as an operation of its own.
        /// </summary>
        public bool TryRunSetNodeAttributeOperation(XmlNode node, string name, string value, string operationName)
        {
            if (!(node is XmlElement))
                return false;
            return RunChange(new AttributeChange(node, name, node.GetAttributeString(name), value), operationName);
        }

        #region Quiz commands

        public bool OnInsertMultipleChoiceQuestionCommand(CommandContext cc)
        {
            var block = BoxSelection.FirstBlockBox?.SourceNode;
            return Run(cc, block != null && BoxSelection.PrimaryMultipleChoiceBox == null, () =>
            {
                var question = CreateElement(MultipleChoiceName);
                question.SetAttributeString("TorbeTra:questionID", NewQuestionID());
                question.AppendChild(CreateElement(QuestionName)).AppendChild(CreateParagraph());
                for (int i = 0; i < 2; i++)
                    question.AppendChild(CreateElement(AnswerName)).AppendChild(CreateParagraph());
                var parent = block.ParentNode is XmlElement && block != Document.DocumentElement && block.LocalName != "body" ? block.ParentNode : block;
                return RunChange(new InsertChange(parent, question, parent == block ? null : block), cc.Command.MenuTitle, question);
            });
        }

        public bool OnAddAnswerCommand(CommandContext cc)
        {
            var question = BoxSelection.PrimaryMultipleChoiceBox?.SourceNode;
            return Run(cc, question != null, () =>
            {
                var answer = CreateElement(AnswerName);
                answer.AppendChild(CreateParagraph());
                return RunChange(new InsertChange(question, answer, BoxSelection.PrimaryAnswerBox?.SourceNode ?? question.LastChild), cc.Command.MenuTitle, answer);
            });
        }

        public IResponder GetFirstResponder()
        {
            return this;
        }

        public IResponder GetNextResponder()
        {
            return null;
        }

        public void UpdateUI()
        {
        }

        /// <summary>
        /// Runs the quiz commands; the others are not the box view's.
        /// </summary>
        public bool OnCommand(CommandContext cc)
        {
            var question = BoxSelection.PrimaryMultipleChoiceBox?.SourceNode;
            var answer = BoxSelection.PrimaryAnswerBox?.SourceNode;
            switch (cc.Command)
            {
                case InsertMultipleChoiceQuestionCommand _:
                    return OnInsertMultipleChoiceQuestionCommand(cc);
                case AddAnswerCommand _:
                    return OnAddAnswerCommand(cc);
                case DeleteQuestionCommand _:
                    return Run(cc, question != null, () => RunChange(new RemoveChange(question), cc.Command.MenuTitle, question.ParentNode));
                case GenerateQuestionIDCommand _:
                    return Run(cc, question != null, () => TryRunSetNodeTorbeTraAttributeOperation(question, "questionID", NewQuestionID(), cc.Command.MenuTitle));
                case DeleteAnswerCommand _:
                    return Run(cc, answer != null, () => RunChange(new RemoveChange(answer), cc.Command.MenuTitle, question));
                case MoveAnswerUpCommand _:
                    var previous = answer?.PreviousSibling;
                    return Run(cc, IsAnswer(previous), () => RunChange(new InsertChange(answer.ParentNode, answer, previous, true), cc.Command.MenuTitle, answer));
                case MoveAnswerDownCommand _:
                    var next = answer?.NextSibling;
                    return Run(cc, IsAnswer(next), () => RunChange(new InsertChange(answer.ParentNode, answer, next), cc.Command.MenuTitle, answer));
            }
            return false;
        }

        #endregion

        private static bool Run(CommandContext cc, bool enabled, Func<bool> run)
        {
            if (cc.InUpdate)
            {
                cc.Enabled = enabled;
                return true;
            }
            return enabled && run();
        }

        private bool IsAnswer(XmlNode node)
        {
            return node is XmlElement && GetBox(node).UsedDisplayType == CssDisplayType.math;
        }

        private bool RunChange(Change change, string operationName, XmlNode select = null)
        {
            var operation = OperationManager.CurrentOperation;
            if (operation != null)
            {
                operation.AddChange(change);
                return true;
            }
            operation = StartOperation(operationName);
            operation.AddChange(change);
            if (select != null)
                operation.SelectionAfterDo = new BoxSelection(GetBox(select));
            operation.Run();
            return true;
        }

        private XmlElement CreateElement(string name)
        {
            return Document.CreateElement("TorbeTra", name, XmlDocumentWrapper.TorbeTraURI);
        }

        private XmlElement CreateParagraph()
        {
            return Document.CreateElement("p", Document.DocumentElement.NamespaceURI);
        }

        private string NewQuestionID()
        {
            return Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Puts a node into a parent after a child (before it when asked; at the end for none),
        /// taking it from where it was; undo puts it back.
        /// </summary>
        private class InsertChange : Change
        {
            private readonly XmlNode _parent, _node, _reference;
            private readonly bool _before;
            private XmlNode _oldParent, _oldNext;

            public InsertChange(XmlNode parent, XmlNode node, XmlNode reference, bool before = false)
            {
                _parent = parent;
                _node = node;
                _reference = reference;
                _before = before;
            }

            public override void Do()
            {
                _oldParent = _node.ParentNode;
                _oldNext = _node.NextSibling;
                if (_before)
                    _parent.InsertBefore(_node, _reference);
                else
                    _parent.InsertAfter(_node, _reference ?? _parent.LastChild);
            }

            public override void Undo()
            {
                _node.ParentNode?.RemoveChild(_node);
                _oldParent?.InsertBefore(_node, _oldNext);
            }
        }

        private class RemoveChange : Change
        {
            private readonly XmlNode _node;
            private XmlNode _parent, _next;

            public RemoveChange(XmlNode node)
            {
                _node = node;
            }

            public override void Do()
            {
                _parent = _node.ParentNode;
                _next = _node.NextSibling;
                _parent.RemoveChild(_node);
            }

            public override void Undo()
            {
                _parent.InsertBefore(_node, _next);
            }
        }
    }

    /// <summary>
    /// Where the caret is: its block box and the question and answer around it.
    /// </summary>
    public class BoxSelection
    {
        public BoxSelection(IBox caretBox)
        {
            FirstBlockBox = caretBox;
        }

        public IBox FirstBlockBox { get; }

        public IBox PrimaryMultipleChoiceBox => Ancestors().FirstOrDefault(box => box.SourceNode.LocalName == BoxView.MultipleChoiceName && box.SourceNode.NamespaceURI == XmlDocumentWrapper.TorbeTraURI);

        /// <summary>
        /// The answer of the question that holds the caret, or null.
        /// </summary>
        public IBox PrimaryAnswerBox => PrimaryMultipleChoiceBox == null ? null : Ancestors().TakeWhile(box => box.SourceNode != PrimaryMultipleChoiceBox.SourceNode).FirstOrDefault(box => box.UsedDisplayType == CssDisplayType.math);

        private IEnumerable<IBox> Ancestors()
        {
            for (var box = FirstBlockBox; box != null; box = box.ParentBox)
                yield return box;
        }
    }
}
