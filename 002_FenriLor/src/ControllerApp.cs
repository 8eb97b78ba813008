/*
 * Reads a saved web-client flag, hold flag and queue of pending image and ini paths from a
 * per-user registry key into the static fields of ControllerObject. It then passes the
 * command-line argument to ControllerObject. When holding, it writes the possibly grown queue back
 * to the key, and in every case it ends the process.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Win32;


namespace FenriLor
{
    class ControllerApp
    {
        /// <summary>
        /// Volatile so that a thread in the unlocked first null check of Instance sees a fully
        /// published object.
        /// </summary>
        private static volatile ControllerApp controllerApp;
        private static object syncRoot = new Object();


        public String fileName = String.Empty;
        public String iniFileName = String.Empty;

        ControllerObject controllerObject = new ControllerObject();

        /// <summary>
        /// Double-checked locking: the second null check inside the lock stops two threads that
        /// both passed the first check from each creating an instance.
        /// </summary>
        public static ControllerApp Instance
        {
            get
            {
                if (controllerApp == null)
                {
                    lock (syncRoot)
                    {
                        if (controllerApp == null)
                            controllerApp = new ControllerApp();
                    }
                }

                return controllerApp;
            }
        }
        public ControllerApp()
        {
        }

        private long _Compression = 2;
        private long _hRes = 100;  // Default 100 
        private long _vRes = 100;  // Default 100
        private int count;
        /// <summary>
        /// Both flags default to "False", so when the registry key holds one value or none, the
        /// hold branch below is skipped.
        /// </summary>
        String isWebClient = "False";
        String isHold = "False";
        public void ReadRegistry(String commandLineArgument)
        {
            RegistryKey rkey = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues");
            // CreateSubKey opens the key or creates it empty, and the stored values are read only
            // when the key holds more than one value.
            if (rkey.ValueCount > 1)
            {
                isWebClient = rkey.GetValue("IswebClient").ToString();
                isHold = rkey.GetValue("isOnHold").ToString();
                // The unboxing cast needs a DWord value, which is how Count is written back below.
                count = (int)rkey.GetValue("Count");
                // The comparison is exact and case-sensitive: any stored text other than "False",
                // even "false", turns web-client mode on.
                if (!(isWebClient == "False"))
                    ControllerObject.isWebClient = true;
                else
                    ControllerObject.isWebClient = false;

                // Only the exact text "True" turns hold on.
                if (!(isHold == "True"))
                    ControllerObject.ishold = false;
                else
                {
                    ControllerObject.ishold = true;
                    ControllerObject.count = count;
                }

            }
            if (isHold == "True")
            {
                ControllerObject.ishold = true;
                int j = 0;
                // Queued image paths sit under value names "0", "1", … and their ini paths under
                // "i0", "i1", …; with Count 2 it reads "0", "1", "i0" and "i1".
                for (; j < count; j++)
                {
                    ControllerObject.arraylist.Add(rkey.GetValue(j.ToString()));
                    ControllerObject.iniArrayList.Add(rkey.GetValue("i" + j.ToString()));

                }
                // Resyncs count to the loaded list length before ProcessArgument may add one more
                // entry.
                ControllerObject.count = ControllerObject.arraylist.Count;
                if (String.IsNullOrEmpty(commandLineArgument))
                {
                    controllerObject.Dummy();
                }
                else
                {
                    controllerObject.ProcessArgument(commandLineArgument);
                }
                // Writes back every entry, including one just queued: two held plus a new one
                // gives names "0"–"2", "i0"–"i2" and Count 3.
                for (j = 0; j < ControllerObject.arraylist.Count; j++)
                {
                    rkey.SetValue(j.ToString(), ControllerObject.arraylist[j].ToString());
                }
                for (j = 0; j < ControllerObject.iniArrayList.Count; j++)
                {
                    rkey.SetValue("i" + j.ToString(), ControllerObject.iniArrayList[j].ToString());
                }

                rkey.SetValue("Count", ControllerObject.arraylist.Count, RegistryValueKind.DWord);

            }
            else
            {
                // Without hold nothing is queued or saved, and the argument is handled at once.
                if (String.IsNullOrEmpty(commandLineArgument))
                {
                    controllerObject.Dummy();
                }
                else
                {
                    controllerObject.ProcessArgument(commandLineArgument);
                }
            }
            // Closing the key writes its values to disk before Kill ends the process.
            rkey.Close();
            // ReadRegistry runs before Application.Run in Main, so the Kill below ends the process
            // before any message loop starts.
            Application.Exit();
           System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }
}
