using System;
using System.Runtime.InteropServices;

namespace Webradio2
{
	/// <summary>
	/// Sends the Live Messenger "What I'm listening to" message: a WM_COPYDATA to every window of
	/// class MsnMsgrUIManager. A message equal to the last one sent is not sent again, so
	/// Messenger gets one message per new title. Never throws; without user32 it does nothing.
	/// </summary>
	public class MSN
	{
		public enum Category
		{
			Music
		}

		private const int WM_COPYDATA = 0x004A;
		private const string MessengerClass = "MsnMsgrUIManager";
		/// <summary>
		/// The dwData value Messenger expects for a "now playing" message.
		/// </summary>
		private const int MessengerDataId = 0x547;

		[StructLayout(LayoutKind.Sequential)]
		private struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		// The strings go as UTF-16 (the W entry points), on Windows and in the user32 stand-in.
		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "FindWindowExW")]
		private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);
		[DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "SendMessageW")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

		private static string lastMessage = null;
		private static bool user32Missing = false;

		public static void SendMSNMessage(bool show, Category category, string text)
		{
			// The literal characters backslash-zero separate the fields, and the format "{0}" says
			// the title is the whole text.
			string message = "\\0" + category + "\\0" + (show ? "1" : "0") + "\\0{0}\\0" + text + "\\0\\0\\0\\0\\0";
			if (user32Missing || message == lastMessage)
				return;
			IntPtr data = IntPtr.Zero;
			try
			{
				// UTF-16 with a terminating NUL; cbData counts it.
				data = Marshal.StringToHGlobalUni(message);
				COPYDATASTRUCT cds = new COPYDATASTRUCT();
				cds.dwData = (IntPtr)MessengerDataId;
				cds.cbData = (message.Length + 1) * 2;
				cds.lpData = data;
				bool sent = false;
				IntPtr window = FindWindowEx(IntPtr.Zero, IntPtr.Zero, MessengerClass, null);
				while (window != IntPtr.Zero)
				{
					SendMessage(window, WM_COPYDATA, IntPtr.Zero, ref cds);
					sent = true;
					window = FindWindowEx(IntPtr.Zero, window, MessengerClass, null);
				}
				// Without a Messenger window nothing is remembered, so it gets the title once it runs.
				if (sent)
					lastMessage = message;
			}
			catch (DllNotFoundException)
			{
				user32Missing = true;
			}
			catch (EntryPointNotFoundException)
			{
				user32Missing = true;
			}
			catch (Exception)
			{
			}
			finally
			{
				if (data != IntPtr.Zero)
					Marshal.FreeHGlobal(data);
			}
		}
	}
}
