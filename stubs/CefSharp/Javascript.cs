// Stands in for CefSharp's script side (CefSharp, CefSharp.Event): the repository of .NET objects
// bound into pages, asked for an object by name when a page's script first uses it, and the
// response of a script run.
using System;
using System.Collections.Generic;

namespace CefSharp
{
    public class BindingOptions
    {
        public static BindingOptions DefaultBinder { get; } = new BindingOptions();
    }

    public interface IJavascriptObjectRepository
    {
        event EventHandler<Event.JavascriptBindingEventArgs> ResolveObject;

        bool IsBound(string name);

        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);
    }

    public class JavascriptResponse
    {
        public string Message { get; set; }

        public object Result { get; set; }

        public bool Success { get; set; }
    }

    /// <summary>
    /// The objects bound by name.
    /// </summary>
    internal class JavascriptObjectRepository : IJavascriptObjectRepository
    {
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public event EventHandler<Event.JavascriptBindingEventArgs> ResolveObject;

        public bool IsBound(string name)
        {
            return _objects.ContainsKey(name);
        }

        public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null)
        {
            _objects[name] = objectToBind;
        }
    }
}

namespace CefSharp.Event
{
    public class JavascriptBindingEventArgs : EventArgs
    {
        public JavascriptBindingEventArgs(IJavascriptObjectRepository objectRepository, string name)
        {
            ObjectRepository = objectRepository;
            ObjectName = name;
        }

        public IJavascriptObjectRepository ObjectRepository { get; }

        public string ObjectName { get; }
    }
}
