/*
 * Supplies the pane's labels as static properties, each passing a numeric id and English default
 * text to CatapultStrings.Get. This kit also uses ids 1–3 in the TOC dialog and 13–15 for the
 * required-for-navigation choices, so the ids 4–12 here sit between them.
 */
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultELearningKit
{
	public static class Strings
	{
		public static string Question
		{
			get { return CatapultStrings.Get(4, "Question"); }
		}
		public static string MultiResponseQuestion
		{
			get { return CatapultStrings.Get(5, "Multiple Response Question"); }
		}
		public static string IsRequiredForNavigation
		{
			get { return CatapultStrings.Get(6, "Required for Navigation"); }
		}
		public static string QuestionID
        {
			get { return CatapultStrings.Get(7, "Question ID:"); }
        }
		public static string Answers
		{
			get { return CatapultStrings.Get(8, "Answers"); }
		}
		public static string Answer
		{
			get { return CatapultStrings.Get(9, "Answer"); }
		}
		public static string CorrectAnswer
		{
			get { return CatapultStrings.Get(10, "Correct Answer"); }
		}
		public static string Generate
		{
			get { return CatapultStrings.Get(11, "Generate"); }
		}
		public static string Content
		{
			get { return CatapultStrings.Get(12, "Content:"); }
		}
	}
}
