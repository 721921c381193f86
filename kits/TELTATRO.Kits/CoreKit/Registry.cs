using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The framework's settings store: a tree of keys (paths like "Destinations/Domains"), each
    /// with named string values and string lists. It is kept in XML files under the user's
    /// profile (<see cref="Folder"/>): SharedTorbeTra for settings all of the vendor's programs
    /// share, Shared for this program's own. Every change is written at once.
    /// </summary>
    public partial class Registry : IDisposable
    {
        private static readonly object FileLock = new object();

        private readonly string _file;
        private readonly string[] _path;

        /// <summary>
        /// The folder the registry files are kept in; by default TorbeTra in the user's
        /// application-data folder.
        /// </summary>
        public static string Folder { get; set; } = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TorbeTra");

        public static Registry SharedTorbeTra => new Registry(System.IO.Path.Combine(Folder, "Registry.xml"), new string[0]);

        public static Registry Shared => new Registry(System.IO.Path.Combine(Folder, "Catapult", "Registry.xml"), new string[0]);

        private Registry(string file, string[] path)
        {
            _file = file;
            _path = path;
        }

        /// <summary>
        /// The key at the '/'-separated path below the parent key.
        /// </summary>
        public Registry(Registry parent, string path)
            : this(parent._file, parent._path.Concat((path ?? string.Empty).Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries)).ToArray())
        {
        }

        public string Path => string.Join("/", _path);

        public string GetAttributeString(string name)
        {
            return Read(key => key?.SelectSingleNode("value[@name=" + Quote(name) + "]")?.InnerText);
        }

        public void SetAttribute(string name, string value)
        {
            Write(key =>
            {
                var node = Child(key, "value", name, value != null);
                if (value == null)
                {
                    node?.ParentNode.RemoveChild(node);
                    return;
                }
                node.InnerText = value;
            });
        }

        /// <summary>
        /// The list saved under the name; empty when there is none.
        /// </summary>
        public StringList GetStringList(string name)
        {
            var list = new StringList();
            var items = Read(key => key?.SelectNodes("list[@name=" + Quote(name) + "]/item").Cast<XmlNode>().Select(n => n.InnerText).ToList());
            if (items != null)
                list.AddRange(items);
            return list;
        }

        public void SetList(string name, IEnumerable<string> list)
        {
            Write(key =>
            {
                var node = Child(key, "list", name, true);
                node.RemoveAll();
                node.SetAttribute("name", name);
                foreach (string item in list)
                {
                    var child = key.OwnerDocument.CreateElement("item");
                    child.InnerText = item;
                    node.AppendChild(child);
                }
            });
        }

        /// <summary>
        /// The names of the keys directly below this one.
        /// </summary>
        public StringList GetSubKeyNames()
        {
            var list = new StringList();
            var names = Read(key => key?.SelectNodes("key").Cast<XmlElement>().Select(k => k.GetAttribute("name")).ToList());
            if (names != null)
                list.AddRange(names);
            return list;
        }

        /// <summary>
        /// Removes this key with everything below it.
        /// </summary>
        public void DeleteKey()
        {
            Write(key => key.ParentNode.RemoveChild(key));
        }

        /// <summary>
        /// The value at "Key/Sub/Name" (the path of its key below this one, then its name) read
        /// as true or false; the default when it is missing or not one.
        /// </summary>
        public bool GetBool(string name, bool defaultValue)
        {
            return bool.TryParse(GetValueAtPath(name), out bool value) ? value : defaultValue;
        }

        /// <summary>
        /// The value at "Key/Sub/Name" read as a whole number; the default when it is missing or
        /// not one.
        /// </summary>
        public int GetInt(string name, int defaultValue)
        {
            return int.TryParse(GetValueAtPath(name), out int value) ? value : defaultValue;
        }

        private string GetValueAtPath(string name)
        {
            int slash = name.LastIndexOf('/');
            return slash < 0 ? GetAttributeString(name) : new Registry(this, name.Substring(0, slash)).GetAttributeString(name.Substring(slash + 1));
        }

        public void Dispose()
        {
        }

        private T Read<T>(Func<XmlElement, T> read)
        {
            lock (FileLock)
            {
                var doc = Load();
                return read(FindKey(doc, false));
            }
        }

        private void Write(Action<XmlElement> write)
        {
            lock (FileLock)
            {
                var doc = Load();
                write(FindKey(doc, true));
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_file));
                string temp = _file + ".tmp";
                doc.Save(temp);
                if (File.Exists(_file))
                    File.Delete(_file);
                File.Move(temp, _file);
            }
        }

        private XmlDocument Load()
        {
            var doc = new XmlDocument();
            if (File.Exists(_file))
                doc.Load(_file);
            else
                doc.AppendChild(doc.CreateElement("registry"));
            return doc;
        }

        private XmlElement FindKey(XmlDocument doc, bool create)
        {
            XmlElement key = doc.DocumentElement;
            foreach (string name in _path)
            {
                key = Child(key, "key", name, create);
                if (key == null)
                    return null;
            }
            return key;
        }

        /// <summary>
        /// The parent's element of that kind ("key", "value", "list") and name; made when missing
        /// and create, else null.
        /// </summary>
        private static XmlElement Child(XmlElement parent, string kind, string name, bool create)
        {
            var child = (XmlElement)parent.SelectSingleNode(kind + "[@name=" + Quote(name) + "]");
            if (child == null && create)
            {
                child = parent.OwnerDocument.CreateElement(kind);
                child.SetAttribute("name", name);
                parent.AppendChild(child);
            }
            return child;
        }

        private static string Quote(string s)
        {
            if (!s.Contains("'"))
                return "'" + s + "'";
            if (!s.Contains("\""))
                return "\"" + s + "\"";
            return "concat('" + s.Replace("'", "', \"'\", '") + "')";
        }
    }
}
