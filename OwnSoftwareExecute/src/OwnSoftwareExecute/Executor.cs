/*
 * Starts a media player as a DVD front end, or rearranges its windows if it is already running. If
 * any process named vlc exists, the constructor only reorders the existing top-level windows. It
 * makes four EnumWindows passes, each with one callback that finds windows by title and moves them
 * with SetWindowPos. Otherwise it copies a player settings file into the user's documents folder
 * and reads the player path, volume and drive from the registry, falling back to fixed defaults.
 * It then launches the player and sends the window titled Main to the bottom. The callbacks share
 * no state.
 */
using System;
using Microsoft.Win32;
/* Needed for Win API */
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;

namespace OwnSoftwareExecute
{
	/// <summary>
	/// Executor Launch and positions the different Windows
	/// in the FleetDVD system
	/// </summary>
	public class Executor
	{
		/* Delegate for the Callback function of the Enumwindows*/
		public delegate bool EnumWindowsProc(int hWnd, int lParam);

		/* Constant for Windows constants and settings */
		public const int HWND_TOPMOST = -1;
		public const int HWND_BOTTOM = 1;
		public const int HWND_TOP = -2;

		/// <summary>
		/// Bit flags that are combined with OR into the wFlags argument of SetWindowPos.
		/// </summary>
		public const int SWP_NOSIZE = 0x0001;
		public const int SWP_NOMOVE = 0x0002;
		public const int SWP_NOZORDER = 0x0004;
		public const int SWP_NOACTIVATE = 0x0010;
		public const int SWP_SHOWWINDOW = 0x0040;
		public const int SWP_HIDEWINDOW = 0x0080;
		public const int SWP_DRAWFRAME = 0x0020;
		public const int SWP_ASYNCWINDOWPOS = 0x4000;

		/* Import Windows functions */
		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow
						(int hWnd); //Window handle
		/// <summary>
		/// Copies at most size characters of the window title into the buffer; the returned length
		/// is not used below.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int GetWindowText
						(int hWnd, //Window handle
						StringBuilder title, //Out data
						int size); //Size of buffer
		[DllImport("user32.dll")]
		private static extern int GetWindowModuleFileName
						(int hWnd, //Window handle
						StringBuilder title, //Out data
						int size); //Size of buffer
		/// <summary>
		/// Calls the delegate once for each top-level window until the delegate returns false; each
		/// delegate here is used only during that synchronous call.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern int EnumWindows
						(EnumWindowsProc ewp, //Callback
						int lParam); //User-defined data
		[DllImport("user32.dll")]
		private static extern bool IsWindowVisible
						(int hWnd); //Window handle
		[DllImport("user32")]
		public static extern int SetWindowPos(
                int hwnd,               // Window handle
                int hWndInsertAfter,    // Placement-order handle
                int x,                  // Horizontal position
                int y,                  // Vertical position
                int cx,                 // Width
                int cy,                 // Height
                int wFlags);            // Window-positioning flags


		/*----------------------------------------------------------------------*/
		public Executor() {
            /* If VLC Controller is running this software was not executed on
             * startup, exit! */

            System.Diagnostics.Process[] vlc_processes = System.Diagnostics.Process.GetProcessesByName("vlc"); 
            // A running player means this is a relaunch, so existing windows are rearranged
            // instead of starting a second player.
            if (vlc_processes.Length > 0)
            {
                EnumWindowsProc callback;

                // The order matters: both back windows are pushed down first, then the video
                // window is raised and focused, and finally the controller is raised, so it ends
                // up above the video.
                callback = new EnumWindowsProc(PushBackNavigationWindow);
                EnumWindows(callback, 0);

                callback = new EnumWindowsProc(SVIPShellControl);
                EnumWindows(callback, 0);

                callback = new EnumWindowsProc(BringVideoWindowOntop);
                EnumWindows(callback, 0);

                callback = new EnumWindowsProc(BringControllerWindowOntop);
                EnumWindows(callback, 0);

                // Skips the settings copy, the registry read and the process start.
                return;
            }

			/* Make a copy of the directory to registry reader */
			string source_file;
			string dest_file;

			try 
			{
				// The source sits under local application data and the destination under the
				// documents folder, in a vlc subfolder.
				source_file = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) 
					+ "\\Zentatix\\FleetDVD\\vlcrc";
				dest_file = Environment.GetFolderPath(Environment.SpecialFolder.Personal) 
					+ "\\vlc\\vlcrc";

				/* Make sure directory exist */
				System.IO.Directory.CreateDirectory(
					Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\vlc");
				// Overwrite is true, so every launch replaces the earlier copy. Any failure here
				// only shows the stack trace, and the launch still goes ahead.
				System.IO.File.Copy(source_file, dest_file, true);
			}
			catch (Exception cp)
			{
				MessageBox.Show(cp.StackTrace);
			} // catch (Exception cp)
			/* Copy end! */

			string cmd_string = "c:\\program files\\VideoLAN\\vlc\\vlc.exe";
			string volume = "800";
			string drive = "D";

			/* Read startup settings from registry */
			RegistryKey main_key;
			try
			{
				// The key is opened read-only. If the key is missing, OpenSubKey returns null, the
				// first GetValue throws, and the catch restores all three defaults.
				main_key = Registry.LocalMachine.OpenSubKey("Software\\Zentatix\\FleetDVD", false);
				cmd_string = (string)main_key.GetValue("Path");
				volume = (string)main_key.GetValue("Volume");
				drive = (string)main_key.GetValue("Drive");
				main_key.Close();
			}
			catch (Exception)
			{
				cmd_string = "c:\\program files\\VideoLAN\\vlc\\vlc.exe";
				volume = "800";
				drive = "D";
			} // catch (Exception)

			/* Start player process */
			string arguments;
			try 
			{
				arguments = "--intf skins --volume " + volume + 
					" dvd://" + drive + ":";
				System.Diagnostics.Process.Start(cmd_string, 
					arguments);
			} // try
			catch(Exception e)
			{
				// If the start fails, only a message is shown; the Z-order step below still runs.
				MessageBox.Show("Error in startup process!\r\n " +
					e.Message);
			} // catch(Exception e)

			/* Move main_svipshell window back in Z-Order */
		    EnumWindowsProc ewp = new EnumWindowsProc(SVIPShellControl);
			// On a fresh launch, only the Main window is handled; the player windows are not
			// raised here.
			EnumWindows(ewp, 0);
		} // Executor() {

