/*
 * Tracks the editor's selection and shows the multiple-choice question under it in the pane.
 * Setting BoxView moves the SelectionChanged subscription to the new view and reloads. Each reload
 * builds a fresh question view model and sets the flags. Commands reach OnCommand, which forwards
 * insert-question and add-answer handling to the BoxView.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using TELTATRO.XmlTextKit;
using System.Collections.Generic;

namespace TELTATRO.CatapultELearningKit
{
	public class QuestionPropertiesPaneViewModel : ViewModelBase, IResponder, IResponderController
	{
		#region Private Fields

		BoxView _boxView;
		MultipleChoiceQuestionViewModel _selectedQuestion;
		bool _isQuestionSelected;
		List<KeyValuePair<string, string>> _isRequiredValues;
		bool _isMultipleChoiceItem;

		#endregion

		#region Public Properties
		public BoxView BoxView
		{
			get { return _boxView; }
			set
			{
				BoxView oldBoxView = _boxView;
				// The old view is unhooked and the new one hooked only when the value changes.
				// Assigning the same view again from InitiateUpdate therefore neither adds a
				// second handler nor reloads.
				if (SetProperty(ref _boxView, value, nameof(BoxView)))
				{
					if (oldBoxView != null)
						oldBoxView.SelectionChanged -= boxView_SelectionChanged;
					if (_boxView != null)
					{
						_boxView.SelectionChanged += boxView_SelectionChanged;
					}
					LoadBoxViewSelection();
				}
			}
		}
		/// <summary>
		/// Gets or sets the value of the SelectedQuestion property.
		/// </summary>
		public MultipleChoiceQuestionViewModel SelectedQuestion
        {
            get { return _selectedQuestion; }
            set { SetProperty(ref _selectedQuestion, value, nameof(SelectedQuestion)); }
        }
		/// <summary>
		/// Gets or sets the value of the IsQuestionSelected property.
		/// </summary>
		public bool IsQuestionSelected
        {
            get { return _isQuestionSelected; }
            set { SetProperty(ref _isQuestionSelected, value, nameof(IsQuestionSelected)); }
        }
		/// <summary>
		/// Gets or sets the value of the IsMultipleChoiceItem property.
		/// </summary>
		public bool IsMultipleChoiceItem
        {
            get { return _isMultipleChoiceItem; }
            set { SetProperty(ref _isMultipleChoiceItem, value, nameof(IsMultipleChoiceItem)); }
        }

		public List<KeyValuePair<string, string>> IsRequiredValues
		{
			get
			{
				if (_isRequiredValues == null)
				{
					// Built once on first read. Each pair maps display text to an
					// mc-required-question value, and "(default)" maps to null, which removes the
					// declaration.
					_isRequiredValues = new List<KeyValuePair<string, string>>(3)
					{
						new KeyValuePair<string,string>(CatapultStrings.Get(13, "(default)"), null),
						new KeyValuePair<string,string>(CatapultStrings.Get(14, "True"), "true"),
						new KeyValuePair<string,string>(CatapultStrings.Get(15, "False"), "false")
					};
				}
				return _isRequiredValues;
			}
		}
		#endregion

		#region IResponder implementation
		public IResponder GetFirstResponder()
		{
			return this;
		}

		public IResponder GetNextResponder()
		{
			return BoxView;
		}
		#endregion

		#region IResponderController implementation
		public bool OnCommand(CommandContext cc)
		{
			// AddQuestionCommand derives from InsertMultipleChoiceQuestionCommand, so it is
			// matched by this test; any other command returns false.
			if (cc.Command is InsertMultipleChoiceQuestionCommand)
				return OnInsertMultipleChoiceQuestionCommand(cc);
			if (cc.Command is AddAnswerCommand)
				return OnAddAnswerCommand(cc);
			return false;
		}

		public void UpdateUI()
		{
		}
		#endregion

		void boxView_SelectionChanged(object sender, System.EventArgs e)
        {
			LoadBoxViewSelection();
        }

		private void LoadBoxViewSelection()
		{
			if (BoxView != null)
			{
				// Rebuilds the question view model from scratch on every selection change, then
				// matches the selected answer by reference to the primary answer box. Find yields
				// null when the selection is in the question but outside every answer.
				IBox multipleChoiceBox = BoxView.BoxSelection.PrimaryMultipleChoiceBox;
				if (multipleChoiceBox != null)
				{
					SelectedQuestion = new MultipleChoiceQuestionViewModel(BoxView, multipleChoiceBox);
					IBox answerBox = BoxView.BoxSelection.PrimaryAnswerBox;
					SelectedQuestion.SelectedAnswer = SelectedQuestion.Answers.Find(answer => ReferenceEquals(answer.AnswerBox, answerBox));
					IsQuestionSelected = true;
					IsMultipleChoiceItem = answerBox != null;
					return;
				}
			}
			// Reached when there is no BoxView or no multiple-choice box under the selection, so
			// all three properties are reset.
			SelectedQuestion = null;
			IsQuestionSelected = false;
			IsMultipleChoiceItem = false;
		}

		protected bool OnInsertMultipleChoiceQuestionCommand(CommandContext cc)
		{
			// The null-conditional comparison treats a missing BoxView as unhandled. After the
			// command is handled, focus returns to the editor unless cc.InUpdate is set.
			if (BoxView?.OnInsertMultipleChoiceQuestionCommand(cc) == true)
			{
				if (!cc.InUpdate) BoxView.Focus();
				return true;
			}
			return false;
		}
		protected bool OnAddAnswerCommand(CommandContext cc)
		{
			if (BoxView?.OnAddAnswerCommand(cc) == true)
			{
				if (!cc.InUpdate) BoxView.Focus();
				return true;
			}
			return false;
		}

	}
}
