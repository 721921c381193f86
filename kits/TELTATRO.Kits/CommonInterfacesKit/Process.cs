using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace TELTATRO.CommonInterfacesKit
{
    /// <summary>
    /// The state of a process that the process manager runs.
    /// </summary>
    [DataContract]
    public enum ProcessStateType
    {
        [EnumMember]
        Starting,
        [EnumMember]
        Completing
    }

    /// <summary>
    /// A process that the process manager runs, as reported to its callers.
    /// </summary>
    public interface IProcessInfo
    {
        int Id { get; set; }
        string Title { get; set; }
        string Url { get; set; }
        ProcessStateType State { get; set; }
    }

    /// <summary>
    /// What the process manager is asked to start.
    /// </summary>
    public interface IProcessRunInfo
    {
        string WorkingDirectory { get; set; }
        string FileName { get; set; }
        string Arguments { get; set; }
        bool CreateNoWindow { get; set; }
        bool AttachToParent { get; set; }
        StringDictionary EnvironmentVariables { get; set; }
        string Title { get; set; }
        string Url { get; set; }
    }
}
