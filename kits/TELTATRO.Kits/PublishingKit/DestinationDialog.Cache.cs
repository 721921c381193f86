using System;

namespace TELTATRO.PublishingKit
{
    public partial class DestinationDialog
    {
        public string DestinationType => Provider.DestinationType;

        public bool IsSandbox { get; set; }

        public event EventHandler CacheCleared;

        /// <summary>
        /// Has the options pane load what it shows from the server anew.
        /// </summary>
        public void ClearCache()
        {
            CacheCleared?.Invoke(this, EventArgs.Empty);
        }
    }
}
