/*
 * Models one multiple-choice question for the properties pane. The constructor finds the question
 * box and the answers among the box's children. The properties read or write attributes and style
 * on the question's source node through BoxView operations. Each answer view model points back
 * here, so IsCorrectAnswer can check IsMultiResponseQuestion and walk the Answers list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlKit.Extensions;
using TELTATRO.XmlTextKit;

namespace TELTATRO.CatapultELearningKit
{
	public class MultipleChoiceQuestionViewModel : ViewModelBase
	{
        #region Private Fields
        MultipleChoiceAnswerViewModel _selectedAnswer;
        #endregion

		#region Public Properties

		public BoxView BoxView { get; set; }

		public IBox MultipleChoiceBox { get; set; }

		public IBox QuestionBox { get; set; }

		public List<MultipleChoiceAnswerViewModel> Answers { get; set; } = new List<MultipleChoiceAnswerViewModel>();

		public MultipleChoiceAnswerViewModel SelectedAnswer
		{
			get { return _selectedAnswer; }
			set { SetProperty(ref _selectedAnswer, value, nameof(SelectedAnswer)); }
		}

		public override IOperationManager OperationManager => BoxView.OperationManager;

		public string QuestionID
		{
			get { return MultipleChoiceBox.SourceNode.GetAttributeString("TorbeTra:questionID"); }
			set { this.SetXmlAttributeProperty(MultipleChoiceBox.SourceNode, QuestionID, value, nameof(QuestionID), "TorbeTra:questionID"); }
		}

		/// <summary>
		/// Uses the same newline join as AnswerText, so the question box node needs at least one
		/// child.
		/// </summary>
		public string QuestionText => QuestionBox.SourceNode.ChildNodes.Cast<XmlNode>().Select(node => node.InnerText).Aggregate((a, b) => a + "\n" + b);

		public bool IsMultiResponseQuestion
		{
			get
			{
				return MultipleChoiceBox.SourceNode.GetTorbeTraAttributeBool("isMultiResponse");
			}
			set
			{
				if (value == IsMultiResponseQuestion) { return; } // Nothing to do.

				var savedSelection = BoxView.BoxSelection;

                // Opens one operation around the attribute changes below; it is run at the end,
                // after its SelectionAfterDo is set to the saved selection.
                var op = StartOperation("IsMultiResponseQuestion");

				// Turning multi-response off clears correctAnswer on every answer box, found with
				// the same two-level scan as the constructor, so several answers cannot stay
				// marked correct.
				if (! value)
				{
					foreach (var ansBox in MultipleChoiceBox.ChildBoxes)
					{
						if (ansBox.UsedDisplayType == CssKit.CssDisplayType.math)
						{
							BoxView.TryRunSetNodeTorbeTraAttributeOperation(ansBox.SourceNode, "correctAnswer", null, nameof(IsMultiResponseQuestion));
						}
						if (ansBox.SourceName == "div")
						{
							foreach (var childAnsBox in ansBox.ChildBoxes)
							{
								if (childAnsBox.UsedDisplayType == CssKit.CssDisplayType.math)
									BoxView.TryRunSetNodeTorbeTraAttributeOperation(childAnsBox.SourceNode, "correctAnswer", null, nameof(IsMultiResponseQuestion));
							}
						}
					}
				}
				BoxView.TryRunSetNodeTorbeTraAttributeOperation(MultipleChoiceBox.SourceNode, "isMultiResponse", value ? "true" : null, nameof(IsMultiResponseQuestion));

				op.SelectionAfterDo = savedSelection;
                op.Run();
			}
		}

		public string IsRequiredForNavigation
		{
			get 
			{
				return MultipleChoiceBox.CachedStyle.Style.GetLocalStyle().GetDeclarationValue("mc-required-question");
			}
			set
			{
				var savedSelection = BoxView.BoxSelection;
				// Edits a copy of the box's local style, then writes its full text back as the
				// style attribute. A null value removes the mc-required-question declaration,
				// which matches the "(default)" entry of IsRequiredValues.
				var style = MultipleChoiceBox.GetStyle().GetLocalStyle().Clone() as CssKit.CssRulesetItem;
				if (value == null)
					style.Remove("mc-required-question");
				else
					style.SetDeclarationValue("mc-required-question", value);
				BoxView.TryRunSetNodeAttributeOperation(MultipleChoiceBox.SourceNode, "style", style.ToString(), nameof(IsRequiredForNavigation));

				BoxView.SetSelection(savedSelection.FirstBlockBox);
			}
		}
		#endregion

		public MultipleChoiceQuestionViewModel(BoxView boxView, IBox multipleChoiceBox)
		{
			BoxView = boxView;
			MultipleChoiceBox = multipleChoiceBox;
			// Scans the direct children in order. The table_cell child becomes QuestionBox, and a
			// later one replaces an earlier one. Math-display children become answers. Div
			// children are searched one level down for more math answers, so the answer order
			// follows document order.
			foreach (var ansBox in MultipleChoiceBox.ChildBoxes)
			{
				if (ansBox.UsedDisplayType == CssKit.CssDisplayType.table_cell)
				{
					QuestionBox = ansBox;
				}
				if (ansBox.UsedDisplayType == CssKit.CssDisplayType.math)
				{
					Answers.Add(new MultipleChoiceAnswerViewModel(boxView, this, ansBox));
				}
				if (ansBox.SourceName == "div")
				{
					foreach (var childAnsBox in ansBox.ChildBoxes)
					{
						if(childAnsBox.UsedDisplayType == CssKit.CssDisplayType.math)
							Answers.Add(new MultipleChoiceAnswerViewModel(boxView, this, childAnsBox));
					}
				}
			}
		}

		protected override Operation StartOperation(string name)
		{
			return BoxView.StartOperation(name);
		}
	}
}
