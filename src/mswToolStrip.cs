using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

namespace NationalInstruments.SignalExpress.UI
{
	/// <summary>
	/// Turns the ToolInfos a caller adds between BeginChanges and EndChanges into the tools of one
	/// toolbar. A tool's key is its command number as text; a ToolInfo whose Parent names a
	/// command goes into that popup menu, or into that combo box's list.
	/// </summary>
	public class mswToolStrip : IDisposable
	{
		/// <summary>
		/// Key of the placeholder tool that stands for a separator while a strip is rebuilt.
		/// </summary>
		public const string SeparatorKey = "-1";

		protected UltraToolbarsManager m_Manager;
		private UltraToolbar m_Toolbar;
		private Dictionary<ToolBase, ToolInfo> m_ToolInfos = new Dictionary<ToolBase, ToolInfo>();
		private List<ToolInfo> m_Buttons = new List<ToolInfo>();
		private List<string> m_GroupStarts = new List<string>();
		private bool m_Visible = true;
		private bool m_AutoVisible;
		private bool m_AutoUpdate;
		private DateTime m_LastUpdate;

		public event EventHandler UpdateToolInfo;

		public mswToolStrip(MSWFrame frame, UltraToolbar toolbar)
			: this(toolbar, toolbar.m_Manager)
		{
		}

		protected mswToolStrip(UltraToolbar toolbar, UltraToolbarsManager manager)
		{
			m_Toolbar = toolbar;
			m_Manager = manager;
			m_Manager.BeforeToolDropdown += new ToolEventHandler(Manager_BeforeToolDropdown);
		}

		public UltraToolbar Toolbar
		{
			get { return m_Toolbar; }
		}

		/// <summary>
		/// The dialog buttons added in the last rebuild, which dialog mode shows in its button panel.
		/// </summary>
		public List<ToolInfo> Buttons
		{
			get { return m_Buttons; }
		}

		public bool Visible
		{
			get { return m_Visible; }
			set
			{
				m_Visible = value;
				m_Toolbar.Visible = value && (!m_AutoVisible || m_Toolbar.Tools.Count > 0);
			}
		}

		/// <summary>
		/// Hides the toolbar while it has no tools.
		/// </summary>
		public bool AutoVisible
		{
			get { return m_AutoVisible; }
			set
			{
				m_AutoVisible = value;
				AfterEndChanges();
			}
		}

		/// <summary>
		/// Asks for UpdateToolInfo on its own when the program is idle, at most twice a second.
		/// </summary>
		public bool AutoUpdate
		{
			get { return m_AutoUpdate; }
			set
			{
				if (m_AutoUpdate != value)
				{
					m_AutoUpdate = value;
					if (value)
					{
						Application.Idle += new EventHandler(Application_Idle);
					}
					else
					{
						Application.Idle -= new EventHandler(Application_Idle);
					}
				}
			}
		}

		public virtual void BeginChanges()
		{
			foreach (ToolBase tool in m_ToolInfos.Keys)
			{
				if (m_Manager.Tools.IndexOf(tool.Key) != -1)
				{
					m_Manager.Tools.Remove(tool);
				}
			}
			m_ToolInfos.Clear();
			m_Buttons.Clear();
			m_GroupStarts.Clear();
			ToolsCollection().Clear();
		}

		public void Add(ToolInfo info)
		{
			if (info.DialogButton)
			{
				m_Buttons.Add(info);
				return;
			}
			string key = info.Command.ToString();
			ToolsCollection parentTools = FindParentTools(info.Parent);
			ComboBoxTool combo = FindTool(info.Parent) as ComboBoxTool;
			if (combo != null)
			{
				combo.ValueList.Add(new Infragistics.Win.UltraWinToolbars.ValueListItem(info, info.Name));
				if (info.Selected)
				{
					combo.Value = info;
				}
				return;
			}
			ToolBase tool;
			switch (info.Tool)
			{
				case ToolType.popupMenu:
					tool = new PopupMenuTool(key);
					break;
				case ToolType.comboBox:
					tool = new ComboBoxTool(key);
					break;
				default:
					tool = info.Checked ? new StateButtonTool(key) : new ButtonTool(key);
					break;
			}
			tool.Caption = info.Name;
			tool.ToolTipText = info.TipText;
			tool.ImageIndex = info.ImageIndex;
			tool.Enabled = info.Enabled;
			tool.Shortcut = info.Shortcut;
			if (tool is StateButtonTool)
			{
				((StateButtonTool)tool).Checked = info.Checked;
			}
			tool.IsFirstInGroup = m_GroupStarts.Remove(info.Parent);
			m_ToolInfos[tool] = info;
			m_Manager.Tools.Add(tool);
			parentTools.Add(tool);
		}

