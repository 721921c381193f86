/*
 * Declares a session-bound publish/subscribe contract: Subscribe starts the session, Unsubscribe
 * ends it, and Publish is not exposed as a service operation.
 */
using System;
using System.ServiceModel;

namespace TELTATRO.WcfKit
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IPubSubService<T>
    {
        [OperationContract(IsInitiating = true)]
        void Subscribe();

        [OperationContract(IsInitiating = false, IsTerminating = true)]
        void Unsubscribe();

        void Publish(Action<T> action);
    }
}
