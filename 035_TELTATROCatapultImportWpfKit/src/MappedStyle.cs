/*
 * Describes how one source style maps to a target during import: the source name, tag and
 * category, the chosen target style or tag, their defaults, the candidate list, and whether the
 * style starts a new topic. TargetStyleType falls back to the mapping type given at construction
 * while no target style is chosen. TargetStyleName and TargetStyleType are derived from
 * TargetStyle, so setting TargetStyle raises notifications for both.
 */
namespace TELTATRO.CatapultImportWpfKit
{
    using TELTATRO.CatapultProjectKit;
    using TELTATRO.CoreKit;
    using System.Collections.Generic;
    public class MappedStyle : ViewModelBase
    {
        private bool _startNewTopic;
        private ImportStyleListBoxItem _targetStyle;
        private bool _isStyleDropDownOpen;

        public StyleMappingType StyleMappingType { get; private set; }

        public string DisplaySourceStyleName { get; set; }

        public string SourceStyleTag { get; set; }

        public ImportStyleListBoxItem SourceStyle { get; set; }

        public StyleCategory StyleCategory { get; set; }

        /// <summary>
        /// With no target chosen this is the constructor's mapping type; otherwise the chosen
        /// item's type.
        /// </summary>
        public StyleMappingType TargetStyleType => TargetStyle == null ? StyleMappingType : TargetStyle.Type;

        public string TargetStyleName => TargetStyle?.Name;

        public ImportStyleListBoxItem TargetStyle
        {
            get => _targetStyle;

            // The extra notifications keep bindings on the derived name and type in step with the
            // selected target.
            set => SetProperty(nameof(TargetStyle), TargetStyle, value, x => { _targetStyle = x; OnPropertyChanged(nameof(TargetStyleName)); OnPropertyChanged(nameof(TargetStyleType)); });
        }

        public ImportStyleListBoxItem DefaultFlareStyle { get; set; }

        public ImportStyleListBoxItem DefaultTargetStyle { get; set; }

        public KeyValuePair<string, string> TargetTag { get; set; }

        /// <summary>
        /// The key of TargetTag; it is null while TargetTag is the default pair.
        /// </summary>
        public string TargetTagName => TargetTag.Key;

        public KeyValuePair<string, string> DefaultTargetTag { get; set; }

        public string DefaultTargetStyleName => DefaultTargetTag.Key;

        public List<ImportStyleListBoxItem> StyleList { get; set; }

        public bool StartNewTopic
        {
            get => _startNewTopic;

            set => SetProperty(nameof(StartNewTopic), StartNewTopic, value, x => _startNewTopic = x);
        }

        public bool IsStyleDropDownOpen
        {
            get => _isStyleDropDownOpen;

            set => SetProperty(ref _isStyleDropDownOpen, value, nameof(IsStyleDropDownOpen));
        }

        /// <summary>
        /// The mapping type is fixed here and has no public setter.
        /// </summary>
        public MappedStyle(StyleMappingType styleMappingType, bool startNewTopic = false)
        {
            StyleMappingType = styleMappingType;
            StartNewTopic = startNewTopic;
        }
    }
}
