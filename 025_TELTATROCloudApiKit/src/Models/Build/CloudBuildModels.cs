/*
 * Defines the data shapes for builds, their notifications and progress, output targets and their
 * folders, build machines and analyzer notifications. BuildModel is the full record;
 * LiveBuildModel and ProjectDashboardBuildModel are slimmer views of a build.
 * BuildNotificationDataModel nests a header with a log part and a stats part, and the same log and
 * count fields also appear flat on BuildNotificationModel. Almost everything is plain properties:
 * the only computed members are ProjectTarget, OutputTypeKeyName and the display-name properties.
 */
using System;
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain;
using TELTATRO.CloudApiKit.Domain.Builds.Config;
using TELTATRO.CloudApiKit.Domain.Analyzer;
using TELTATRO.CloudApiKit.Models.Identity;
using TELTATRO.CloudApiKit.Models.Project;
using Newtonsoft.Json;

namespace TELTATRO.CloudApiKit.Models.Build
{
    #region Build
    /// <summary>
    /// Each id sits beside its object (ProjectId and Project, CreatedByUserId and CreatedByUser,
    /// and so on) as separate properties, so nothing here keeps the pair in step when one of them
    /// changes.
    /// </summary>
    public class BuildModel
    {
        public int Id { get; set; }

        public string PublishKey { get; set; }

        public int ProjectId { get; set; }

        public ProjectModel Project { get; set; }

        public OutputTargetModel OutputTarget { get; set; }

        public bool IsDefault { get; set; }
        
        public DateTime? SetAsDefaultOn { get; set; }

        public BuildProgressNotificationModel BuildProgressNotification { get; set; }

        public string BuildUrl { get; set; }

        public string VmInstanceName { get; set; }

        public int BuildVmId { get; set; }

        public long AzureStorageSize { get; set; }
        
        public DateTime? BuildedOn { get; set; }

        public DateTime? CreatedOn { get; set; }

        public string CreatedByUserId { get; set; }

        public UserSimplifiedModel CreatedByUser { get; set; }

        public string SetAsDefaultByUserId { get; set; }

        public UserSimplifiedModel SetAsDefaultByUser { get; set; }

        public bool IsKept { get; set; }

        public DateTime? SetKeepOn { get; set; }

        public string SetKeepByUserId { get; set; }

        public UserSimplifiedModel SetKeepByUser { get; set; }
        
        /// <summary>
        /// Virtual, so a subclass can override how the scheduled flag is read or stored.
        /// </summary>
        public virtual bool IsScheduled { get; set; }

        public long RanFor { get; set; }
    }

    /// <summary>
    /// Counts and output path for one step; BuildHeaderStatsModel pairs this with a header.
    /// </summary>
    public class BuildStatsModel
    {
        public string OutputPath { get; set; }

        public int Warnings { get; set; }

        public int Errors { get; set; }

        public int IgnoredWarnings { get; set; }
    }

    /// <summary>
    /// Id is a string here, unlike the integer Ids on the other build models.
    /// </summary>
    public class BuildNotificationHeaderModel
    {
        public string Id { get; set; }

        public int ProcessId { get; set; }

        public string Target { get; set; }

        public string ParentTarget { get; set; }
    }

    /// <summary>
    /// A notification in flat form that puts the log fields of LogDataModel and the counts of
    /// BuildStatsModel on one object, along with process state, status and event type.
    /// </summary>
    public class BuildNotificationModel
    {
        public int Id { get; set; }

        public int BuildId { get; set; }

        public NotificationTarget NotificationTarget { get; set; }

        public ProcessStatus ProcessStatus { get; set; }

        public ProcessState ProcessState { get; set; }

        public string Target { get; set; }

        public string ParentTarget { get; set; }

        public string Message { get; set; }

        public string Notification { get; set; }

        public string LongMessage { get; set; }

        public string File { get; set; }

        public string OutputPath { get; set; }
        
        public BuildNotificationType NotificationType { get; set; }
        
        public int Warnings { get; set; }

        public int Errors { get; set; }

        public int IgnoredWarnings { get; set; }