		/// <summary>
		/// The next tool added to the same parent starts a new group, after a separator.
		/// </summary>
		public void AddSeparator(string parent, int weight)
		{
			if (!m_GroupStarts.Contains(parent))
			{
				m_GroupStarts.Add(parent);
			}
			if (m_Manager.Tools.IndexOf(SeparatorKey) == -1)
			{
				m_Manager.Tools.Add(new ButtonTool(SeparatorKey));
			}
		}

		public void BeforeEndChanges()
		{
			m_GroupStarts.Clear();
		}

		public virtual void AfterEndChanges()
		{
			if (m_AutoVisible)
			{
				Visible = m_Visible;
			}
		}

		public void Dispose()
		{
			AutoUpdate = false;
			m_Manager.BeforeToolDropdown -= new ToolEventHandler(Manager_BeforeToolDropdown);
		}

		/// <summary>
		/// The collection that holds this strip's top-level tools.
		/// </summary>
		protected virtual ToolsCollection ToolsCollection()
		{
			return m_Toolbar.Tools;
		}

		private ToolsCollection FindParentTools(string parent)
		{
			PopupMenuTool popup = FindTool(parent) as PopupMenuTool;
			return popup != null ? popup.Tools : ToolsCollection();
		}

		private ToolBase FindTool(string key)
		{
			if (key == null || key.Length == 0)
			{
				return null;
			}
			foreach (KeyValuePair<ToolBase, ToolInfo> pair in m_ToolInfos)
			{
				if (pair.Key.Key == key)
				{
					return pair.Key;
				}
			}
			return null;
		}

		/// <summary>
		/// Raises UpdateToolInfo, then shows the states the caller set in the ToolInfos.
		/// </summary>
		protected void RequestUpdate()
		{
			if (UpdateToolInfo == null)
			{
				return;
			}
			UpdateToolInfo(this, EventArgs.Empty);
			bool changed = false;
			foreach (KeyValuePair<ToolBase, ToolInfo> pair in m_ToolInfos)
			{
				StateButtonTool state = pair.Key as StateButtonTool;
				if (pair.Key.Enabled != pair.Value.Enabled || (state != null && state.Checked != pair.Value.Checked))
				{
					pair.Key.Enabled = pair.Value.Enabled;
					if (state != null)
					{
						state.Checked = pair.Value.Checked;
					}
					changed = true;
				}
			}
			if (changed)
			{
				m_Manager.Refresh();
			}
		}

		private void Manager_BeforeToolDropdown(object sender, ToolEventArgs e)
		{
			if (m_ToolInfos.ContainsKey(e.Tool) || Owns(e.Tool))
			{
				RequestUpdate();
			}
		}

		/// <summary>
		/// Whether the tool is the popup this strip fills.
		/// </summary>
		protected virtual bool Owns(ToolBase tool)
		{
			return false;
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			if (DateTime.Now - m_LastUpdate > TimeSpan.FromMilliseconds(500))
			{
				m_LastUpdate = DateTime.Now;
				RequestUpdate();
			}
		}
	}

	/// <summary>
	/// A strip whose tools go into one popup menu tool of the manager, shown with ShowPopup.
	/// </summary>
	public class mswPopupStrip : mswToolStrip
	{
		private PopupMenuTool m_Popup;

		public mswPopupStrip(MSWFrame frame, UltraToolbarsManager manager, PopupMenuTool popup)
			: base(null, manager)
		{
			m_Popup = popup;
		}

		/// <summary>
		/// Also puts the popup tool back into the manager, whose toolbar rebuild clears every tool.
		/// </summary>
		public override void BeginChanges()
		{
			base.BeginChanges();
			if (m_Manager.Tools.IndexOf(m_Popup.Key) == -1)
			{
				m_Manager.Tools.Add(m_Popup);
			}
		}

		protected override ToolsCollection ToolsCollection()
		{
			return m_Popup.Tools;
		}

		protected override bool Owns(ToolBase tool)
		{
			return tool == m_Popup;
		}
	}
}
