using System;
using System.Reflection;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Shared
{
	public enum windowMessages
	{
		WM_SETFOCUS = 0x7,
		WM_MOUSEACTIVATE = 0x21,
	}

	/// <summary>
	/// Window messages of the program's own. There is no user32 here: a message goes straight to
	/// the WndProc of the managed control that owns the handle, on the calling thread.
	/// </summary>
	public static class Win32Helpers
	{
		private const int WM_APP = 0x8000;

		public static readonly int s_KeepAliveMsg = WM_APP + 0x101;

		public static readonly int s_SizeToContentsMsg = WM_APP + 0x102;

		private static MethodInfo s_WndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>
		/// Returns the window's answer, or 0 when no live window owns the handle. The keep-alive
		/// message only asks whether the window still handles messages, so a window that handled
		/// it answers 1.
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			Control control = Control.FromHandle(hWnd);
			if (control == null || control.IsDisposed)
			{
				return 0;
			}
			object[] args = new object[] { Message.Create(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam)) };
			s_WndProc.Invoke(control, args);
			if (msg == s_KeepAliveMsg)
			{
				return 1;
			}
			return ((Message)args[0]).Result.ToInt32();
		}
	}
}
