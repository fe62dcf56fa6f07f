using System;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.UI
{
	/// <summary>
	/// Shows the window of a view: the control that owns the view's handle fills this control.
	/// </summary>
	public class ViewWrapper : Panel
	{
		private Control m_Content;

		public void SwitchTo(int hwnd)
		{
			Control content = hwnd == 0 ? null : Control.FromHandle(new IntPtr(hwnd));
			if (content == m_Content)
			{
				return;
			}
			if (m_Content != null && m_Content.Parent == this)
			{
				Controls.Remove(m_Content);
			}
			m_Content = content;
			if (m_Content != null)
			{
				m_Content.Dock = DockStyle.Fill;
				Controls.Add(m_Content);
			}
		}

		/// <summary>
		/// Asks the content for its preferred size; 0 means it has none.
		/// </summary>
		public int SizeToContent(out Rectangle rect)
		{
			rect = Rectangle.Empty;
			if (m_Content == null)
			{
				return 0;
			}
			SuspendLayout();
			int result = Win32Helpers.SendMessage(m_Content.Handle, Win32Helpers.s_SizeToContentsMsg, 0, 0);
			rect = m_Content.Bounds;
			ResumeLayout();
			return result;
		}
	}
}
