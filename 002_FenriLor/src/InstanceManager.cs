using System;
using System.Collections;
using System.Security.Principal;
using System.Windows.Forms;

using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;


namespace FenriLor
{
    class InstanceManager
    {
        // A Global string (across all user sessions). Must be unique to all user sessions.
        // Change this string for your specific application.
        private static string InstanceName = @"WelsaRix IP Printer.exe_{505445B8-E9BE-4166-A966-8F6B08DD8844}";
        private static string IpcServerName = @"WelsaRix IP Printer.exe_{505445B8-E9BE-4166-A966-8F6B08DD8844}_Server";
        private static string IpcClientName = @"WelsaRix IP Printer.exe_{505445B8-E9BE-4166-A966-8F6B08DD8844}_Client";

        /// <summary>
        /// Checks to see if a previous instance is already running.
        /// </summary>
        /// <param name="eventWaitHandle"></param>
        /// <returns></returns>
        public static bool IsApplicationInstanceAlreadyRunning(out EventWaitHandle eventWaitHandle)
        {
            // When the handle already exists, the caller gets the opened handle; otherwise it gets
            // a newly created one that it now owns.
            eventWaitHandle = null;
            bool res;
            bool createdNew;
            var runOnceEvent = false;
            try
            {
                eventWaitHandle = EventWaitHandle.OpenExisting(InstanceName);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // The instance event handle name has not been created.
                runOnceEvent = true;
            }

            if (runOnceEvent == false)
            {
                // The instance event handle already exists.
                res = true;
            }
            else
            {
                // Creating the named event marks this process as the first instance, unless
                // another process created it since the check above.
                eventWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, InstanceName, out createdNew);
                res = !createdNew;
            }

            return res;
        }

        public static void SendValueTorunningInstance(String value)
        {
            // Register the Ipc channel.
            IpcChannel ipcChannel = new IpcChannel(IpcClientName);

            ChannelServices.RegisterChannel(ipcChannel);

            // Create an instance of the object that is on the server.
            ControllerObject remoteController = (ControllerObject)Activator.GetObject(typeof(ControllerObject),
            "ipc://" + IpcServerName + "/RemoteService");

            // GetObject returns a proxy without contacting the server, so a missing server shows
            // up on the call below, not in this check.
            if (remoteController != null)
            {
                remoteController.ProcessArgument(value);
            }
            else
            {
                MessageBox.Show("server not found");
            }
        }

        public static void StartIpcServer()
        {
            // Register the IPC Channel, reachable only by the current user.
            IDictionary properties = new Hashtable();
            properties["portName"] = IpcServerName;
            // Restricts connecting clients to the account that started the server.
            properties["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            // Fails registration if another process already owns this port name.
            properties["exclusiveAddressUse"] = true;

            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            // Low filter level limits which types may be deserialized from incoming calls.
            serverProvider.TypeFilterLevel = TypeFilterLevel.Low;

            IpcChannel ipcChannel = new IpcChannel(properties, null, serverProvider);

            ChannelServices.RegisterChannel(ipcChannel);

            // Register the service with the specified URI as a well-known service type on the server.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(ControllerObject), "RemoteService", WellKnownObjectMode.Singleton);
        }
    }
}