        public DateTime StartTime { get; set; }

        public int CharLength { get; set; }

        public int CharIndex { get; set; }

        public int LineIndex { get; set; }
        
        public string Subsystem { get; set; }

        public int ErrorId { get; set; }

        /// <summary>
        /// Returns the enum member's name as text, recomputed on every read; an undefined numeric
        /// value shows as its number.
        /// </summary>
        public string StateDisplayName => ProcessState.ToString();

        public string StatusDisplayName => ProcessStatus.ToString();

        public BuildEventType EventType { get; set; }
        
        public string PublishKey { get; set; }

        /// <summary>
        /// Gives the last backslash-separated segment of Target, which is usually a file name.
        /// </summary>
        public string ProjectTarget
        {
            get
            {
                // Null, empty or whitespace Target returns an empty string, never null.
                if (string.IsNullOrWhiteSpace(Target)) return string.Empty;

                var result = string.Empty;
                // LastIndexOf returns -1 when there is no backslash, so adding 1 gives a start of
                // 0 and the whole Target is kept. For "C:\src\App.proj" the last backslash is at
                // 6, so the start is 7 and the result is "App.proj". Forward slashes are not
                // treated as separators.
                var lastSlashIndex = Target.LastIndexOf("\\", StringComparison.Ordinal) + 1;
                // When Target ends in a backslash, the start equals Length, so this check skips
                // Substring and the result stays empty.
                if (Target.Length > lastSlashIndex)
                    result = Target.Substring(lastSlashIndex);

                return result;
            }
        }
    }

    /// <summary>
    /// Value and MaxValue are nullable, so a progress entry can arrive without either one.
    /// </summary>
    public class BuildProgressNotificationModel 
    {
        public int Id { get; set; }

        public string Target { get; set; }

        public string ParentTarget { get; set; }

        public int BuildId { get; set; }

        public int? Value { get; set; } 

        public int? MaxValue { get; set; }

        public int? Dx { get; set; }

        public string PublishKey { get; set; }

        public DateTime StartTime { get; set; }
    }

    /// <summary>
    /// Nested notification shape in which the log part and the stats part each carry their own
    /// header as well as the top-level Header.
    /// </summary>
    public class BuildNotificationDataModel
    {
        public BuildEventType EventType { get; set; }

        public BuildNotificationHeaderModel Header { get; set; }

        public BuildHeaderLogModel BuildLog { get; set; }

        public BuildHeaderStatsModel BuildStat { get; set; }

        public int? Dx { get; set; }

        public int? V { get; set; }

        public int? Max { get; set; }
    }

    public class BuildHeaderLogModel
    {
        public BuildNotificationHeaderModel Header { get; set; }

        public LogDataModel Log { get; set; }

        public string Message { get; set; }
    }

    public class BuildHeaderStatsModel
    {
        public BuildNotificationHeaderModel Header { get; set; }
        
        public BuildStatsModel BuildStats { get; set; }
    }

    /// <summary>
    /// Locates a message by file, line index, character index and length. ErrorID differs in case
    /// from ErrorId on BuildNotificationModel, so mapping by exact name does not pair them.
    /// </summary>
    public class LogDataModel
    {
        public int CharLength { get; set; }

        public int CharIndex { get; set; }

        public string File { get; set; }

        public int LineIndex { get; set; }

        public string LongMessage { get; set; }

        public string Message { get; set; }

        public string Subsystem { get; set; }

        public string Target { get; set; }

        public int ErrorID { get; set; }
    }

    /// <summary>
    /// Lighter view of a build that uses ProjectSimplifiedModel in place of the full project and
    /// leaves out the user, VM and keep fields.
    /// </summary>
    public class LiveBuildModel
    {
        public int Id { get; set; }

        public string PublishKey { get; set; }

        public int ProjectId { get; set; }

        public ProjectSimplifiedModel Project { get; set; }

        public OutputTargetModel OutputTarget { get; set; }

        public bool IsDefault { get; set; }

        public DateTime? SetAsDefaultOn { get; set; }

        public string BuildUrl { get; set; }

