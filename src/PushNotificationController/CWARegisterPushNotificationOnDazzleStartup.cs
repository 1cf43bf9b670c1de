/*
 * Registers the app ID and COM server for the toast activator and then the activator itself,
 * tracing success; any exception is only logged, so startup continues.
 */
using System;
using Dazzle.Logger;

namespace PushNotificationController
{
    public class CWARegisterPushNotificationOnDazzleStartup
    {
        // Register toast.
        public static void Register()
        {
            try
            {
                // If this first step throws, the activator registration is skipped as well.
                CWANotificationManager.RegisterAumidAndComServer<CWAHandleNotificationActivator>("Obrotro.Workspace");
                CWANotificationManager.RegisterActivator<CWAHandleNotificationActivator>();
                Tracer.DServices.Trace("Push Notification Register is Successful.");
            }
            catch (Exception e)  // Failure on notification register should not block the app.
            {
                Tracer.DServices.Error("Exception Occur while Registring the Device " + e.ToString());
            }
        }
    }
}
