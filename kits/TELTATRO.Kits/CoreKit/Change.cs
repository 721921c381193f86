namespace TELTATRO.CoreKit
{
    /// <summary>
    /// One undoable step of an operation.
    /// </summary>
    public abstract class Change
    {
        public abstract void Do();

        public abstract void Undo();
    }
}
