/*
 * Handles an ini file that names an image in one of three ways: it runs WebPrint.exe from the
 * executable's folder, hands the image to ContObject.addattachment, or queues the image and ini
 * paths while on hold. Image and ini files that are run or attached are then deleted. The static
 * flags, count and the two queue lists are shared state: ControllerApp fills them from the
 * registry before calling ProcessArgument and saves them afterwards. The two-argument
 * ProcessArgument takes the given path, runs or attaches it, deletes every queued pair plus that
 * path, and empties the queue.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace FenriLor
{
    internal partial class ControllerObject
    {
        /// <summary>
        /// Same field order as the native Win32 COPYDATASTRUCT that goes with a WM_COPYDATA
        /// message.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public UInt32 dwData;
            public UInt32 cbData;
            public IntPtr lpData;
        }

        public const int SW_SHOWNORMAL = 1;
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// First constant : the title of the Window to send the message to with WM_COPYDATA
        /// </summary>
        public const String def_TagWndTitle = "Your Virtual Printer Example Title";

        /// <summary>
        /// Second constant : message ID
        /// </summary>
        public const int def_TagWndMsgID = 32768;

        /// <summary>
        /// Third constant : clipboard format 
        /// </summary>
        public const String def_ClipboardFormat = "Your Virtual Printer Example Clipboard Format";


        /// <summary>
        /// Returns nDefault when the section or key is absent.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileInt", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileInt(String lpAppName, String lpKeyName, int nDefault,
                                                       String lpFileName);

        /// <summary>
        /// Copies at most nSize characters into the builder and returns how many were copied, so
        /// longer values come back truncated.
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(String lpAppName, String lpKeyName, String lpDefault,
                                                          System.Text.StringBuilder lpReturnedString, int nSize,
                                                          String lpFileName);

        [DllImport("shell32.dll", EntryPoint = "ShellExecute", CharSet = CharSet.Auto)]
        public static extern IntPtr ShellExecute(IntPtr hwnd, String lpOperation,
                                               String lpFile, String lpParam, String lpDirectory, int nShowCmd);

        private String _ImgFileName = String.Empty;

        public String ImgFileName
        {
            get { return _ImgFileName; }
            set { _ImgFileName = value; }
        }


        /// <summary>
        /// Static, so every instance and ControllerApp see the same mode flags and queue.
        /// </summary>
        public static bool isWebClient = false;
        public static bool ishold = false;
        public static int count = 0;
        /// <summary>
        /// Parallel lists: image entry j belongs with ini entry j.
        /// </summary>
        public static ArrayList arraylist = new ArrayList();
        public static ArrayList iniArrayList = new ArrayList();

        /// <summary>
        /// Null or empty names are skipped, and an IOException is swallowed; if the image delete
        /// throws, the ini delete is skipped.
        /// </summary>
        private static void DeleteFile(String fileName, String iniFileName)
        {
            try
            {
                if (!String.IsNullOrEmpty(fileName))
                    File.Delete(fileName);
                if (!String.IsNullOrEmpty(iniFileName))
                    File.Delete(iniFileName);
            }
            catch (IOException)
            {
            }
        }

        private static void DeleteFile(ArrayList imagefileNames, ArrayList iniFileNames)
        {
            GC.Collect();
            try
            {
                // Pairs image entry j with ini entry j, so the ini list must be at least as long
                // as the image list.
                for (int j = 0; j < arraylist.Count; j++)
                {
                    DeleteFile(arraylist[j].ToString(), iniArrayList[j].ToString());
                }
            }
            catch (IOException)
            {
            }

        }

        /// <summary>
        /// Does nothing; ControllerApp calls it when no argument was given.
        /// </summary>
        public void Dummy()
        {
        }

        /// <summary>
        /// Reads FileCount from the section, then File0 to File{n-1}. Each read overwrites
        /// ImgFileName, so with FileCount 3 it ends holding File2. A missing FileCount gives 0 and
        /// leaves ImgFileName unchanged.
        /// </summary>
        private int LoadFilesFromIni(String szIniFileName, String szKeyName)
        {
            var stringBuilder = new StringBuilder(1024);

            int total = GetPrivateProfileInt(szKeyName, "FileCount", 0, szIniFileName);

            for (int i = 0; i < total; i++)
            {
                String szIndexName = "File" + i.ToString();
                GetPrivateProfileString(szKeyName, szIndexName, "", stringBuilder, 1024, szIniFileName);
                ImgFileName = stringBuilder.ToString();
            }

            return total;
        }

        private void LoadInfoFromIni(String szIniFileName)
        {
            // The image list is read from the section named "TIF".
            LoadFilesFromIni(szIniFileName, "TIF");
        }

        private int LoadValueFromIni(String szIniFileName, String szKeyName, String szValueName)
        {
            var stringBuilder = new StringBuilder(1024);

            int result = GetPrivateProfileString(szKeyName, szValueName, "", stringBuilder, 1024, szIniFileName);
            ImgFileName = stringBuilder.ToString();

            return result;
        }

        private void LoadWebClient()
        {
            // Quotes the path so that spaces in it stay one argument.
            String argument = "\"" + ImgFileName + "\"";
            Process proc = new Process();
            proc.StartInfo.Arguments = argument;
            proc.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WebPrint.exe");
            proc.Start();
            // Blocks until WebPrint.exe exits, so callers delete files only after it has finished
            // with them.
            proc.WaitForExit();
            proc.Dispose();
        }

        private void LoadWebClient(String commandlineArguments)
        {
            String argument = "\"" + commandlineArguments + "\"";
            Process proc = new Process();
            proc.StartInfo.Arguments = argument;
            proc.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WebPrint.exe");
            proc.Start();
            proc.WaitForExit();
            proc.Dispose();
        }

        public void ProcessArgument(String commandLineArgs)
        {

            // The argument itself is the ini path; it is kept so it can be deleted or queued with
            // its image.
            String iniFileName = commandLineArgs;

            LoadInfoFromIni(commandLineArgs);
            // Web client without hold: run and delete at once.
            if (isWebClient && !ishold)
            {
                LoadWebClient();
                DeleteFile(ImgFileName, iniFileName);
                return;
            }
            else if (isWebClient || ishold)
            {
                count++;
                arraylist.Add(ImgFileName);
                iniArrayList.Add(iniFileName);
            }
            else
            {
                new ContObject.ContObject().addattachment(ImgFileName);
                DeleteFile(ImgFileName, iniFileName);
            }

        }

        public void ProcessArgument(String commandLineArgs, int i)
        {
            if (isWebClient)
            {
                LoadWebClient(commandLineArgs);
                DeleteFile(arraylist, iniArrayList);
                File.Delete(commandLineArgs);
            }
            else if (!isWebClient)
            {
                new ContObject.ContObject().addattachment(commandLineArgs);
                DeleteFile(arraylist, iniArrayList);
                File.Delete(commandLineArgs);
            }
            // Fresh lists empty the queue after its files were deleted.
            count = 0;
            arraylist = new ArrayList();
            iniArrayList = new ArrayList();
            return;
        }
    }
}
