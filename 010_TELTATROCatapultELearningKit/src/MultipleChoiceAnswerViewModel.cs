/*
 * Wraps one answer box of a multiple-choice question so the UI can read its text and toggle its
 * correctAnswer flag, with each change written back through the owning BoxView.
 */
using System.Linq;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlTextKit;

namespace TELTATRO.CatapultELearningKit
{
	public class MultipleChoiceAnswerViewModel : ViewModelBase
	{
		public BoxView BoxView { get; set; }
		public MultipleChoiceQuestionViewModel QuestionViewModel { get; set; }
		public IBox AnswerBox { get; set; }
		/// <summary>
		/// Joins the inner text of each child node with newlines, so children "Paris" and "France"
		/// give "Paris\nFrance"; the node needs at least one child because Aggregate is called
		/// without a seed.
		/// </summary>
		public string AnswerText => AnswerBox.SourceNode.ChildNodes.Cast<System.Xml.XmlNode>().Select(node => node.InnerText).Aggregate((a, b) => a + "\n" + b);
		public bool IsCorrectAnswer
		{
			get
			{
				return AnswerBox.SourceNode.GetTorbeTraAttributeBool("correctAnswer");
			}
			set
			{
				if (value == IsCorrectAnswer) { return; } // Nothing to do.

				var savedSelection = BoxView.BoxSelection;

				// In a single-response question, marking this answer correct first clears every
				// other answer; answers that are already false return early from their own setter.
				if (!QuestionViewModel.IsMultiResponseQuestion && value)
				{
					foreach (var answer in QuestionViewModel.Answers)
					{
						if (answer != this)
							answer.IsCorrectAnswer = false;
					}
				}

				BoxView.TryRunSetNodeTorbeTraAttributeOperation(AnswerBox.SourceNode, "correctAnswer", value ? "true" : null, "IsCorrectAnswer");

				BoxView.SetSelection(savedSelection.FirstBlockBox);
			}
		}

        public override IOperationManager OperationManager => BoxView.OperationManager;

        protected override Operation StartOperation(string name)
		{
			return BoxView.StartOperation(name);
		}

		public MultipleChoiceAnswerViewModel(BoxView boxView, MultipleChoiceQuestionViewModel questionViewModel, IBox answerBox)
		{
			BoxView = boxView;
			QuestionViewModel = questionViewModel;
			AnswerBox = answerBox;
		}
	}
}
