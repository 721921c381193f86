using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// What a variable's definition is. A plain text variable has no definition type (None and
    /// String name the same value); the others are date/time variables whose definition is the
    /// format of the date they show: now, or when the file they are written into was created or
    /// last changed.
    /// </summary>
    public enum VariableType
    {
        NoDefinitionType = 0,
        None = NoDefinitionType,
        String = NoDefinitionType,
        DateTime,
        CreatedDateTime,
        ModifiedDateTime
    }

    /// <summary>
    /// One definition of a variable of a set. A name may have several definitions; the first is
    /// the one in use.
    /// </summary>
    public class VariableDefinition
    {
        public string Name { get; set; }
        public string SetName { get; set; }
        public string LongName => VariableFormatter.FormatLongVariable(SetName, Name);
        public string Definition { get; set; }
        public string Comment { get; set; }
        public VariableType Type { get; set; }

        /// <summary>
        /// The element the definition was read from, if any.
        /// </summary>
        public XmlNode Node { get; set; }

        /// <summary>
        /// The file and the element the value is about to be written into (for file dates).
        /// </summary>
        public IUrl OutputFile { get; set; }
        public XmlNode VariableNode { get; set; }

        /// <summary>
        /// The value as it is written into a file: the definition, or for a date/time variable
        /// the date formatted by the definition.
        /// </summary>
        public string FormattedValue
        {
            get
            {
                DateTime date;
                string path = OutputFile?.ToFileSystemPath();
                switch (Type)
                {
                    case VariableType.DateTime:
                        date = System.DateTime.Now;
                        break;
                    case VariableType.CreatedDateTime:
                        date = path != null && File.Exists(path) ? File.GetCreationTime(path) : System.DateTime.Now;
                        break;
                    case VariableType.ModifiedDateTime:
                        date = path != null && File.Exists(path) ? File.GetLastWriteTime(path) : System.DateTime.Now;
                        break;
                    default:
                        return Definition;
                }
                return date.ToString(string.IsNullOrEmpty(Definition) ? "d" : Definition);
            }
        }
    }

    /// <summary>
    /// The variables of one or more sets, by long name ("Set.Name").
    /// </summary>
    public class VariableSet
    {
        private readonly List<List<VariableDefinition>> _groups = new List<List<VariableDefinition>>();

        /// <summary>
        /// The set that a short name passed to Define belongs to.
        /// </summary>
        public string SetName { get; set; }

        public IEnumerable<VariableDefinition> Definitions => _groups.SelectMany(group => group);

        /// <summary>
        /// The definitions grouped by variable, in the order the variables were first defined.
        /// </summary>
        public IEnumerable<List<VariableDefinition>> AllDefinitions => _groups;

        public VariableDefinition Define(string longName, string definition, string comment, VariableType type, XmlNode node)
        {
            string setName = SetName, name = longName;
            if (longName.Contains("."))
                VariableFormatter.SplitLongVariable(longName, out setName, out name);
            var def = new VariableDefinition { Name = name, SetName = setName, Definition = definition, Comment = comment, Type = type, Node = node };
            var group = _groups.FirstOrDefault(g => string.Equals(g[0].LongName, def.LongName, StringComparison.OrdinalIgnoreCase));
            if (group == null)
                _groups.Add(new List<VariableDefinition> { def });
            else
                group.Add(def);
            return def;
        }

        /// <summary>
        /// The definition in use of a variable, named short or long; null when there is none.
        /// </summary>
        public VariableDefinition Lookup(string name)
        {
            return LookupGroup(name)?[0];
        }

        /// <summary>
        /// The definition of the variable whose text is definition.
        /// </summary>
        public VariableDefinition LookupDefinition(string name, string definition)
        {
            return LookupGroup(name)?.FirstOrDefault(def => def.Definition == definition);
        }

        private List<VariableDefinition> LookupGroup(string name)
        {
            if (name == null)
                return null;
            return _groups.FirstOrDefault(g => string.Equals(g[0].LongName, name, StringComparison.OrdinalIgnoreCase))
                ?? _groups.FirstOrDefault(g => string.Equals(g[0].Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The name of the set a variable set file holds: its path below the set folder without
        /// the extension ("Primary", "Sub/Other"), or the bare file name when it is elsewhere.
        /// </summary>
        public static string GetSetName(IUrl file, IUrl folder)
        {
            var url = file.ToUrl();
            if (folder != null && !url.IsRelative && folder.ToUrl().IsPrefixOf(url))
            {
                string relative = url.ToRelativeFileNameAndExtension(folder);
                return relative.Substring(0, relative.Length - url.Extension.Length).TrimEnd('.');
            }
            return url.NameWithoutExtension;
        }
    }
}
