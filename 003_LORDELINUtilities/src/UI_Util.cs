using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LORDELIN.Utilities
{
	// ------------------------------------------

	/// <summary>
	/// Summary description for UI_Util.
	/// </summary>
	public class UI_Util
	{
		/// <summary>
		/// WM_VSCROLL sent with SB_BOTTOM asks a window to scroll to its end.
		/// </summary>
		private const int WM_VSCROLL = 277;
		private const int SB_BOTTOM = 7;

		// -----------------------------------------------

		private static readonly string CONFIG_DIR = "config/";

		/// <summary>
		/// Win32 SendMessage through P/Invoke; CharSet.Auto picks the Unicode entry point on
		/// current Windows.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

	}	// class UI_Util

}	// namespace LORDELIN.Utilities
