/*
 * Holds a dialog's result as immutable values: a three-state Success flag that can be true, false
 * or null, and, in the generic subclass, a typed Value set alongside it.
 */
namespace TELTATRO.CloudApiKit.Interfaces
{
    public class DialogResponse 
    {
        public bool? Success { get; }
        
        public DialogResponse(bool? success)
        {
            Success = success;
        }
    }
    
    public class DialogResponse<T> : DialogResponse
    {   
        public T Value { get; }

        public DialogResponse(bool? success, T value)
            : base(success)
        {
            Value = value;
        }
    }
}
