/*
 * Exposes the question and answer editing commands as static properties, each returning the object
 * Singleton.FromType yields for its command class, so callers can reach them by name.
 * AddQuestionCommand keeps the multiple-choice insert behaviour but shows the add-answer icon.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlKit.Extensions;
using TELTATRO.XmlTextApi;
using TELTATRO.XmlTextKit;
using TELTATRO.WpfKit;

namespace TELTATRO.CatapultELearningKit
{
	public class AddQuestionCommand : InsertMultipleChoiceQuestionCommand
	{
		public override IUrl ImageUrl
		{
			get
			{
				// Builds a new AddAnswerCommand only to read its icon, so adding a question and
				// adding an answer show the same image.
				return new AddAnswerCommand().ImageUrl;
			}
		}
	}

	public static class LMSCommands
	{
		public static Command AddQuestion
		{
			get
			{
				return Singleton.FromType<AddQuestionCommand>();
			}
		}

		public static Command DeleteQuestion
		{
			get
			{
				return Singleton.FromType<DeleteQuestionCommand>();
			}
		}

		public static Command GenerateQuestionID
		{
			get
			{
				return Singleton.FromType<GenerateQuestionIDCommand>();
			}
		}

		public static Command AddAnswer
		{
			get
			{
				return Singleton.FromType<AddAnswerCommand>();
			}
		}

		public static Command DeleteAnswer
		{
			get
			{
				return Singleton.FromType<DeleteAnswerCommand>();
			}
		}

		public static Command MoveAnswerUp
		{
			get
			{
				return Singleton.FromType<MoveAnswerUpCommand>();
			}
		}

		public static Command MoveAnswerDown
		{
			get
			{
				return Singleton.FromType<MoveAnswerDownCommand>();
			}
		}
	}
}
