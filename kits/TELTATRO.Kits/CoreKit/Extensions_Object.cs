using System.Reflection;

namespace TELTATRO.CoreKit
{
    public static class Extensions_Object
    {
        /// <summary>
        /// Calls the instance's method (a property getter is "get_Name") by name with the
        /// arguments and returns its result; lets a part use members of a type it does not
        /// reference.
        /// </summary>
        public static TOut ReflectInOutOnInstance<TIn, TOut>(TIn instance, string method, object[] args)
        {
            var info = instance.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return (TOut)info.Invoke(instance, args);
        }
    }
}
