/*
 * Each class is a Command that supplies only its menu title, fetched through StringManager.Get
 * with the class's own type, the number 1 and the English title. The first two also give an icon
 * from a resources: URL. Nothing here holds state or runs the command.
 */
using TELTATRO.AppKit;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlTextKit
{
    /// <summary>
    /// The topic editor's quiz (LMS) commands; the box view runs them.
    /// </summary>
    public class InsertMultipleChoiceQuestionCommand : Command
    {
        /// <summary>
        /// The typeof argument must name the class it sits in, so each title has its own key. A
        /// copied line that keeps the old type would share that command's string.
        /// </summary>
        public override string MenuTitle => StringManager.Get(typeof(InsertMultipleChoiceQuestionCommand), 1, "Multiple Choice Question");

        public override IUrl ImageUrl => new Url("resources:Images/InsertMultipleChoiceQuestion.png");
    }

    public class AddAnswerCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(AddAnswerCommand), 1, "Add Answer");

        public override IUrl ImageUrl => new Url("resources:Images/AddAnswer.png");
    }

    /// <summary>
    /// Only the two insert commands above override ImageUrl; the rest keep Command's own.
    /// </summary>
    public class DeleteQuestionCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(DeleteQuestionCommand), 1, "Delete Question");
    }

    public class GenerateQuestionIDCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(GenerateQuestionIDCommand), 1, "Generate Question ID");
    }

    public class DeleteAnswerCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(DeleteAnswerCommand), 1, "Delete Answer");
    }

    public class MoveAnswerUpCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(MoveAnswerUpCommand), 1, "Move Answer Up");
    }

    public class MoveAnswerDownCommand : Command
    {
        public override string MenuTitle => StringManager.Get(typeof(MoveAnswerDownCommand), 1, "Move Answer Down");
    }
}
