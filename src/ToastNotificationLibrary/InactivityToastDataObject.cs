namespace ToastNotificationLibrary
{
    /// <summary>
    /// The texts of the inactivity sign-out toast.
    /// </summary>
    public class InactivityToastDataObject
    {
        public string ToastMessageTitle { get; set; }
        public string ToastMessageContentTitle { get; set; }
        public string ToastMessageContent { get; set; }
        public string ToastMessageSubContent { get; set; }
    }
}
