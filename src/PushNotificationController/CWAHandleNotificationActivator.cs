using Microsoft.QueryStringDotNET;
using Windows.UI.Notifications;

namespace PushNotificationController
{
    /// <summary>
    /// Called by the platform with the arguments of a pressed toast button.
    /// </summary>
    public class CWAHandleNotificationActivator : INotificationActivationCallback
    {
        public void Activate(string appUserModelId, string invokedArgs)
        {
            InactivityToastHandler.Instance.InvokeHandler(QueryString.Parse(invokedArgs));
        }
    }
}
