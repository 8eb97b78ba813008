/*
 * Runs the print monitor as a tray icon on a form that is never shown. The constructor prepares
 * the per-user Temp output folder and seeds a per-user registry key. That key holds isOnHold,
 * IswebClient, Count and the queued paths: images under 0, 1… and INIs under i0, i1…. The
 * constructor then starts PrintDisp.exe if present and calls CreateMenu, which copies the key into
 * ControllerObject's static queue. Releasing Hold reloads the queue, joins several TIFFs into one
 * CCITT3 multi-page file through JoinTiff and ConvertToBitonal, and hands it to
 * ControllerObject.ProcessArgument. The handlers index menu items by position, so CreateMenu must
 * run first.
 */
using System;
using System.Net.Mail;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using FxIPPrinSysTray.Properties;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Collections;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Resources;

namespace FxIPPrinSysTray
{
    public class SystemTray : Form
    {
        public string fileName = string.Empty;
        /// <summary>
        /// Its queue is static, so ProcessArgument on this instance works on the lists that
        /// CreateMenu and Hold_Click fill through the class.
        /// </summary>
        ControllerObject controllerobject = new ControllerObject();
        /// <summary>
        /// Only JoinTiff's manipulateTif path reads these. ScaleImage sizes pages from them and
        /// stamps them as the output resolution.
        /// </summary>
        long _hRes = 100;
        long _vRes = 100;
        long _Compression = (long)EncoderValue.CompressionCCITT3;
        public ContextMenu cntxMenu = new ContextMenu();
        public NotifyIcon notifyicon = new NotifyIcon();
        /// <summary>
        /// isHold and isWebClient hold the registry's string values, and SetTooltip and the
        /// handlers compare them with "True" and "False".
        /// </summary>
        string isHold = "False";
        string isWebClient = "True";
        string onHoldValueName = "isOnHold";
        string webClientValueName = "IswebClient";
        string countValueName = "Count";
        ArrayList arraylist = new ArrayList();
        ArrayList iniArrayList = new ArrayList();
        /// <summary>
        /// Held-document count as last read from the registry Count value; the hold branch of
        /// Hold_Click also bumps it locally.
        /// </summary>
        private int count = 0;
        public string iniFileName = string.Empty;
        private bool iswebclient;
        private bool ishold;