        public DateTime? BuildedOn { get; set; }

        public DateTime? CreatedOn { get; set; }
    }

    /// <summary>
    /// These dates are not nullable, so any date left unset reads as DateTime.MinValue instead of
    /// null.
    /// </summary>
    public class ProjectDashboardBuildModel
    {
        public int Id { get; set; }

        public OutputTargetModel OutputTarget { get; set; }

        public string BuildUrl { get; set; }

        public DateTime BuildedOn { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime LastNotificationOn { get; set; }

        public ProcessState ProcessState { get; set; }
    }
    #endregion Build

    #region OutputTarget
    /// <summary>
    /// OutputTargetTypeId and BuildScheduleId are nullable, so a target may have no type or no
    /// schedule.
    /// </summary>
    public class OutputTargetModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int? OutputTargetTypeId { get; set; }

        public OutputTargetTypeModel OutputTargetType { get; set; }

        public int? BuildScheduleId { get; set; }

        public BuildScheduleModel BuildSchedule { get; set; }

        public string PublishStartupFile { get; set; }

        /// <summary>
        /// Lower-cases the target type's enum name with the current culture: an OutputType member
        /// named Web would give "web". Throws NullReferenceException when OutputTargetType is null.
        /// </summary>
        public string OutputTypeKeyName => OutputTargetType.OutputType.ToString().ToLower();
    }

    public class OutputTargetWithProjectModel: OutputTargetModel
    {
        public ProjectSimplifiedModel Project { get; set; }
    }

    /// <summary>
    /// Tree node: ParentOutputTargetFolder points up, OutputTargetFolders points down to child
    /// folders, and OutputTargets holds this folder's targets.
    /// </summary>
    public class OutputTargetFolderModel 
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int? ParentOutputTargetFolderId { get; set; }

        public OutputTargetFolderModel ParentOutputTargetFolder { get; set; }

        public ICollection<OutputTargetModel> OutputTargets { get; set; }

        public ICollection<OutputTargetFolderModel> OutputTargetFolders { get; set; }
    }

    public class OutputTargetTypeModel
    {
        public int Id { get; set; }

        public OutputType OutputType { get; set; }

        public string Title { get; set; }

        public string Alias { get; set; }

        public string StartUpPageFilenameFormat { get; set; }

        public bool IsSupported { get; set; }

        public bool IsCHM { get; set; }
    }
    #endregion OutputTarget
    #region BuildVM

    /// <summary>
    /// BuildModel refers to a record like this through its BuildVmId and VmInstanceName.
    /// </summary>
    public class BuildVmModel
    {
        public int Id { get; set; }
        
        public string VmInstanceName { get; set; }

        public DateTime UpdatedOn { get; set; }

        public bool IsDeleted { get; set; }

        public DateTime? CreatedOn { get; set; }
    }
    #endregion BuildVM

    #region Analyzer

    /// <summary>
    /// Analyzer counterpart of BuildNotificationModel, with the same log and count fields but no
    /// build id, target, parent target, publish key or event type.
    /// </summary>
    public class AnalyzerNotificationModel
    {
        public int Id { get; set; }
        
        public NotificationTarget NotificationTarget { get; set; }
        
        public ProcessStatus ProcessStatus { get; set; }
        
        public ProcessState ProcessState { get; set; }
        
        public string Message { get; set; }
        
        public string Notification { get; set; }
        
        public string LongMessage { get; set; }
        
        public string File { get; set; }
        
        public string OutputPath { get; set; }
        
        public AnalyzerNotificationType NotificationType { get; set; }
        
        public int Warnings { get; set; }

        public int Errors { get; set; }

        public int IgnoredWarnings { get; set; }

        public DateTime StartTime { get; set; }

        public int CharLength { get; set; }

        public int CharIndex { get; set; }

        public int LineIndex { get; set; }
        
        public string Subsystem { get; set; }

        public int ErrorId { get; set; }

        public string StateDisplayName => ProcessState.ToString();

        public string StatusDisplayName => ProcessStatus.ToString();
    }
    #endregion Analyzer
}
