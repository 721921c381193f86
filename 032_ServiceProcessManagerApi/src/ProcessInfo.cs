/*
 * Holds a process's identifier, title, URL and state as public settable properties, with each
 * property marked as a data member, implementing IProcessInfo.
 */
using TELTATRO.CommonInterfacesKit;

namespace Service.ProcessManager.Api
{
    public class ProcessInfo : IProcessInfo
    {
        [System.Runtime.Serialization.DataMember]
        public int Id { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string Title { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string Url { get; set; }
        [System.Runtime.Serialization.DataMember]
        public TELTATRO.CommonInterfacesKit.ProcessStateType State { get; set; }
    }
}
