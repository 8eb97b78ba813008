/*
 * Holds the print-job queue that the tray program shares through static fields: two parallel lists
 * of image and INI paths, a count, and hold and destination flags. ProcessArgument sends one path
 * in one of two ways. It either runs WebPrint.exe beside the executable and waits for it to exit,
 * or passes the path to ContObject's addattachment. After sending, it deletes every queued image
 * and INI file and resets the queue to empty. Because the queue is static, SystemTray's writes
 * through the class and calls on its own instance see the same lists. The INI helpers read names
 * through the Win32 profile API into ImgFileName, each read replacing the last.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace FxIPPrinSysTray
{
    internal partial class ControllerObject
    {
        public const int def_TagWndMsgID = 0x8000;

        //Your unique Clipboard format 
        public const string def_ClipboardFormat = "Your Virtual Printer Example Clipboard Format";
        //Your unique window Title... 
        public const string def_TagWndTitle = "Your Virtual Printer Example Title";

        public const int SW_SHOWNORMAL = 1;
        public const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// Returns nDefault when the file, section or key is absent, which is how LoadFilesFromIni
        /// gets 0 for a missing FileCount.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName,
            int nDefault, string lpFileName);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName,
            string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ShellExecute(
        IntPtr hwnd, string lpOperation, string lpFile, string lpParam,
        string lpDirectory, int nShowCmd);


        private string fileName = string.Empty;
        /// <summary>
        /// Index x of arraylist and iniArrayList belongs to the same job. DeleteFile reads
        /// iniArrayList[x] for every x in arraylist, so iniArrayList must be at least as long.
        /// </summary>
        public static ArrayList arraylist = new ArrayList();
        public static int count = 0;
        public static ArrayList iniArrayList = new ArrayList();
        public static bool isWebClient = true;
        public static bool ishold = false;

        /// <summary>
        /// Walks the static lists, not its arguments, and deletes each image together with the INI
        /// at the same index. A shorter iniArrayList raises ArgumentOutOfRangeException, which the
        /// IOException handler does not catch.
        /// </summary>
        private void DeleteFile(ArrayList imagefileNames, ArrayList iniFileNames)
        {

            GC.Collect();
            try
            {
                for (int x = 0; x < arraylist.Count; x++)
                {
                    this.DeleteFile(arraylist[x].ToString(), iniArrayList[x].ToString());
                }
            }
            catch (IOException)
            {
            }
        }

        private void DeleteFile(string fileName, string iniFileName)
        {
            try
            {
                    // An IOException here skips the ini delete and leaves both files on disk. A
                    // file that does not exist is not an error for File.Delete, and a job without
                    // an image has no image to delete.
                    if (!String.IsNullOrEmpty(fileName))
                        File.Delete(fileName);
                    if (!String.IsNullOrEmpty(iniFileName))
                        File.Delete(iniFileName);
            }
            catch (IOException)
            { }

        }

        public void Dummy()
        {

        }

        /// <summary>
        /// Reads FileCount from the section szKeyName, then File0 to File{n-1}. Each value
        /// overwrites ImgFileName, so with FileCount=3 only File2 remains and 3 is returned. A
        /// missing count gives 0 and leaves ImgFileName untouched.
        /// </summary>
        private int LoadFilesFromIni(String szIniFileName, String szKeyName)
        {
            // GetPrivateProfileString cuts short any value longer than the 1024-character buffer.
            StringBuilder szValue = new StringBuilder(1024);
            String szValueName = "FileCount";

            int ncount = GetPrivateProfileInt(szKeyName, szValueName, 0, szIniFileName);

            for (int i = 0; i < ncount; i++)
            {
                szValueName = "File" + i.ToString();
                GetPrivateProfileString(szKeyName, szValueName, "", szValue, 1024, szIniFileName);
                ImgFileName = szValue.ToString();
            }

            return ncount;
        }

        private void LoadInfoFromIni(String szIniFileName)
        {
            LoadFilesFromIni(szIniFileName, "TIF"); //load TIF information
        }

        private int LoadValueFromIni(String szIniFileName, String szKeyName, String szValueName)
        {
            StringBuilder szValue = new StringBuilder(1024);

            // Returns the number of characters copied. A missing value yields 0 and sets
            // ImgFileName to an empty string.
            int n = GetPrivateProfileString(szKeyName, szValueName, "", szValue, 1024, szIniFileName);
            ImgFileName = szValue.ToString();
            return n;
        }

        private void LoadWebClient()
        {

            // Quoting keeps a path with spaces as one argument for WebPrint.exe.
            String AppArgs = "\"" + fileName + "\"";

            Process app = new Process();
            app.StartInfo.Arguments = AppArgs;
            app.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WebPrint.exe");
            app.Start();
            app.WaitForExit();
            app.Dispose();
        }

        private void LoadWebClient(string commandlineArguments)
        {

            String AppArgs = "\"" + commandlineArguments + "\"";
            Process app = new Process();
            app.StartInfo.Arguments = AppArgs;
            app.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "WebPrint.exe");
            app.Start();
            // WaitForExit blocks the calling thread, so ProcessArgument deletes the queued files
            // only after WebPrint.exe has finished.
            app.WaitForExit();
            app.Dispose();
        }

        public void ProcessArgument(string commandLineArgs)
        {
                // isWebClient, which SystemTray sets from the registry, picks the destination.
                // Either way the whole queue is deleted afterwards, not only commandLineArgs.
                if (isWebClient)
                {
                    LoadWebClient(commandLineArgs);
                    DeleteFile(arraylist, iniArrayList);
                }
                else if (!isWebClient)
                {
                    new ContObject.ContObject().addattachment(commandLineArgs);
                    DeleteFile(arraylist, iniArrayList);
                }
                // Resetting count and swapping in new lists leaves the queue empty for the next
                // hold.
                count = 0;
                arraylist = new ArrayList();
                iniArrayList = new ArrayList();
        }
        /// <summary>
        /// The int only selects this overload, which also deletes commandLineArgs itself after
        /// sending. SystemTray uses it for the joined TIFF it creates.
        /// </summary>
        public void ProcessArgument(string commandLineArgs, int i)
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
                count = 0;
                arraylist = new ArrayList();
                iniArrayList = new ArrayList();
        }
        #region "properties"

        /// <summary>
        /// Backs fileName, which the argument-less LoadWebClient passes to WebPrint.exe.
        /// </summary>
        public string ImgFileName
        {
            get { return fileName; }
            set { fileName = value; }
        }
        /// <summary>
        /// Matches the layout of the Win32 COPYDATASTRUCT carried by WM_COPYDATA, where cbData is
        /// the byte count of the block at lpData.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public uint dwData;
            public uint cbData;
            public IntPtr lpData;
        }

        #endregion
    }

}