        public SystemTray()
        {
            // CreateDirectory builds missing parents too, so both branches leave Welsarix\Temp in
            // place.
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Welsarix"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Welsarix\Temp");
            }
            else if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Welsarix\Temp"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Welsarix\Temp");
            }

            // Rewritten on every start to point at the Temp folder ensured above.
            RegistryKey softwareKey = Registry.CurrentUser.CreateSubKey("Software\\WelsaRix IP Printer");
            softwareKey.SetValue("OutputFolder", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Welsarix\Temp");
            softwareKey.Close();

            CreateMenu();

            this.notifyicon.Click += new EventHandler(notifyicon_Click);
            this.notifyicon.MouseDown += new MouseEventHandler(notifyicon_MouseDown);
            RegistryKey tempValue = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues");
            // Seeds defaults only when the key has no values at all. Count is a DWord so the (int)
            // casts in CreateMenu and the handlers can unbox it; a string there would throw
            // InvalidCastException.
            if (tempValue.ValueCount == 0)
            {
                Registry.SetValue(tempValue.ToString(), onHoldValueName, "False", RegistryValueKind.String);
                Registry.SetValue(tempValue.ToString(), webClientValueName, "True", RegistryValueKind.String);
                Registry.SetValue(tempValue.ToString(), countValueName, 0, RegistryValueKind.DWord);
            }
            // A key left open keeps its values cached, so later reads would miss FenriLor's writes.
            tempValue.Close();


            // Starts PrintDisp.exe without waiting, trying the System folder first and the 32-bit
            // system folder second. If neither has it, nothing starts.
            if (System.IO.File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\PrintDisp.exe"))
            {
                System.Diagnostics.Process.Start(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System) + "\\PrintDisp.exe");
            }
            else if (System.IO.File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.SystemX86) + "\\PrintDisp.exe"))
            {
                System.Diagnostics.Process.Start(System.Environment.GetFolderPath(System.Environment.SpecialFolder.SystemX86) + "\\PrintDisp.exe");
            }
        }
        protected void About_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("WelsaRix Print Monitor\nCopyright 2007-2022, WelsaRix, Inc.\nAll rights reserved.\n\nVersion: " + Application.ProductVersion, "About WelsaRix Print Monitor", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Returns a 1bpp copy in which a set bit is white, as in the default palette of
        /// Format1bppIndexed. A 1bpp input comes back as the same object. Other formats are drawn
        /// into a 32bpp ARGB copy, thresholded pixel by pixel, and packed eight pixels to a byte
        /// with the leftmost pixel in the high bit.
        /// </summary>
        Bitmap ConvertToBitonal(Bitmap original)
        {
            Bitmap source = null;
            Bitmap bitonalImage = null;

            if (original.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
            {
                source = original;
            }
            else
            {
                return original;
            }
            // If original bitmap is not already in 32 BPP, ARGB format, then convert
            if (original.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
            {
                // Drawing into Format32bppArgb makes every pixel four bytes in blue, green, red,
                // alpha order, which the index arithmetic below relies on.
                source = new Bitmap(original.Width, original.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                source.SetResolution(original.HorizontalResolution, original.VerticalResolution);
                using (Graphics g = Graphics.FromImage(source))
                {
                    g.DrawImageUnscaled(original, 0, 0);
                }
            }

            // Lock source bitmap in memory
            BitmapData sourceData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height),
              ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Copy image data to binary array
            int imageSize = sourceData.Stride * sourceData.Height;
            // Stride can exceed width times four. Each row's start is recomputed from the stride,
            // so padding bytes are skipped.
            byte[] sourceBuffer = new byte[imageSize];
            System.Runtime.InteropServices.Marshal.Copy(sourceData.Scan0, sourceBuffer, 0, imageSize);

            // Unlock source bitmap
            source.UnlockBits(sourceData);

            // Create destination bitmap
            bitonalImage = new Bitmap(source.Width, source.Height,
            System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            bitonalImage.SetResolution(source.HorizontalResolution, source.VerticalResolution);

            // Lock destination bitmap in memory
            BitmapData bitonalData = bitonalImage.LockBits(new Rectangle(0, 0,
              bitonalImage.Width, bitonalImage.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly,
              System.Drawing.Imaging.PixelFormat.Format1bppIndexed);

            // Copy image data to binary array
            imageSize = bitonalData.Stride * bitonalData.Height;
            // The new array is zero-filled, so pixels not set below stay black and row padding
            // stays zero.
            byte[] bitonalBuffer = new byte[imageSize];

            // Declare variables for scanline destinaton pointer calculation
            // and loop variants for each
            int srcStride = sourceData.Stride;
            int dstStride = bitonalData.Stride;
            int srcIndex = 0;
            int dstIndex = 0;
            byte pixel = 0;
            int bit = 0x80;
            int height = source.Height;
            int width = source.Width;
            // random.Next(4) picks among indices 0 to 3. Mask 0x80 passes a byte whose top bit is
            // set, and 0xC0 needs the top two bits.
            byte[] ditherMasks = new byte[] {0x80, 0x80, 0xc0, 0xc0, 0xe0 };
            byte ditherThreshold = 0xe0;
            // ditherRow starts true and flips before each row, so it is false on even rows and
            // true on odd ones. ditherColumn is never reset per row, so its phase at a row's start
            // depends on the width's parity; on row 0 it is false at x=0 and true at x=1.
            bool ditherRow = true;
            bool ditherColumn = true;
            int maskIndex = 0;
            // Seeded anew on each call, so converting the same page twice can give different
            // dither patterns.
            Random random = new Random();

            // Iterate scan lines
            for (int y = 0; y < height; y++)
            {
                srcIndex = y * sourceData.Stride;
                dstIndex = y * bitonalData.Stride;
                pixel = 0;
                bit = 0x80;
                // A pixel becomes white in three cases. Any of blue, green or red reaches the 0xE0
                // threshold. Green and red both pass the random mask on an odd row or where
                // ditherColumn is true. Or all three pass that mask, whatever the position.
                ditherRow = !ditherRow;

                // Iterate pixels in scan lines
                for (int x = 0; x < width; x++)
                {
                    // Toggle dither each pixel
                    ditherColumn = !ditherColumn;

                    // Generate random number - 0, 1, 2, 3 
                    // 0 = No dither, 1 = Lightest dither, 2 = Lighter dither, 3 = Light dither
                    maskIndex = random.Next(4);

                    // Detect absolute white or absolute light pixel
                    // Potentially add dither for walues less than ditherThreshold............
                    if ((sourceBuffer[srcIndex] & ditherThreshold) == ditherThreshold ||
                      (sourceBuffer[srcIndex + 1] & ditherThreshold) == ditherThreshold ||
                      (sourceBuffer[srcIndex + 2] & ditherThreshold) == ditherThreshold ||
                      ((sourceBuffer[srcIndex + 1] & sourceBuffer[srcIndex + 2]
                        & ditherMasks[maskIndex]) == ditherMasks[maskIndex] &&
                        (ditherRow || ditherColumn))||
                      (sourceBuffer[srcIndex] & sourceBuffer[srcIndex + 1] & sourceBuffer[srcIndex + 2]
                        & ditherMasks[maskIndex]) == ditherMasks[maskIndex])
                    {
                        // Example: a blue, green or red byte of 0xF0 masks to 0xE0 and is white
                        // outright. A byte of 0xD0 masks to 0xC0 and turns white only if a random
                        // mask test passes.
                        pixel += (byte)bit;
                    }

                    // Increment or reset bit
                    if (bit == 1)
                    {
                        // A byte is written only after eight pixels are packed: pixels x=0 to 7
                        // fill bits 0x80 down to 0x01, then dstIndex moves on.
                        bitonalBuffer[dstIndex] = pixel;
                        dstIndex++;
                        pixel = 0;
                        bit = 0x80;
                    }
                    else
                    {
                        bit >>= 1;
                    }

                    // Increment source index by 32 BPP
                    srcIndex += 4;
                }

                // Handle left over pixels
                if (bit != 0x80)
                {
                    // For a width that is not a multiple of eight the last byte is partial. Width
                    // 1700 gives 212 full bytes and a 213th holding four pixels in its high bits.
                    bitonalBuffer[dstIndex] = pixel;
                }
            }

            // Copy binary image data to destination bitmap
            System.Runtime.InteropServices.Marshal.Copy(bitonalBuffer, 0, bitonalData.Scan0, imageSize);

            // Unlock destination bitmap
            bitonalImage.UnlockBits(bitonalData);

            // Dispose of source if not originally supplied bitmap
            if (source != original)
            {
                // Only the temporary 32bpp copy is disposed; the caller's bitmap is left to the
                // caller.
                source.Dispose();
            }

            // Return 
            return bitonalImage;
        }

        /// <summary>
        /// Draws the image into a new 32bpp ARGB bitmap at the same resolution, leaving the caller
        /// to own both. JoinTiff uses it on 1bpp pages before rotating them.
        /// </summary>
        Bitmap ConvertToRGB(Bitmap original)
        {
            Bitmap source = new Bitmap(original.Width, original.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            source.SetResolution(original.HorizontalResolution, original.VerticalResolution);
            Graphics g = Graphics.FromImage(source);
            g.DrawImageUnscaled(original, 0, 0);
            g.Dispose();
            return source;
        }

        /// <summary>
        /// Builds the menu in a fixed order: item 0 is Fax to Web Client, 1 Fax to Outlook, 3 Hold
        /// and 5 Settings. Every handler refers to items by these positions, so inserting an item
        /// shifts them all. It then copies the registry state into the menu and into
        /// ControllerObject's statics.
        /// </summary>
        public void CreateMenu()
        {
            try
            {
                string webClient = "True";
                string hold = "False";
                int count = 0;

                Assembly assembly = Assembly.GetExecutingAssembly();
                ResourceManager rm = new ResourceManager("FxIPPrinSysTray.Properties.Resources", assembly);

                // Initialize the notify icon with default values
                notifyicon.Icon = (Icon)rm.GetObject("Printer");

                notifyicon.Visible = true;
                notifyicon.ContextMenu = cntxMenu;
                cntxMenu.MenuItems.Add(new MenuItem("Fax to Web Client", new System.EventHandler(this.Faxwebclient_Click)));
                cntxMenu.MenuItems.Add(new MenuItem("Fax to Outlook", new System.EventHandler(this.Faxoutlook_Click)));
                cntxMenu.MenuItems.Add(new MenuItem("-"));
                cntxMenu.MenuItems.Add(new MenuItem("Hold", new System.EventHandler(this.Hold_Click)));
                cntxMenu.MenuItems.Add(new MenuItem("-"));
                cntxMenu.MenuItems.Add(new MenuItem("WelsaRix Settings...", new System.EventHandler(this.WelsarixSettings_Click)));
                cntxMenu.MenuItems.Add(new MenuItem("About...", new System.EventHandler(this.About_Click)));
                cntxMenu.MenuItems.Add(new MenuItem("-"));
                cntxMenu.MenuItems.Add(new MenuItem("Exit", new System.EventHandler(this.Exit_Click)));

                RegistryKey tempValue = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues");

                // Values are read only when the key holds more than one value. With fewer, the
                // defaults above stand: web client on, hold off, count 0.
                if (tempValue.ValueCount > 1)
                {
                    webClient = tempValue.GetValue(webClientValueName).ToString();
                    hold = tempValue.GetValue(onHoldValueName).ToString();
                    count = (int)tempValue.GetValue(countValueName);
                    isHold = hold;
                }


                if (hold == "True" && count >= 1)
                {
                    // Example: hold "True" with Count 2 gives the text "Release 2 Document(s)".
                    cntxMenu.MenuItems[3].Text = "Release " + count.ToString() + " Document(s)";
                }

                if (hold == "True")
                {
                    cntxMenu.MenuItems[3].Checked = true;
                    ishold = true;
                    ControllerObject.ishold = true;
                    // Recall arraylist
                    ControllerObject.count = count;
                    // Appends paths in index order, images from values "0", "1"… and INIs from
                    // "i0", "i1"…, keeping the two lists aligned by index.
                    for (int i = 0; i < count; i++)
                    {
                        ControllerObject.arraylist.Add(tempValue.GetValue(i.ToString()));
                        ControllerObject.iniArrayList.Add(tempValue.GetValue("i" + i.ToString()));
                    }
                }
                else
                {
                    cntxMenu.MenuItems[3].Checked = false;
                    ishold = false;
                    ControllerObject.ishold = false;
                }
                tempValue.Close();

                if (webClient == "True")
                {
                    cntxMenu.MenuItems[0].Checked = true;
                    iswebclient = true;
                    ControllerObject.isWebClient = true;
                }
                else
                {
                    cntxMenu.MenuItems[1].Checked = true;
                    iswebclient = false;
                    ControllerObject.isWebClient = false;
                }

                // Settings stays disabled; its handler has no body.
                cntxMenu.MenuItems[5].Enabled = false;

                SetTooltip();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// When Hold is checked, writes this form's own arraylist and iniArrayList back under the
        /// numbered names and leaves Count as it is. The icon is hidden and disposed before
        /// Application.Exit so it does not remain in the tray.
        /// </summary>
        protected void Exit_Click(object sender, System.EventArgs e)
        {
            try
            {
                RegistryKey tempValue = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues");
                if (cntxMenu.MenuItems[3].Checked == true)
                {
                    for (int i = 0; i < arraylist.Count; i++)
                        tempValue.SetValue(i.ToString(), arraylist[i].ToString());
                    for (int i = 0; i < iniArrayList.Count; i++)
                        tempValue.SetValue("i" + i.ToString(), iniArrayList[i].ToString());
                }
                tempValue.Close();

                notifyicon.Visible = false;
                notifyicon.Dispose();

                
                System.Windows.Forms.Application.Exit();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected void WelsarixSettings_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Records the choice as a bool, which SetValue stores as the string "False", so the "True"
        /// comparisons elsewhere read it back. ControllerObject.isWebClient is not changed here;
        /// Hold_Click reloads it from the registry when the queue is released.
        /// </summary>
        protected void Faxoutlook_Click(object sender, System.EventArgs e)
        {
            cntxMenu.MenuItems[1].Checked = true;
            cntxMenu.MenuItems[0].Checked = false;
            using (RegistryKey tempValue = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues"))
                tempValue.SetValue(webClientValueName, false);
            SetTooltip();
        }

        /// <summary>
        /// Mirror of Faxoutlook_Click: stores "True" for IswebClient and checks item 0.
        /// </summary>
        protected void Faxwebclient_Click(object sender, System.EventArgs e)
        {
            cntxMenu.MenuItems[0].Checked = true;
            cntxMenu.MenuItems[1].Checked = false;
            using (RegistryKey tempValue = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues"))
                tempValue.SetValue(webClientValueName, true);
            SetTooltip();
        }

        /// <summary>
        /// Returns the first installed encoder with MIME type image/tiff, or null when there is
        /// none.
        /// </summary>
        private ImageCodecInfo GetTiffInfo()
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo ici in encoders)
            {
                if (ici.MimeType == "image/tiff")
                {
                    return ici;
                }
            }
            return null;
        }

        /// <summary>
        /// Flips the Hold check. On release it reloads state from the registry, marks hold off,
        /// rebuilds ControllerObject's queue and sends it. Several files are joined into one new
        /// TIFF, which the chosen overload deletes afterwards. A single file is sent as is, and an
        /// empty queue sends nothing. On hold it only records isOnHold "True" and bumps the local
        /// count.
        /// </summary>
        protected void Hold_Click(object sender, System.EventArgs e)
        {
            if (cntxMenu.MenuItems[3].Checked)
            {
                cntxMenu.MenuItems[3].Checked = false;
                ControllerObject.ishold = false;
            }
            else
            {
                cntxMenu.MenuItems[3].Checked = true;
                ControllerObject.ishold = true;
            }

            Guid g = Guid.NewGuid();
            // A fresh GUID name in the Temp folder keeps the joined file from clashing with queued
            // files or earlier joins.
            string outputfile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Welsarix\Temp\" + g + ".tif";
            if (!(cntxMenu.MenuItems[3].Checked))// is unchecked... Meaning user wants to release the option now...
            {
                RegistryKey tempValue = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues");
                // With one value or none, the fields keep their last values and the queue reload
                // below uses the old count.
                if (tempValue.ValueCount > 1)
                {
                    isWebClient = tempValue.GetValue(webClientValueName).ToString();
                    isHold = tempValue.GetValue(onHoldValueName).ToString();
                    count = (int)tempValue.GetValue(countValueName);
                    tempValue.SetValue(onHoldValueName, "False");
                }
                if (isWebClient == "True")
                {
                    ControllerObject.isWebClient = true;
                }
                else
                {
                    ControllerObject.isWebClient = false;
                }

                if (isHold == "True")
                {
                    // CreateMenu loaded the queue at start too: the registry's copy replaces it, so
                    // no job is sent twice.
                    ControllerObject.arraylist.Clear();
                    ControllerObject.iniArrayList.Clear();
                    for (int i = 0; i < count; i++)
                    {
                        ControllerObject.arraylist.Add(tempValue.GetValue(i.ToString()));
                        ControllerObject.iniArrayList.Add(tempValue.GetValue("i" + i.ToString()));
                    }
                }
                else
                {
                    cntxMenu.MenuItems[3].Checked = false;
                    ishold = false;
                    ControllerObject.ishold = false;
                }

                // Example: Count 3 with values "0", "1", "2" joins three files into outputfile,
                // page order following index order.
                if (ControllerObject.arraylist.Count > 1)
                {
                    // ToArray(typeof(string)) needs every entry to be a string; a non-string
                    // registry value throws InvalidCastException.
                    string[] stringArray = (string[])ControllerObject.arraylist.ToArray(typeof(string));

                    this.JoinTiff(stringArray, outputfile, false);

                    // The registry queue is cleared before sending. DeleteValue throws
                    // ArgumentException for an absent name, so every pair up to Count must exist.
                    tempValue.SetValue("Count", 0, RegistryValueKind.DWord);
                    for (int i = 0; i < count; i++)
                    {
                        tempValue.DeleteValue(i.ToString());
                        tempValue.DeleteValue("i" + i.ToString());
                    }
                    // ProcessArgument deletes the queued images and INIs and resets the static
                    // queue; this overload also deletes outputfile.
                    controllerobject.ProcessArgument(outputfile, 1);
                }
                else if (ControllerObject.arraylist.Count == 1)
                {
                    tempValue.SetValue("Count", 0, RegistryValueKind.DWord);
                    for (int i = 0; i < count; i++)
                    {
                        tempValue.DeleteValue(i.ToString());
                        tempValue.DeleteValue("i" + i.ToString());
                    }
                    // No joined file exists here; ProcessArgument still deletes the queued image
                    // itself after sending it.
                    controllerobject.ProcessArgument(ControllerObject.arraylist[0].ToString());
                }
                tempValue.SetValue(onHoldValueName, "False");
                tempValue.Close();
            }
            else if (cntxMenu.MenuItems[3].Checked == true)
            {
                cntxMenu.MenuItems[3].Checked = true;
                // Raises only the field, not the registry Count; the next icon click or mouse-down
                // replaces it with the registry value.
                count++;
                using (RegistryKey tempValue = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues"))
                    tempValue.SetValue(onHoldValueName, "True");
            }
            SetTooltip();
        }

        /// <summary>
        /// Writes every frame of every input, in order, as a CCITT3 page of one multi-page TIFF at
        /// output. The first page is saved with MultiFrame, later pages are added with
        /// FrameDimensionPage, and a final Flush closes the file. inputs must be non-empty, or bmp
        /// is still null at the Flush.
        /// </summary>
        public void JoinTiff(string[] inputs, string output, bool manipulateTif)
        {
            // _Compression is EncoderValue.CompressionCCITT3, which the TIFF encoder accepts
            // only for 1bpp images, so every page is made bitonal before it is saved.
            EncoderParameters firstPageParams = new EncoderParameters(2);
            firstPageParams.Param[0] = new EncoderParameter(Encoder.Compression, _Compression);
            firstPageParams.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);

            EncoderParameters nextPageParams = new EncoderParameters(2);
            nextPageParams.Param[0] = new EncoderParameter(Encoder.Compression, _Compression);
            nextPageParams.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);

            EncoderParameters epFlush = new EncoderParameters(1);
            epFlush.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);

            ImageCodecInfo ic = GetTiffInfo();

            Bitmap bmp = null;
            Bitmap src = null;
            Bitmap dest = null;
            Bitmap page = null;
            Bitmap monochrome = null;

            try
            {
                for (int i = 0; i < inputs.Length; i++)
                {
                    if (src != null)
                        src.Dispose();
                    src = (Bitmap)Image.FromFile(inputs[i].Trim());

                    // Frame count along the file's first dimension, 1 for a single-page image.
                    var frameDimension = new FrameDimension(src.FrameDimensionsList[0]);
                    int pageCounter = src.GetFrameCount(frameDimension);
                    for (int j = 0; j < pageCounter; j++)
                    {
                        try
                        {
                            src.SelectActiveFrame(FrameDimension.Page, j);
                            page = src.Clone() as Bitmap;
                            if (manipulateTif)
                            {
                                // With manipulateTif, a page whose vertical resolution is at least
                                // its horizontal and which is wider than tall is turned 90 degrees
                                // to portrait. A 1bpp page is first copied to 32bpp, and the using
                                // block disposes the 1bpp clone.
                                if (page.VerticalResolution > page.HorizontalResolution || page.VerticalResolution == page.HorizontalResolution)
                                {
                                    if (page.Height < page.Width)
                                    {
                                        if (page.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                                            using (Bitmap oneBit = page) page = ConvertToRGB(oneBit);
                                        page.RotateFlip(RotateFlipType.Rotate90FlipNone);
                                    }
                                }
                                // Scales to the fixed width set in ScaleImage, then makes the page
                                // 1bpp unless scaling kept it 1bpp.
                                dest = ScaleImage(page, _hRes, _vRes);
                                if (dest.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                                {
                                    monochrome = ConvertToBitonal(dest);
                                }
                                else
                                    monochrome = dest.Clone() as Bitmap;
                            }

                            else // Collate the TIF pages
                            {
                                if (page.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
                                    monochrome = ConvertToBitonal(page);
                                else
                                    monochrome = page.Clone() as Bitmap;
                                // dest and monochrome are the same bitmap here, so the finally
                                // block reaches one object through both names.
                                dest = monochrome;

                            }

                            if (j == 0 && i == 0)
                            {
                                // bmp is a separate clone because monochrome is disposed in the
                                // finally below, while bmp must stay alive as the file's root
                                // frame until Flush.
                                bmp = monochrome.Clone() as Bitmap;
                                bmp.Save(output, ic, firstPageParams);
                            }
                            else
                            {
                                // Appends the page to the file that bmp.Save opened.
                                bmp.SaveAdd(monochrome, nextPageParams);
                            }
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        finally
                        {
                            if (page != null)
                            {
                                page.Dispose();
                            }
                            if (monochrome != null)
                            {
                                monochrome.Dispose();
                            }
                            if (dest != null)
                            {
                                dest.Dispose();
                            }
                        }
                    }
                }
                // Flush finishes the multi-page file; until it runs, the file stays open in bmp's
                // encoder.
                bmp.SaveAdd(epFlush);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (bmp != null)
                {
                    bmp.Dispose();
                }
                if (src != null)
                {
                    src.Dispose();
                }

            }
        }

        /// <summary>
        /// Refreshes the Hold item from the registry. isOnHold "True" with Count &gt;= 1 shows
        /// "Release n Document(s)" and leaves the check as is. "False" shows "Hold" unchecked, and
        /// "True" with Count 0 shows "Hold" checked. Any other string changes nothing.
        /// </summary>
        private void notifyicon_Click(object sender, EventArgs e)
        {
            RegistryKey tempValue = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues");
            if (tempValue.ValueCount > 1)
            {
                isHold = tempValue.GetValue(onHoldValueName).ToString();
                count = (int)tempValue.GetValue(countValueName);
            }
            tempValue.Close();

            if (isHold == "True" && count >= 1)
            {
                cntxMenu.MenuItems[3].Text = "Release " + count.ToString() + " Document(s)";
            }
            else if (isHold == "False")
            {
                cntxMenu.MenuItems[3].Text = "Hold";
                cntxMenu.MenuItems[3].Checked = false;
            }
            else if (isHold == "True" && count < 1)
            {
                cntxMenu.MenuItems[3].Text = "Hold";
                cntxMenu.MenuItems[3].Checked = true;
            }

            SetTooltip();
        }

        /// <summary>
        /// Same refresh as notifyicon_Click, run on mouse-down so the context menu opens with
        /// current text.
        /// </summary>
        private void notifyicon_MouseDown(object sender, MouseEventArgs e)
        {
            RegistryKey tempValue = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues");
            if (tempValue.ValueCount > 1)
            {
                isHold = tempValue.GetValue(onHoldValueName).ToString();
                count = (int)tempValue.GetValue(countValueName);
            }
            tempValue.Close();

            if (isHold == "True" && count >= 1)
            {
                cntxMenu.MenuItems[3].Text = "Release " + count.ToString() + " Document(s)";
            }
            else if (isHold == "False")
            {
                cntxMenu.MenuItems[3].Text = "Hold";
                cntxMenu.MenuItems[3].Checked = false;
            }
            else if (isHold == "True" && count < 1)
            {
                cntxMenu.MenuItems[3].Text = "Hold";
                cntxMenu.MenuItems[3].Checked = true;
            }

            SetTooltip();
        }

        /// <summary>
        /// Resizes to a fixed width of 1728 pixels, with the height taken from the 8.3 by 11.7
        /// proportion at hRes and vRes. At 100 and 100 that is 830 by 1170, ratio 1728/830 ≈ 2.082,
        /// height (int)(1170 × 2.082) = 2435. An image already 1728 by 2435 comes back as a clone.
        /// Any other is stretched onto a white background without keeping its aspect ratio.
        /// </summary>
        private Bitmap ScaleImage(Image img, float hRes, float vRes)
        {
            SizeF letterSize = new SizeF(8.3f, 11.7f);

            Size sz = new Size((int)(letterSize.Width * hRes), (int)(letterSize.Height * vRes));
            int imageWidth = sz.Width;
            int imageHeight = sz.Height;

            double ratio = 1728.0 / imageWidth;
            int destWidth = 1728;
            int destHeight = (int)(imageHeight * ratio);


            Bitmap outputImage = img.Clone() as Bitmap;
            if (img.Height != destHeight || img.Width != destWidth)
            {
                outputImage.Dispose();
                // new Bitmap(width, height) is 32bpp ARGB, so JoinTiff still converts the result
                // to 1bpp.
                outputImage = new Bitmap(destWidth, destHeight);
                outputImage.SetResolution(hRes, vRes);

                using (Graphics gr = Graphics.FromImage(outputImage))
                {
                    gr.Clear(Color.White);
                    gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    gr.DrawImage(img, new Rectangle(0, 0, destWidth, destHeight), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                }
            }
            return outputImage;
        }

        /// <summary>
        /// Starts from the destination shown by item 0's check and, when isHold is "True", appends
        /// the count or "(Hold)". Example: web client with count 2 gives "Fax to Web Client
        /// Selected, (2 documents ready)".
        /// </summary>
        private void SetTooltip()
        {
            if (cntxMenu.MenuItems[0].Checked)
            {
                notifyicon.Text = "Fax to Web Client Selected";
            }
            else
            {
                notifyicon.Text = "Fax to Outlook Selected";
            }

            if (isHold == "True")
            {
                if (count > 0)
                {
                    notifyicon.Text = notifyicon.Text + ", (" + count.ToString() + " documents ready)";
                }
                else
                {
                    notifyicon.Text = notifyicon.Text + ", (Hold)";
                }
            }
        }        
    }
}