		/*
		 * BringControllerWindowOntop
		 *
		 * Same function as BringVideoWindowOntop but this time it
		 * is the control window (VLC media player) that will be
		 * repositioned in Top Z-Order.
		 */
		static bool BringControllerWindowOntop(int hWnd, int lParam) 
		{
			StringBuilder sb = new StringBuilder(256);
			GetWindowText(hWnd, sb, 256);
			// This is a prefix match, so a 256-character buffer is enough even if a longer title
			// is cut off. Windows without a title read as empty and never match.
			if (sb.ToString().StartsWith("VLC m"))
			{
				/* push it up in ze Z-Order :-D */
				SetWindowPos(hWnd, HWND_TOPMOST, 0, 0, 0, 0, 
					SWP_NOACTIVATE | SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);
				// NOSIZE and NOMOVE make the zero coordinates and size meaningless, and NOACTIVATE
				// leaves focus where it is.
				SetWindowPos(hWnd, HWND_TOP, 0, 0, 0, 0, 
					SWP_NOACTIVATE | SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);
				return false;
			}
			return true;
		} // static bool BringControllerWindowOntop(int hWnd, int lParam)

		/*
		 * BringVideoWindowOnTop
		 *
		 * static function that is used as a callback function to the EnumWindows
		 * API to reposition the Video Window in Top Z-Order
		 *
		 * Syntax: static bool BringVideoWindowOnTop(int hWnd, int lParam)
		 *
		 * Input: The current window that is enumerated by the EnumWindows API
		 *
		 * Return: It return boolean values that indicates when it found the
		 *  vlc.exe window.
		 *  true  - Continue with next window.
		 *  false - Stop the enumeration when the vlc.exe has been found!
		 */
		static bool BringVideoWindowOntop(int hWnd, int lParam) 
		{
			StringBuilder sb = new StringBuilder(256);
			GetWindowText(hWnd, sb, 256);
			// The video window is told apart from the controller by the character after "VLC ",
			// which is "(" here and "m" in the controller callback.
			if (sb.ToString().StartsWith("VLC ("))
			{
				/* push it up in ze Z-Order :-D */
				SetWindowPos(hWnd, HWND_TOPMOST, 0, 0, 0, 0, 
					SWP_NOACTIVATE | SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);
				SetWindowPos(hWnd, HWND_TOP, 0, 0, 0, 0, 
					SWP_NOACTIVATE | SWP_NOSIZE | SWP_NOMOVE | SWP_SHOWWINDOW);				
				
				
				/* set focus to VLC window */
				SetForegroundWindow(hWnd);
				
				
				// Returning false stops the enumeration, so only the first matching window is
				// raised and focused.
				return false;
			}

			return true;
		} // static bool BringVideoWindowOnTop(int hWnd, int lParam)

		/*
		 * SVIPShellControl
		 *
		 * Private static function used as a callback function for the EnumWindows all.
		 * The given function is used to push the main_svipshell window to the bottom of
		 * the Z-Order.
		 *
		 * Input: hWnd - Window handle of current scanned window in the EnumWindows function.
		 *        lParam - User-defined data sent to the EnumWindows function when started/called.
		 * Return: Always true, so that all windows are enumerated.
		 */
		static bool SVIPShellControl(int hWnd, int lParam) 
		{
			StringBuilder sb = new StringBuilder(256);
			GetWindowText(hWnd, sb, 256);
			// This needs an exact title match. The callback keeps returning true, so every window
			// with this title is sent to the bottom.
			if (sb.ToString() == "Main") 
			{
                /* Move windows backwards in Z-Order */
                SetWindowPos(hWnd, HWND_BOTTOM, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
			}
			return true;
		} // static bool SVIPShellControl(int hWnd, int lParam)

		static bool PushBackNavigationWindow(int hWnd, int lParam) 
		{
            StringBuilder sb = new StringBuilder(256);
            GetWindowText(hWnd, sb, 256);
            // This has the same exact-match rule as SVIPShellControl. Every matching window goes
            // to the bottom without being activated.
            if (sb.ToString() == "CoPilot")
            {
                /* Move windows backwards in Z-Order */
                /* Set CoPilot window at the bottom of the Z-Order */
                SetWindowPos(hWnd, HWND_BOTTOM, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOACTIVATE);
            }
			return true;
		} // static bool PushBackNavigationWindow(int hWnd, int lParam)
	} // public class Executor
} // namespace OwnSoftwareExecute
