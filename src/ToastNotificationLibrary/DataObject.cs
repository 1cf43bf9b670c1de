namespace ToastNotificationLibrary
{
    /// <summary>
    /// A toast message as received, before its texts are formatted.
    /// </summary>
    public class DataObject
    {
        public InactivityToastDataObject data;
    }
}
