using System;

namespace PushNotificationController
{
    /// <summary>
    /// Class to pass parameter to the event handler
    /// </summary>
    public class PushNotificationArgs : EventArgs
    {
        /// <summary>
        /// Event handler
        /// </summary>
        /// <param name="feedcardId">FeedId</param>
        /// <param name="actionUrl">Action to do</param>
        public PushNotificationArgs(string feedcardId, string actionUrl)
        {
            // Values are stored as passed; null is accepted for either argument.
            FeedId = feedcardId;
            ActionUrl = actionUrl;
        }

        /// <summary>
        /// FeedId
        /// </summary>
        public string FeedId { get; set; }

        /// <summary>
        /// Action to do
        /// </summary>
        public string ActionUrl { get; set; }
    }
}
