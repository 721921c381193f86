/*
 * Receives the service's one-way ProcessChanged callbacks and re-raises each as a Process_Changed
 * event, casting the payload to IProcessInfo.
 */
using System;
using TELTATRO.CommonInterfacesKit;
using Service.ProcessManager.Client.PMService;

namespace Service.ProcessManager.Client
{
    public class ProcessManagerCallbackSink : IProcessManagerServiceCallback
    {
        public event EventHandler<ProcessChangedEventArgs> Process_Changed;

        public void ProcessChanged(object processInfo)
        {
            // Casting to IProcessInfo means any payload that does not implement it throws
            // InvalidCastException here.
            Process_Changed.Invoke(this, new ProcessChangedEventArgs { ProcessInfo = (IProcessInfo)processInfo });
        }
    }
}
