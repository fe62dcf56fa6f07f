/*
 * Delegates and event arguments that carry a clicked command number or a ViewInfo to handlers, one
 * of them cancelable, plus flags for what is being changed and the kinds of toolbar tool.
 */
using System;

namespace NationalInstruments.SignalExpress.UI
{
	public delegate void ItemClickedHandler(object sender, ItemClickedArgs args);

	public class ItemClickedArgs : EventArgs
	{
		private int m_Command;

		public ItemClickedArgs(int command)
		{
			m_Command = command;
		}

		public int Command
		{
			get { return m_Command; }
		}
	}

	public delegate void ViewEventHandler(object sender, EventArgsWithView args);

	public class EventArgsWithView : EventArgs
	{
		private ViewInfo m_View;

		public EventArgsWithView(ViewInfo view)
		{
			m_View = view;
		}

		public ViewInfo View
		{
			get { return m_View; }
		}
	}

	public delegate void CancelableViewEventHandler(object sender, CancelableEventArgsWithView args);

	public class CancelableEventArgsWithView : System.ComponentModel.CancelEventArgs
	{
		private ViewInfo m_View;

		public CancelableEventArgsWithView(ViewInfo view)
		{
			m_View = view;
		}

		public ViewInfo View
		{
			get { return m_View; }
		}
	}

	/// <summary>
	/// These are flags, so toolbar and popupMenu combine as 3.
	/// </summary>
	[Flags]
	public enum BeginChangeType
	{
		toolbar = 1,
		popupMenu = 2,
	}

	/// <summary>
	/// mswToolStrip.Add makes a PopupMenuTool or ComboBoxTool for those values; button gives a
	/// ButtonTool, or a StateButtonTool when the ToolInfo is checked.
	/// </summary>
	public enum ToolType
	{
		button,
		popupMenu,
		comboBox,
	}
}
