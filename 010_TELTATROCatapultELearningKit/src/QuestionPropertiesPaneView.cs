/*
 * Hosts the question properties pane and creates its own view model as the DataContext. Each UI
 * update points that view model at the current BoxView, and the view passes command handling to it
 * as the next responder.
 */
using System.Windows.Controls;
using TELTATRO.CoreKit;
using TELTATRO.WpfKit;
using TELTATRO.AppKit;
using TELTATRO.XmlKit.Extensions;
using TELTATRO.XmlTextKit;

namespace TELTATRO.CatapultELearningKit
{
	public partial class QuestionPropertiesPaneView : PaneView, IUIUpdateConsumer, IEditorClosedEventSink
	{
		public QuestionPropertiesPaneViewModel ViewModel => (QuestionPropertiesPaneViewModel)DataContext;

		public QuestionPropertiesPaneView()
		{
			InitializeComponent();

			DataContext = new QuestionPropertiesPaneViewModel();

			HelpSystemCSHID = "Question_Properties_Window_Pane";

		}

		public void InitiateUpdate()
		{
			ViewModel.BoxView = BoxView.CurrentBoxView;
		}

		public void OnEditorClosed(Editor e)
		{
		}
		
		public override IResponder GetNextResponder()
		{
			return ViewModel;
		}
	}
}
