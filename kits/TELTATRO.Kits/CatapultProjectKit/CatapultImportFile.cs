using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using TELTATRO.CommonInterfacesKit;
using TELTATRO.CoreKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// The settings of an import (its source files, where it goes, its options) and what its last
    /// run produced, kept in the project's Project/Imports folder so that it can run again. The
    /// file is a CatapultImport root whose attributes are the [ImportSetting] properties, with
    /// Files, GeneratedFiles and the kind's lists and maps as child elements. GeneratedFiles are
    /// kept relative to the import file's folder, so that a copied project's import file names
    /// the copy's files.
    /// </summary>
    public class CatapultImportFile : CatapultFile, IImportFile
    {
        private ObservableUrlList _files = new ObservableUrlList();
        private string _importFolder;
        private Url _stylesheet;

        public CatapultImportFile()
        {
        }

        public CatapultImportFile(CatapultProject project) : base(project)
        {
        }

        public static string TypeFolder => "Imports";
        public static string FilePatterns => "*.flimp*";

        protected override string RootNodeName => "CatapultImport";

        /// <summary>
        /// The kind of source ("Markdown", "Confluence", "MS Excel").
        /// </summary>
        public virtual string ImportType => string.Empty;

        /// <summary>
        /// The source files (or folders) to import.
        /// </summary>
        public IUrlList Files => _files;

        [ImportSetting]
        public string ImportFolder
        {
            get { return _importFolder; }
            set { SetProperty(ref _importFolder, value); }
        }

        [ImportSetting]
        public Url Stylesheet
        {
            get { return _stylesheet; }
            set { SetProperty(ref _stylesheet, value); }
        }

        [ImportSetting]
        public bool KeepSourceLinks { get; set; }

        [ImportSetting]
        public bool AutoSync { get; set; }

        [ImportSetting]
        public string ImportResourcesLocation { get; set; } = CatapultProjectKit.ImportResourcesLocation.ProjectResourcesLocation.ToString();

        [ImportSetting]
        public string ResourceFolder { get; set; }

        [ImportSetting]
        public DateTime LastImport { get; set; }

        /// <summary>
        /// The files the last import produced, with their write times then.
        /// </summary>
        public UrlTimeStampList GeneratedFiles { get; set; } = new UrlTimeStampList();

        /// <summary>
        /// Puts the settings back to the kind's defaults.
        /// </summary>
        public virtual void SetDefaults()
        {
            var fresh = Activator.CreateInstance(GetType());
            foreach (var property in SettingProperties)
                property.SetValue(this, property.GetValue(fresh));
        }

        private IEnumerable<PropertyInfo> SettingProperties =>
            GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite && p.IsDefined(typeof(ImportSettingAttribute), true));

        /// <summary>
        /// Sets a setting from its text ("KeepSourceLinks", "true"); false when the kind has no
        /// setting of that name or the text does not convert to it.
        /// </summary>
        public bool TrySetSetting(string name, string value)
        {
            var property = SettingProperties.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            if (property == null)
                return false;
            try
            {
                property.SetValue(this, FromText(property.PropertyType, value));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override void Load(IUrl url)
        {
            base.Load(url);
            var root = Document.DocumentElement;
            foreach (var property in SettingProperties)
            {
                if (root.HasAttribute(property.Name))
                    property.SetValue(this, FromText(property.PropertyType, root.GetAttribute(property.Name)));
            }
            _files.Clear();
            foreach (XmlElement file in root.SelectNodes("Files/Url"))
                _files.Add(new Url(file.GetAttribute("Path")));
            GeneratedFiles = new UrlTimeStampList();
            foreach (XmlElement file in root.SelectNodes("GeneratedFiles/Url"))
                GeneratedFiles.Add(new UrlTimeStamp(new Url(file.GetAttribute("Path")).ToAbsolute(url.ToFolder()).ToUrl(), new DateTime(long.Parse(file.GetAttribute("TimeStamp"), CultureInfo.InvariantCulture), DateTimeKind.Local)));
            ReadLists(root);
        }

        public override void Save(IUrl url)
        {
            Document = null;
            var root = AcquireDocument().DocumentElement;
            if (!string.IsNullOrEmpty(ImportType))
                root.SetAttribute("Type", ImportType);
            foreach (var property in SettingProperties)
            {
                string text = ToText(property.GetValue(this));
                if (text != null)
                    root.SetAttribute(property.Name, text);
            }
            var files = AddChild(root, "Files");
            foreach (var file in Files)
                AddChild(files, "Url").SetAttribute("Path", file.ToFileSystemPath());
            var generated = AddChild(root, "GeneratedFiles");
            foreach (var file in GeneratedFiles)
            {
                var node = AddChild(generated, "Url");
                node.SetAttribute("Path", file.Url.ToRelative(url.ToFolder()).ToFileSystemPath());
                node.SetAttribute("TimeStamp", file.TimeStamp.Ticks.ToString(CultureInfo.InvariantCulture));
            }
            WriteLists(root);
            base.Save(url);
        }

        /// <summary>
        /// Reads the kind's own lists and maps from the loaded root.
        /// </summary>
        protected virtual void ReadLists(XmlElement root)
        {
        }

        /// <summary>
        /// Writes the kind's own lists and maps below the root.
        /// </summary>
        protected virtual void WriteLists(XmlElement root)
        {
        }

        protected static XmlElement AddChild(XmlElement parent, string name)
        {
            var child = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(child);
            return child;
        }

        /// <summary>
        /// A map as Style elements with Source and Target attributes.
        /// </summary>
        protected static void WriteMap(XmlElement root, string name, Dictionary<string, string> map)
        {
            var element = AddChild(root, name);
            foreach (var pair in map ?? new Dictionary<string, string>())
            {
                var style = AddChild(element, "Style");
                style.SetAttribute("Source", pair.Key);
                style.SetAttribute("Target", pair.Value ?? string.Empty);
            }
        }

        protected static Dictionary<string, string> ReadMap(XmlElement root, string name, Dictionary<string, string> missing)
        {
            if (!(root.SelectSingleNode(name) is XmlElement element))
                return missing;
            var map = new Dictionary<string, string>();
            foreach (XmlElement style in element.SelectNodes("Style"))
                map[style.GetAttribute("Source")] = style.GetAttribute("Target");
            return map;
        }

        private static string ToText(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case IUrl url:
                    return url.ToFileSystemPath();
                case DateTime time:
                    return time.ToString("o", CultureInfo.InvariantCulture);
                case bool flag:
                    return flag ? "true" : "false";
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static object FromText(Type type, string text)
        {
            if (type == typeof(Url))
                return string.IsNullOrEmpty(text) ? null : new Url(text);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }
}
