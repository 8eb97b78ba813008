/*
 * Reads image file names from the "TIF" section of an INI file, hands the file to WebPrint.exe or
 * to a new Outlook mail, and then deletes the image and the INI file. The public flags isWebClient
 * and ishold, set by the caller, choose the branch. With ishold set, the one-argument
 * ProcessArgument only queues each image and INI name in arraylist and iniArrayList. The
 * two-argument overload later sends one path, deletes every queued pair and that path, and then
 * empties the queue.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using System.Collections;


namespace ContObject
{
    public class ContObject
    {

        public struct COPYDATASTRUCT
        {
            public uint dwData;
            public uint cbData;
            public IntPtr lpData;
        }
        public const int SW_SHOWNORMAL = 1;

        public const int WM_COPYDATA = 0x004A;
        public const string def_TagWndTitle = "Your Virtual Printer Example Title";
        public const int def_TagWndMsgID = 0X8000;
        public const string def_ClipboardFormat = "Your Virtual Printer Example Clipboard Format";
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParam, string lpDirectory, int nShowCmd);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);
        
        public bool isWebClient = false;
        public bool ishold = false;
        public int count = 0;
        public ArrayList arraylist = new ArrayList();
        public ArrayList iniArrayList = new ArrayList();
        /// <summary>
        /// Backing field for ImgFileName; the parameterless LoadWebClient reads it directly, so the
        /// INI must be loaded first.
        /// </summary>
        private string fileName = string.Empty;
        public string ImgFileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }
        public void Dummy()
        {
        }
        /// <summary>
        /// The argument is the INI file path. For example, isWebClient false and ishold false
        /// attaches the image to a mail, then deletes the image and the INI.
        /// </summary>
        public void ProcessArgument(string commandLineArgs)
        {
            string iniFileName = commandLineArgs;
            LoadInfoFromIni(commandLineArgs);
            if ((isWebClient) && (!ishold))
            {
                LoadWebClient();
                DeleteFile(fileName, iniFileName);
            }
            else if ((!isWebClient) && (!ishold))
            { 
                //This proses is sending email
                addattachment(ImgFileName);
                DeleteFile(ImgFileName, iniFileName);

            }
            else
            {
                // Index i in arraylist and index i in iniArrayList always form one pair, so both
                // lists must grow together.
                count = count + 1;
                arraylist.Add(ImgFileName);
                iniArrayList.Add(iniFileName);
            }
         }

        /// <summary>
        /// Here commandLineArgs is the path that is sent, not an INI file; it is deleted after the
        /// queued pairs.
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
                //This proses is sending email
                addattachment(commandLineArgs);
                DeleteFile(arraylist, iniArrayList);
                File.Delete(commandLineArgs);

            }
            // Resetting the queue lets the next batch of held jobs start empty.
            count = 0;
            arraylist=new ArrayList();
            iniArrayList = new ArrayList();
        }
        private void LoadWebClient()
        {
            // The quotes keep a path with spaces as a single argument.
            string parameter = "\"" + fileName + "\"";

            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = parameter;
          
            p.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "WebPrint.exe");
            p.Start();
            // Blocking until WebPrint exits keeps the file in place while WebPrint may still use
            // it; the caller deletes it afterwards.
            p.WaitForExit();
            p.Dispose();

        }
        private void LoadWebClient(string commandlineArguments)
        {
            string parameter = "\"" + commandlineArguments + "\"";

            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.Arguments = parameter;
            p.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "WebPrint.exe");
            p.Start();
            p.WaitForExit();
            p.Dispose();

        }

        public void addattachment(string filename)
        {
              try
              {
              Microsoft.Office.Interop.Outlook.Application appOutlook =
                new Microsoft.Office.Interop.Outlook.ApplicationClass();
              MailItem mailItem = (MailItem)appOutlook.CreateItem(OlItemType.olMailItem);
              int ole = 1;
              // The value 1 is olByValue, so a copy of the file is attached at position 1 with the
              // path as its display name. Display(true) is modal, so this call returns only after
              // the mail window closes.
              mailItem.Attachments.Add(filename, ole, 1, filename);
              ((_MailItem)mailItem).Display(true);
              }
              catch (System.Exception)
             {
               // Any exception while creating or showing the mail shows this message, and the
               // caller still deletes the files afterwards.
               MessageBox.Show("Microsoft Outlook is not installed.");
              }

        }
        /// <summary>
        /// Reads one value into ImgFileName and returns the count of characters copied; a value
        /// longer than the 1024-character buffer is cut short.
        /// </summary>
        private int LoadValueFromIni(string szIniFileName, string szKeyName, string szValueName)
        {
            StringBuilder szValue = new StringBuilder(1024);
            int nRet = GetPrivateProfileString(szKeyName, szValueName, "", szValue, 1024, szIniFileName);
            ImgFileName = szValue.ToString();
            return nRet;
            

        }

        /// <summary>
        /// Reads FileCount and then File0 to File(n-1), and each read overwrites ImgFileName, so
        /// the last one wins. For example, FileCount=3 leaves File2's value. If FileCount is
        /// missing, it is taken as 0, the loop is skipped and ImgFileName stays unchanged.
        /// </summary>
        private int LoadFilesFromIni(string szIniFileName, string szKeyName)
        {
            StringBuilder szValue = new StringBuilder(1024);

            string szValueName = "FileCount";
            int nRet;
            int nCount = GetPrivateProfileInt(szKeyName, szValueName, 0, szIniFileName);

            for (int i = 0; i < nCount; i++)
            {
                szValueName = "File" + i.ToString();
                nRet = GetPrivateProfileString(szKeyName, szValueName, "", szValue, 1024, szIniFileName);
                ImgFileName = szValue.ToString();
            }

            return nCount;
        }

        private void LoadInfoFromIni(string szIniFileName)
        {
            string szKeyName = "TIF";
            LoadFilesFromIni(szIniFileName, szKeyName);
            
        }

        /// <summary>
        /// Each file is deleted only when a name is given. IOException is ignored, and other
        /// exceptions reach the caller.
        /// </summary>
        private void DeleteFile(string fileName, string iniFileName)
        {
            try
            {
                if (!string.IsNullOrEmpty(fileName))
                    File.Delete(fileName);
                if (!string.IsNullOrEmpty(iniFileName))
                    File.Delete(iniFileName);
            }
            catch (IOException)
            {
            }
        }
        /// <summary>
        /// Walks the queue fields in step, deleting each image and INI pair through the single-pair
        /// overload, which ignores an IOException on that pair.
        /// </summary>
        private void DeleteFile(ArrayList imagefileNames, ArrayList iniFileNames)
        {
            GC.Collect();
            try
            {
                for (int i = 0; i < arraylist.Count; i++) { 
                 DeleteFile(arraylist[i].ToString(), iniArrayList[i].ToString());
                }
              
            }
            catch (IOException)
            {
            }
        }
    }
}
