/*
 * Runs as a hidden form with a notification-area icon and turns print jobs into delivery of a TIFF
 * image. Each job arrives as an INI file path, from the first command-line argument, a WM_COPYDATA
 * message or a custom window message that reads the clipboard. ProcessArgument reads the image
 * path from the INI file's [TIF] section, then either runs WebPrint.exe on it or passes it to
 * ContObject's addattachment, and deletes the image and INI files. While Hold is checked, jobs are
 * queued in two parallel lists instead. Releasing Hold joins several queued images into one
 * multipage TIFF with JoinTiff before sending it. The menu choices and the queue are saved to the
 * current user's registry on Exit and restored by CreateMenu at startup.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Diagnostics;
using System.Resources;
using System.Collections;
using Microsoft.Win32;

namespace FenriLor
{
	public partial class StartupForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Tray menu whose items are read and checked by position: 0 and 1 are the two mutually
		/// exclusive delivery targets, 2 is Hold and 3 is settings, so CreateMenu must add them in
		/// exactly this order.
		/// </summary>
		public ContextMenu cntxMenu = new System.Windows.Forms.ContextMenu();
		public NotifyIcon notifyicon = new System.Windows.Forms.NotifyIcon();
		public const int SW_SHOWNORMAL = 1;
		public const int WM_COPYDATA = 74;
		public const string def_TagWndTitle = "Welsarix IP Printer";
		/// <summary>
		/// Expected both as the dwData tag of WM_COPYDATA and as the custom message number handled
		/// in DefWndProc; 0x8000 is the first value of the WM_APP range.
		/// </summary>
		public const int def_TagWndMsgID = 0x8000;
		public const string def_ClipboardFormat = "Your Virtual Printer Example Clipboard Format";
		public string fileName = string.Empty;
		public string iniFileName = string.Empty;
		public bool isWebClient;
		public bool ishold;
		public int count;
		/// <summary>
		/// Compression and target resolution (dots per inch) used by JoinTiff; the resolutions only
		/// take effect when JoinTiff is asked to rescale pages.
		/// </summary>
		private long _Compression = (long)EncoderValue.CompressionLZW;
		private long _hRes = 100;
		private long _vRes = 100;
		/// <summary>
		/// Queued image paths (arraylist) and their INI paths (iniArrayList), kept at matching
		/// indexes so entry i of each belongs to the same job.
		/// </summary>
		public System.Collections.ArrayList arraylist = new System.Collections.ArrayList();
		public System.Collections.ArrayList iniArrayList = new System.Collections.ArrayList();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParam, string lpDirectory, int nShowCmd);

		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
		public static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, System.Text.StringBuilder lpReturnedString, int nSize, string lpFileName);

		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
		public static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);
		
		/// <summary>
		/// Starts minimized and off the taskbar, so the tray icon is the only visible part.
		/// </summary>
		public StartupForm()
		{
			InitializeComponent();
			WindowState = System.Windows.Forms.FormWindowState.Minimized;
			ShowInTaskbar = false;
			String[] arguments = Environment.GetCommandLineArgs();
			// Element 0 is the executable path, so element 1 is the first real argument and is
			// treated as an INI file path.
			if (1 < arguments.Length)
			{
				iniFileName = arguments[1];
			}
			CreateMenu(iniFileName);
		}
		/// <summary>
		/// Builds the tray menu, restores the saved delivery and hold state from the registry, and
		/// then handles the startup job if an INI path was given.
		/// </summary>
		public void CreateMenu(string commandLineArgument)
		{
			try
			{
				string web = "False";
				string hold = "False";
				int Count = 0;
				Assembly asmbl = Assembly.GetExecutingAssembly();
				ResourceManager _resourceManager = new System.Resources.ResourceManager("FenriLor.Properties.Resources", asmbl);
				
				notifyicon.Icon = (System.Drawing.Icon)_resourceManager.GetObject("Printer");
				notifyicon.Visible = true;
				notifyicon.ContextMenu = cntxMenu;
				cntxMenu.MenuItems.Add(new MenuItem("Fax to Web Client", new System.EventHandler(Faxwebclient_Click)));
				cntxMenu.MenuItems.Add(new MenuItem("Fax to Outlook", new System.EventHandler(Faxoutlook_Click)));
				cntxMenu.MenuItems.Add(new MenuItem("Hold", new System.EventHandler(Hold_Click)));
				cntxMenu.MenuItems.Add(new MenuItem("WelsaRix Settings...", new System.EventHandler(WelsarixSettings_Click)));
				cntxMenu.MenuItems.Add(new MenuItem("About...", new System.EventHandler(About_Click)));
				cntxMenu.MenuItems.Add(new MenuItem("Exit", new System.EventHandler(Exit_Click)));
				// CreateSubKey opens the key if it exists and creates it otherwise, so the first
				// run finds no values and keeps the defaults.
				RegistryKey regKey = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues");
				// Values are read only when more than one is stored, as after a previous Exit;
				// otherwise web and hold stay "False", which selects the second delivery target
				// with Hold off.
				if (regKey.ValueCount > 1)
				{
					web = regKey.GetValue("IswebClient").ToString();
					hold = regKey.GetValue("isOnHold").ToString();
					Count = (int)regKey.GetValue("Count");
				}
				if (hold == "True")
				{
					cntxMenu.MenuItems[2].Checked = true;
					ishold = true;
					// Queued entries are stored under "0", "1", … for images and "i0", "i1", … for
					// INI files; Count bounds the read, so leftover higher-numbered values from
					// older runs are ignored.
					for (int i = 0; i < Count; i++)
					{
						arraylist.Add(regKey.GetValue(i.ToString()));
						iniArrayList.Add(regKey.GetValue("i" + i.ToString()));
					}
				}
				else
				{
					cntxMenu.MenuItems[2].Checked = false;
					ishold = false;
				}
				regKey.Close();
				if (web == "True")
				{
					cntxMenu.MenuItems[0].Checked = true;
					isWebClient = true;
				}
				else
				{
					cntxMenu.MenuItems[1].Checked = true;
					isWebClient = false;
				}
				// The settings item stays disabled because its handler does nothing.
				cntxMenu.MenuItems[3].Enabled = false;
				if (!string.IsNullOrEmpty(commandLineArgument))
				{
					ProcessArgument(commandLineArgument);
				}
				else
				{
					Dummy();
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// The two delivery items act as a radio pair: checking one unchecks the other, and
		/// isWebClient records which one is active.
		/// </summary>
		protected void Faxwebclient_Click(object sender, System.EventArgs e)
		{
			cntxMenu.MenuItems[0].Checked = true;
			cntxMenu.MenuItems[1].Checked = false;
			isWebClient = true;
		}

		protected void Faxoutlook_Click(object sender, System.EventArgs e)
		{
			cntxMenu.MenuItems[1].Checked = true;
			cntxMenu.MenuItems[0].Checked = false;
			isWebClient = false;
		}

		/// <summary>
		/// Toggles Hold; turning it off sends whatever was queued while it was on.
		/// </summary>
		protected void Hold_Click(object sender, System.EventArgs e)
		{
			Guid gid = System.Guid.NewGuid();
			// A fresh GUID file name in the application-data folder keeps joined outputs from
			// colliding with earlier ones.
			string output = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + gid + ".tif";
			if (ishold)
			{
				ishold = false;
				cntxMenu.MenuItems[2].Checked = false;
				// With two or more queued images, they are merged into one multipage TIFF and that
				// file is sent; with one, the queued file is sent as is; with none, nothing is
				// sent and the output path is never created.
				if (arraylist.Count > 1)
				{
					var files = (string[])arraylist.ToArray(typeof(string));
					JoinTiff(files, output, false);
					ProcessArgument(output, 1);
				}
				else if (arraylist.Count == 1)
				{
					// The single queued image is both sent and deleted by the queue cleanup, and
					// the later File.Delete on the same path does not throw, because File.Delete
					// ignores missing files.
					ProcessArgument(arraylist[0].ToString(), 1);
				}
			}
			else
			{
				ishold = true;
				cntxMenu.MenuItems[2].Checked = true;
				count++;
			}
		}

		protected void WelsarixSettings_Click(object sender, System.EventArgs e)
		{
		}

		protected void About_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Welsarix Print Monitor\nCopyright 2007-2008, WelsaRix, Inc.\nAll rights reserved.\n\nVersion:  1.0.1",
			"About WelsaRix Print Monitor",
			MessageBoxButtons.OK);
		}

		/// <summary>
		/// Saves the menu state and, when Hold is on, the queue to the registry, then removes the
		/// tray icon and quits.
		/// </summary>
		protected void Exit_Click(object sender, System.EventArgs e)
		{
			try
			{
				RegistryKey regKey = Registry.CurrentUser.CreateSubKey("Software\\FenriLorTempValues");
				regKey.SetValue("OutputFolder", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
				regKey.SetValue("IswebClient", isWebClient.ToString());
				regKey.SetValue("isOnHold", cntxMenu.MenuItems[2].Checked.ToString());
				// Stored as a DWORD so that CreateMenu's (int) cast of the value succeeds.
				regKey.SetValue("Count", arraylist.Count, RegistryValueKind.DWord);
				// Queue entries are written only when Hold is checked, matching CreateMenu, which
				// reads them only in that case.
				if (cntxMenu.MenuItems[2].Checked)
				{
					for (int i = 0; i < arraylist.Count; i++)
					{
						regKey.SetValue(i.ToString(), arraylist[i].ToString());
					}
					for (int i = 0; i < iniArrayList.Count; i++)
					{
						regKey.SetValue("i" + i.ToString(), iniArrayList[i].ToString());
					}
				}
				regKey.Close();
				// Hiding and disposing the icon before exit removes it from the notification area
				// at once.
				notifyicon.Visible = false;
				notifyicon.Dispose();
				Application.Exit();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		/// <summary>
		/// Writes every page of every input file, in order, into one multipage TIFF at output,
		/// converting each page to 1 bit per pixel and, when manipulateTif is true, also rotating
		/// and rescaling it to fax size.
		/// </summary>
		public void JoinTiff(String[] inputs, String output, bool manipulateTif)
		{
			// The GDI+ multipage protocol takes three parameter sets: MultiFrame on the first
			// Save, FrameDimensionPage on each SaveAdd of a further page, and Flush once at the
			// end to close the file.
			EncoderParameters FirstPageParms = new EncoderParameters(2);
			FirstPageParms.Param[0] = new EncoderParameter(Encoder.Compression, _Compression);
			FirstPageParms.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);

			EncoderParameters MiddlePageParms = new EncoderParameters(2);
			MiddlePageParms.Param[0] = new EncoderParameter(Encoder.Compression, _Compression);
			MiddlePageParms.Param[1] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);

			EncoderParameters FinalPageParms = new EncoderParameters(1);
			FinalPageParms.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
			// Picks the first installed encoder with the image/tiff MIME type, or null if none
			// exists.
			ImageCodecInfo info = GetTiffInfo();
			

			Bitmap bWork = null;
			Bitmap bSrc = null;
			Bitmap bNextPage = null;
			Bitmap bFinal = null;
			Bitmap original = null;
			try
			{
				for (int i = 0; i < inputs.Length; i++)
				{
					if (bSrc != null)
						bSrc.Dispose();
					// Bitmap.FromFile keeps the file open until the bitmap is disposed, so the
					// previous source is disposed before the next file is loaded.
					bSrc = (Bitmap)Bitmap.FromFile(inputs[i].Trim());
					// The frame count is taken along the file's first frame dimension, but frames
					// are then selected as pages.
					FrameDimension fd = new FrameDimension(bSrc.FrameDimensionsList[0]);
					int nPages = bSrc.GetFrameCount(fd);

					for (int nPage = 0; nPage < nPages; nPage++)
					{
						try
						{
							bSrc.SelectActiveFrame(FrameDimension.Page, nPage);
							original = bSrc.Clone() as Bitmap;

							if (manipulateTif)
							{
								// When vertical resolution is at least the horizontal one and the
								// page is wider than tall, the page is turned 90 degrees into
								// portrait; 1-bit pages are first redrawn as 32-bit ARGB before
								// rotating.
								if (original.VerticalResolution > original.HorizontalResolution || original.VerticalResolution == original.HorizontalResolution)
								{
									if (original.Height < original.Width)
									{
										if (original.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
										{
											using (Bitmap oneBit = original) original = ConvertToRGB(oneBit);
										}
										original.RotateFlip(RotateFlipType.Rotate90FlipNone);
									}
								}
								// Rescales to the fax page size in ScaleImage, then reduces to 1
								// bit per pixel unless the result already is.
								bNextPage = ScaleImage(original, _hRes, _vRes);
								if (bNextPage.PixelFormat != PixelFormat.Format1bppIndexed)
								{
									bFinal = ConvertToBitonal(bNextPage);
								}
								else
								{
									bFinal = bNextPage.Clone() as Bitmap;
								}
							}
							else
							{
								// Without manipulation, the page keeps its size and is only
								// reduced to 1 bit per pixel.
								if (original.PixelFormat != PixelFormat.Format1bppIndexed)
								{
									bNextPage = ConvertToBitonal(original);
								}
								else
								{
									bNextPage = original.Clone() as Bitmap;
								}
								bFinal = bNextPage;
							}

							//first tif page must be flagged as multiframe
							if (nPage == 0 && i == 0)
							{
								// bWork is the bitmap that owns the open output file; it must stay
								// alive through every SaveAdd and the final Flush, so it is
								// disposed only in the outer finally.
								bWork = bFinal.Clone() as Bitmap;
								bWork.Save(output, info, FirstPageParms);
							}
							else
							{
								// Every later page, including the first page of the second and
								// later input files, is appended to the file opened by bWork.
								bWork.SaveAdd(bFinal, MiddlePageParms);
							}
						}
						catch (Exception ex)
						{
							throw ex;
						}
						finally
						{
							// Per-page bitmaps are released after each append; in the
							// non-manipulated branch bFinal and bNextPage are the same object, and
							// disposing it twice has no further effect.
							if (original != null)
								original.Dispose();
							if (bFinal != null)
								bFinal.Dispose();
							if (bNextPage != null)
								bNextPage.Dispose();
						}
					}
				}

				//last call with file is close, this finializes the encoding of the tif image
				bWork.SaveAdd(FinalPageParms);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (bWork != null)
					bWork.Dispose();
				if (bSrc != null)
					bSrc.Dispose();
			}
		}


		/// <summary>
		/// Redraws the image into a new 32-bit ARGB bitmap of the same size and resolution, leaving
		/// the original untouched; the caller owns both.
		/// </summary>
		private Bitmap ConvertToRGB(Bitmap original)
		{
			Bitmap newBmp = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppArgb);
			newBmp.SetResolution(original.HorizontalResolution, original.VerticalResolution);
			Graphics g = Graphics.FromImage(newBmp);
			g.DrawImageUnscaled(original, 0, 0);
			g.Dispose();
			return newBmp;
		}

		/// <summary>
		/// Returns a copy of img stretched to a fax page 1728 pixels wide, whose height comes from
		/// an 8.3 by 11.7 inch page at the given resolutions. With 100 and 100 the page is about
		/// 830 by 1170 pixels, so the aspect is about 2.08 and the target is 1728 by about 2435.
		/// </summary>
		private Bitmap ScaleImage(System.Drawing.Image img, float hRes, float vRes)
		{
			float width = 8.3f;
			float height = 11.7f;
			SizeF letterSize = new SizeF(width, height);
			Size bitMapSize = new Size((int)(letterSize.Width * hRes), (int)(letterSize.Height * vRes));
			int width_px = bitMapSize.Width;
			int height_px = bitMapSize.Height;

			double aspect = 1728.0 / width_px;

			int JBIG_width = 1728;
			int JBIG_height = (int)(height_px * aspect);

			// An image already at the target size is returned as a plain clone; any other size is
			// stretched, not letterboxed, onto a white page, so its proportions can change.
			Bitmap scaled = img.Clone() as Bitmap;
			if (img.Height != JBIG_height || img.Width != JBIG_width)
			{
				//we are not the standard fax image size
				scaled.Dispose();
				scaled = new Bitmap(JBIG_width, JBIG_height);
				scaled.SetResolution(hRes, vRes);
				//W/O this it woud look really bad.
				using (var graphics = Graphics.FromImage(scaled))
				{
					graphics.Clear(Color.White);
					graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					graphics.DrawImage(img, new Rectangle(0, 0, JBIG_width, JBIG_height),
						new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
				}
			}
			return scaled;
		}

		private ImageCodecInfo GetTiffInfo()
		{
			//returns which tif encoder to use
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
			foreach (ImageCodecInfo tmp in encoders)
			{
				if (tmp.MimeType == "image/tiff")
				{
					return tmp;
				}
			}
			return null;
		}

		/// <summary>
		/// Reduces an image to 1 bit per pixel with a per-channel threshold and random dithering.
		/// The result is a new bitmap unless the input is already 1-bit, in which case that same
		/// instance is returned.
		/// </summary>
		private Bitmap ConvertToBitonal(Bitmap original)
		{
			Bitmap source = null;
			Bitmap bitonal = null;

			if (original.PixelFormat != PixelFormat.Format1bppIndexed)
			{
				source = original;
				// Other formats are redrawn as 32-bit ARGB so each pixel occupies 4 bytes, blue,
				// green, red, then alpha, which the byte loop below relies on.
				if (original.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
				{
					source = new Bitmap(original.Width, original.Height, PixelFormat.Format32bppArgb);
					source.SetResolution(original.HorizontalResolution, original.VerticalResolution);
					using (Graphics g = Graphics.FromImage(source))
					{
						g.DrawImageUnscaled(original, 0, 0);
					}
				}

				BitmapData sourceData = source.LockBits(new Rectangle(0, 0, source.Width, source.Height),
				   ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

				// Copy the bitmap to the bits array
				int byteCount = sourceData.Stride * sourceData.Height;
				byte[] sourceBits = new byte[byteCount];
				System.Runtime.InteropServices.Marshal.Copy(sourceData.Scan0, sourceBits, 0, byteCount);
				source.UnlockBits(sourceData);

				// In a new 1-bit bitmap the default palette maps bit 0 to black and bit 1 to
				// white, so each set bit below marks a white pixel.
				bitonal = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
				bitonal.SetResolution(source.HorizontalResolution, source.VerticalResolution);
				BitmapData bitonalData = bitonal.LockBits(
					new Rectangle(0, 0, bitonal.Width, bitonal.Height),
					ImageLockMode.WriteOnly,
					PixelFormat.Format1bppIndexed);

				byteCount = bitonalData.Stride * bitonalData.Height;
				byte[] bitonalBits = new byte[byteCount];
				int sourceIndex = 0;
				int destIndex = 0;

				byte pixel = 0;
				byte bits = 128;//first bit is 0x80

				int height = source.Height;
				int width = source.Width;
				// mask0 tests the top three bits of a channel: a pixel is white if any one of
				// blue, green or red is 224 or more, so pure red (0, 0, 255) becomes white.
				byte mask0 = 224;// 11100000
				// Indexed by r.Next(4), so only the first four entries (128, 128, 192, 192) are
				// ever used.
				byte[] mask1 = { 128, 128, 192, 192, 224 };
				bool toggle_a = true;
				bool toggle_b = true;
				int threshold = 0;
				Random r = new Random();

				for (int y = 0; y < height; y++)
				{
					sourceIndex = y * sourceData.Stride;
					destIndex = y * bitonalData.Stride;

					pixel = 0;
					bits = 128;//first bit is 0x80

					// toggle_a flips once per row and toggle_b once per pixel, and toggle_b is
					// never reset, so its phase carries over from row to row.
					toggle_a = !toggle_a;

					for (int x = 0; x < width; x++)
					{
						toggle_b = !toggle_b;

						// A random mask makes mid-tones dither: a gray of 160 on all channels
						// passes mask 128 but not 192, so it turns white on about half of its
						// pixels; a gray of 200 passes both and is always white, while 100 passes
						// neither and stays black.
						threshold = r.Next(4);
                        //three bit mask
                        bool whiteMask0 = (((sourceBits[sourceIndex] & mask0) == mask0) || ((sourceBits[sourceIndex + 1] & mask0) == mask0) || ((sourceBits[sourceIndex + 2] & mask0) == mask0));
                        bool whiteMask1 = ((sourceBits[sourceIndex + 1] & sourceBits[sourceIndex + 2] & mask1[threshold]) == mask1[threshold]);
						bool whiteMask2 = ((sourceBits[sourceIndex] & sourceBits[sourceIndex + 1] & sourceBits[sourceIndex + 2] & mask1[threshold]) == mask1[threshold]);
						// whiteMask2 requires blue as well as green and red, so it implies
						// whiteMask1; whiteMask1 alone counts only when at least one toggle is
						// set.
						if (whiteMask0 || (whiteMask1 && (toggle_b || toggle_a)) || whiteMask2)
						{
							pixel += bits;//leave white space light

						}
						// Bits are packed from the most significant bit down; after the eighth
						// pixel the byte is stored and packing restarts at 0x80.
						if (bits == 1)
						{
							bitonalBits[destIndex] = pixel;
							destIndex++;
							pixel = 0;
							bits = 128;
						}
						else
						{
							bits = (byte)(bits >> 1);//shift one over for next bit
						}
						sourceIndex += 4; //move on to next pixel 
					}

					// Each row starts at its own stride offset, so a row whose width is not a
					// multiple of 8 stores its last partial byte here, padded with black bits.
					if (bits != 128)
					{
						//flush any unfinished byte
						bitonalBits[destIndex] = pixel;
					}
				}
				// Copy the bitmap to the bits array
				System.Runtime.InteropServices.Marshal.Copy(bitonalBits, 0, bitonalData.Scan0, byteCount);
				bitonal.UnlockBits(bitonalData);

				if (source != original)
					source.Dispose();
			}
			else
			{
				// Already 1-bit input is returned as the same instance, not a copy.
				bitonal = original;
			}

			return bitonal;
		}
		/// <summary>
		/// Holds the image path read from the INI file; it is the same field that LoadWebClient
		/// reads.
		/// </summary>
		public string ImgFileName
		{
			get { return fileName; }
			set { fileName = value; }
		}
		public void Dummy()
		{

		}

		/// <summary>
		/// Handles one job given by its INI path: sends it now or, while Hold is on, queues its
		/// image and INI paths.
		/// </summary>
		public void ProcessArgument(string commandLineArgs)
		{
			// Leaves ImgFileName at the last File entry of the [TIF] section; with a FileCount of
			// 0 it keeps the path from the previous job.
			LoadInfoFromIni(commandLineArgs);

			// Web delivery blocks until WebPrint.exe exits, and the files are deleted only
			// afterwards.
			if (isWebClient == true && ishold == false)
			{
				LoadWebClient();
				DeleteFile(fileName, commandLineArgs);
			}
			else if (isWebClient == false && ishold == false)
			{
				new ContObject.ContObject().addattachment(ImgFileName);
				DeleteFile(ImgFileName, commandLineArgs);
			}
			else
			{
				// Both lists grow together so that index i still pairs each image with its INI
				// file.
				count++;
				arraylist.Add(ImgFileName);
				iniArrayList.Add(commandLineArgs);
			}
		}

		/// <summary>
		/// Sends an already prepared image (a joined TIFF or a single queued file), then deletes
		/// every queued image and INI file and the given file, and empties the queue; the int
		/// argument is not read.
		/// </summary>
		public void ProcessArgument(string commandLineArgs, int i)
		{
			if (isWebClient == true)
			{
				LoadWebClient(commandLineArgs);
				DeleteFile(arraylist, iniArrayList);
				File.Delete(commandLineArgs);
			}
			else if (isWebClient == false)
			{
				new ContObject.ContObject().addattachment(commandLineArgs);
				DeleteFile(arraylist, iniArrayList);
				File.Delete(commandLineArgs);
			}
			// New lists replace the old ones, so Hold starts again with an empty queue.
			count = 0;
			arraylist = new ArrayList();
			iniArrayList = new ArrayList();
		}

		/// <summary>
		/// Runs WebPrint.exe from the executable's folder with the quoted image path as its only
		/// argument, so paths with spaces stay one argument.
		/// </summary>
		private void LoadWebClient()
		{
			string arguments = "\"" + fileName + "\"";
			Process downloader = new System.Diagnostics.Process();
			downloader.StartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\WebPrint.exe";
			downloader.StartInfo.Arguments = arguments;
			downloader.Start();
			// Waiting here blocks the form's thread, and with it the tray menu, until the external
			// program ends.
			downloader.WaitForExit();
			downloader.Dispose();
		}

		private void LoadWebClient(string commandlineArguments)
		{
			string arguments = "\"" + commandlineArguments + "\"";
			Process downloader = new System.Diagnostics.Process();
			downloader.StartInfo.FileName = Path.GetDirectoryName(Application.ExecutablePath) + "\\WebPrint.exe";
			downloader.StartInfo.Arguments = arguments;
			downloader.Start();
			downloader.WaitForExit();
			downloader.Dispose();
		}
		int LoadValueFromIni(string szIniFileName, string szKeyName, string szValueName)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(1024);
			int i = GetPrivateProfileString(szKeyName, szValueName, "", result, 1024, szIniFileName);
			ImgFileName = result.ToString();
			return i;
		}

		/// <summary>
		/// Reads FileCount from the given section (0 if missing), then each File0, File1, … value
		/// into ImgFileName, so only the last one survives; values longer than the 1024-character
		/// buffer are cut short.
		/// </summary>
		int LoadFilesFromIni(string szIniFileName, string szKeyName)
		{
			System.Text.StringBuilder result = new System.Text.StringBuilder(1024);
			string szValueName = "FileCount";
			int nCount = GetPrivateProfileInt(szKeyName, szValueName, 0, szIniFileName);
			int i;
			for (i = 0; i < nCount; i++)
			{
				szValueName = "File" + i.ToString();
				GetPrivateProfileString(szKeyName, szValueName, "", result, 1024, szIniFileName);
				ImgFileName = result.ToString();
			}
			return nCount;
		}

		void LoadInfoFromIni(string szIniFileName)
		{
			string szKeyName = "TIF";
			LoadFilesFromIni(szIniFileName, szKeyName);
		}

		/// <summary>
		/// Deletes an image and its INI file, skipping null or empty paths; an IOException is
		/// swallowed, and when it comes from the image the INI file is left in place.
		/// </summary>
		private void DeleteFile(string fileName, string iniFileName)
		{
			try
			{
				if (!string.IsNullOrEmpty(fileName))
					File.Delete(fileName);
				if (!string.IsNullOrEmpty(iniFileName))
				{
					File.Delete(iniFileName);
				}
			}
			catch (IOException)
			{
			}
		}

		/// <summary>
		/// Walks the form's two queue lists in step and deletes each image with its matching INI
		/// file.
		/// </summary>
		private void DeleteFile(ArrayList imagefileNames, ArrayList iniFileNames)
		{
			// Forcing a collection first lets unreferenced image objects be reclaimed before their
			// files are deleted.
			GC.Collect();
			try
			{
				for (int i = 0; i < arraylist.Count; i++)
				{
					DeleteFile(arraylist[i].ToString(), iniArrayList[i].ToString());
				}
			}
			catch (IOException)
			{
			}
		}


		/// <summary>
		/// Receives jobs from other processes; both supported messages end in ProcessArgument with
		/// an INI path, and all others go to the base handler.
		/// </summary>
		protected override void DefWndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// Receive copy data info
				case WM_COPYDATA:
					{
						COPYDATASTRUCT cpdata = new COPYDATASTRUCT();
						cpdata = (COPYDATASTRUCT)m.GetLParam(cpdata.GetType());
						// Only WM_COPYDATA tagged with 0x8000 is accepted; lpData is read as a
						// null-terminated ANSI string, and cbData is not checked.
						if (def_TagWndMsgID == cpdata.dwData)
						{
							ProcessArgument(Marshal.PtrToStringAnsi(cpdata.lpData));
						}
						break;
					}

				// The custom message carries no data; the INI path is read from the clipboard
				// under the private format name.
				case def_TagWndMsgID:
					{
						object clipboardData = Clipboard.GetData(def_ClipboardFormat);
						if (clipboardData != null)
						{
							ProcessArgument(clipboardData.ToString());
						}
						break;
					}

				default:

					base.DefWndProc(ref m);
					break;

			}
		}
		/// <summary>
		/// Mirrors the Win32 COPYDATASTRUCT received with WM_COPYDATA; the field order must match,
		/// because GetLParam copies the native struct into it.
		/// </summary>
		public struct COPYDATASTRUCT
		{
			public uint dwData;
			public uint cbData;
			public IntPtr lpData;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// StartupForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.Name = "StartupForm";
			this.Text = "StartupForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
