using System.ServiceModel;

namespace TELTATRO.WcfKit
{
    /// <summary>
    /// Helper for disposing of a communication object.
    /// </summary>
    public static class CommunicationObjectHelper
    {
        /// <summary>
        /// Disposes off of a communication object.
        /// </summary>
        /// <remarks>
        /// If its state is not <see cref="CommunicationState.Faulted"/>, then <see cref="ICommunicationObject.Close()"/> gets called,
        /// otherwise <see cref="ICommunicationObject.Abort"/> is called.
        /// </remarks>
        /// <param name="communicationObject"><see cref="ICommunicationObject"/> to dispose.</param>
        public static void Dispose(ICommunicationObject communicationObject)
        {
            if (communicationObject == null)
            {
                return;
            }

            // Calling Close on a faulted object throws, so only non-faulted objects get the
            // graceful close; a faulted one can only be torn down with Abort.
            if (communicationObject.State != CommunicationState.Faulted)
            {
                // Close can itself throw, for example on a timeout or a channel that faults
                // mid-close, and that exception reaches the caller here.
                communicationObject.Close();
                return;
            }

            communicationObject.Abort();
        }

        /// <summary>
        /// Disposes of a communication object, handling possible exceptions and aborting accordingly.
        /// </summary>
        /// <param name="communicationObject"><see cref="ICommunicationObject"/> to dispose.</param>
        public static void TryDispose(ICommunicationObject communicationObject)
        {
            // Any exception from Close or Abort is swallowed, so this suits cleanup paths where a
            // disposal failure must not mask the original error.
            try
            {
                Dispose(communicationObject);
            }
            catch
            {}
        }
    }
}
