/*
 * Keeps shared callback channels in one service instance: Subscribe adds the caller's channel,
 * Unsubscribe removes it, and Publish runs an action on each, dropping channels whose action
 * throws.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.ServiceModel;

namespace TELTATRO.WcfKit
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class PubSubService<T> : IPubSubService<T>
    {
        /// <summary>
        /// Only the keys are used; the bool value is never read, so the dictionary acts as a
        /// concurrent set.
        /// </summary>
        private ConcurrentDictionary<T, bool> _callbackChannels = new ConcurrentDictionary<T, bool>();

        public void Subscribe()
        {
            var channel = OperationContext.Current.GetCallbackChannel<T>();
            _callbackChannels.TryAdd(channel, true);
        }

        public void Unsubscribe()
        {
            var channel = OperationContext.Current.GetCallbackChannel<T>();
            _callbackChannels.TryRemove(channel, out bool b);
        }

        public void Publish(Action<T> action)
        {
            foreach (var channel in _callbackChannels.Keys.ToList()) // Use ToList to avoid collection modification errors.
            {
                try
                {
                    action(channel);
                }
                catch
                {
                    // Removing the failing channel means later publishes skip it, while this loop
                    // goes on over the snapshot.
                    _callbackChannels.TryRemove(channel, out bool b);
                }
            }
        }
    }
}
