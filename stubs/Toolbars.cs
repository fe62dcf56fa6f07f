// Stand-in for the Infragistics toolbars manager (not to be had here), on plain Windows Forms
// tool strips: the toolbars of a manager are shown in its top dock area by DockedRow, the main
// menu bar as a menu strip, popup tools as drop-downs and combo boxes as combo boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum ToolbarStyle
	{
		Default,
		Office2003,
		VisualStudio2005,
	}

	public enum DockedPosition
	{
		Left,
		Right,
		Top,
		Bottom,
	}

	public enum RuntimeCustomizationOptions
	{
		None,
	}

	public enum ToolDisplayStyle
	{
		Default,
		ImageAndText,
	}

	public class ToolEventArgs : EventArgs
	{
		private ToolBase m_Tool;

		public ToolEventArgs(ToolBase tool)
		{
			m_Tool = tool;
		}

		public ToolBase Tool
		{
			get { return m_Tool; }
		}
	}

	public class ToolClickEventArgs : ToolEventArgs
	{
		public ToolClickEventArgs(ToolBase tool)
			: base(tool)
		{
		}
	}

	public class ToolDropdownEventArgs : ToolEventArgs
	{
		public ToolDropdownEventArgs(ToolBase tool)
			: base(tool)
		{
		}
	}

	public delegate void ToolEventHandler(object sender, ToolEventArgs e);

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

	public abstract class ToolBase
	{
		private string m_Key;

		protected ToolBase(string key)
		{
			m_Key = key;
		}

		public string Key
		{
			get { return m_Key; }
		}

		public string Caption = "";
		public string ToolTipText = "";
		public int ImageIndex = -1;
		public bool Enabled = true;
		public Shortcut Shortcut;

		/// <summary>
		/// A separator is drawn before a tool that starts a group.
		/// </summary>
		public bool IsFirstInGroup;

		internal UltraToolbarsManager Manager;
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key)
			: base(key)
		{
		}
	}

	public class StateButtonTool : ButtonTool
	{
		public StateButtonTool(string key)
			: base(key)
		{
		}

		public bool Checked;

		/// <summary>
		/// Sets the state without raising any event.
		/// </summary>
		public void InitializeChecked(bool value)
		{
			Checked = value;
			if (Manager != null)
			{
				Manager.Refresh();
			}
		}
	}

	public class PopupMenuTool : ToolBase
	{
		private ToolsCollection m_Tools = new ToolsCollection(null);
		internal ToolStripDropDown m_OpenDropDown;

		public PopupMenuTool(string key)
			: base(key)
		{
		}

		public ToolsCollection Tools
		{
			get { return m_Tools; }
		}

		public bool IsOpen
		{
			get { return m_OpenDropDown != null && m_OpenDropDown.Visible; }
		}

		public void ClosePopup()
		{
			if (m_OpenDropDown != null)
			{
				m_OpenDropDown.Close();
			}
		}
	}

	public class ValueListItem
	{
		public ValueListItem(object dataValue, string displayText)
		{
			DataValue = dataValue;
			DisplayText = displayText;
		}

		public object DataValue;
		public string DisplayText;

		public override string ToString()
		{
			return DisplayText;
		}
	}

	public class ComboBoxTool : ToolBase
	{
		private List<ValueListItem> m_Items = new List<ValueListItem>();

		public ComboBoxTool(string key)
			: base(key)
		{
		}

		public List<ValueListItem> ValueList
		{
			get { return m_Items; }
		}

		/// <summary>
		/// The data value of the item shown.
		/// </summary>
		public object Value;
	}

	/// <summary>
	/// Tools by key. Removing a tool from the manager's own collection removes it from every
	/// toolbar and popup as well.
	/// </summary>
	public class ToolsCollection : Infragistics.Shared.ItemsCollection<ToolBase>
	{
		private UltraToolbarsManager m_Manager;

		internal ToolsCollection(UltraToolbarsManager manager)
		{
			m_Manager = manager;
		}

		public ToolBase this[string key]
		{
			get { return m_Items[IndexOf(key)]; }
		}

		public int IndexOf(string key)
		{
			return m_Items.FindIndex(delegate(ToolBase tool) { return tool.Key == key; });
		}

		public void Add(ToolBase tool)
		{
			m_Items.Add(tool);
			if (m_Manager != null)
			{
				tool.Manager = m_Manager;
				m_Manager.Refresh();
			}
		}

		public void Remove(ToolBase tool)
		{
			m_Items.Remove(tool);
			if (m_Manager != null)
			{
				m_Manager.RemoveEverywhere(tool);
				m_Manager.Refresh();
			}
		}

		internal void RemoveInstances(ToolBase tool)
		{
			m_Items.Remove(tool);
			foreach (ToolBase child in m_Items)
			{
				if (child is PopupMenuTool)
				{
					((PopupMenuTool)child).Tools.RemoveInstances(tool);
				}
			}
		}

		public void Clear()
		{
			m_Items.Clear();
			if (m_Manager != null)
			{
				m_Manager.Refresh();
			}
		}
	}

	public class ToolbarSettings
	{
		/// <summary>
		/// These four settings are only held in this stub: AddItems shows every toolbar tool with
		/// its image above its text, whatever ToolDisplayStyle and CaptionPlacement say, and no
		/// appearance or hiding rule is applied, whereas the Infragistics manager draws toolbars by
		/// them.
		/// </summary>
		public Infragistics.Win.Appearance Appearance;
		public DefaultableBoolean AllowHiding;
		public ToolDisplayStyle ToolDisplayStyle;
		public TextPlacement CaptionPlacement = TextPlacement.Top;
	}

	public class UltraToolbar
	{
		private string m_Key;
		private bool m_Visible = true;
		private bool m_IsMainMenuBar;
		private ToolsCollection m_Tools = new ToolsCollection(null);
		private ToolbarSettings m_Settings = new ToolbarSettings();
		internal ToolStrip m_Strip;
		internal UltraToolbarsManager m_Manager;

		public UltraToolbar(string key)
		{
			m_Key = key;
		}

		public string Key
		{
			get { return m_Key; }
		}

		public string Text = "";
		/// <summary>
		/// DockedColumn is only held in this stub: each toolbar gets a full-width strip of its own,
		/// so two toolbars with the same DockedRow are stacked rather than shown side by side as
		/// the Infragistics manager places them.
		/// </summary>
		public int DockedColumn;
		public int DockedRow;

		public bool IsMainMenuBar
		{
			get { return m_IsMainMenuBar; }
			set
			{
				m_IsMainMenuBar = value;
				m_Strip = null;
				Refresh();
			}
		}

		public bool Visible
		{
			get { return m_Visible; }
			set
			{
				m_Visible = value;
				Refresh();
			}
		}

		public ToolsCollection Tools
		{
			get { return m_Tools; }
		}

		public ToolbarSettings Settings
		{
			get { return m_Settings; }
		}

		public int Height
		{
			get { return m_Strip != null && m_Strip.Visible ? m_Strip.Height : 0; }
		}

		/// <summary>
		/// The strip that shows this toolbar, once the manager has built it.
		/// </summary>
		internal ToolStrip Strip
		{
			get { return m_Strip; }
		}

		private void Refresh()
		{
			if (m_Manager != null)
			{
				m_Manager.Refresh();
			}
		}
	}

	public class ToolbarsCollection : IEnumerable
	{
		private List<UltraToolbar> m_Toolbars = new List<UltraToolbar>();
		private UltraToolbarsManager m_Manager;

		internal ToolbarsCollection(UltraToolbarsManager manager)
		{
			m_Manager = manager;
		}

		public UltraToolbar this[string key]
		{
			get { return m_Toolbars.Find(delegate(UltraToolbar toolbar) { return toolbar.Key == key; }); }
		}

		public int Count
		{
			get { return m_Toolbars.Count; }
		}

		public void AddRange(UltraToolbar[] toolbars)
		{
			foreach (UltraToolbar toolbar in toolbars)
			{
				toolbar.m_Manager = m_Manager;
				m_Toolbars.Add(toolbar);
			}
			m_Manager.Refresh();
		}

		public void Clear()
		{
			m_Toolbars.Clear();
			m_Manager.Refresh();
		}

		internal List<UltraToolbar> List
		{
			get { return m_Toolbars; }
		}

		public ToolbarEnumerator GetEnumerator()
		{
			return new ToolbarEnumerator(m_Toolbars);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public class ToolbarEnumerator : IEnumerator<UltraToolbar>
		{
			private List<UltraToolbar> m_List;
			private int m_Index = -1;

			internal ToolbarEnumerator(List<UltraToolbar> list)
			{
				m_List = new List<UltraToolbar>(list);
			}

			public UltraToolbar Current
			{
				get { return m_List[m_Index]; }
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			public bool MoveNext()
			{
				return ++m_Index < m_List.Count;
			}

			public void Reset()
			{
				m_Index = -1;
			}

			public void Dispose()
			{
			}
		}
	}

	public class EventManager
	{
		public bool AllEventsEnabled = true;
	}

	/// <summary>
	/// Owns the tools and toolbars of one container and shows them in the container's toolbar dock
	/// areas. Structure changes are shown once the outermost EndUpdate is reached.
	/// </summary>
	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private ToolsCollection m_Tools;
		private ToolbarsCollection m_Toolbars;
		private ToolbarSettings m_ToolbarSettings = new ToolbarSettings();
		private EventManager m_EventManager = new EventManager();
		private List<UltraToolbarsDockArea> m_DockAreas = new List<UltraToolbarsDockArea>();
		private Control m_Container;
		private ToolBase m_ActiveTool;
		private ImageList m_ImageListSmall;
		private bool m_Enabled = true;
		private int m_UpdateCount;
		private ContextMenuStrip m_Popup;

		public event ToolClickEventHandler ToolClick;
		public event ToolEventHandler ToolValueChanged;
		public event ToolDropdownEventHandler AfterToolCloseup;
		public event ToolEventHandler AfterToolActivate;
		public event ToolEventHandler AfterToolDeactivate;

		/// <summary>
		/// Raised before a popup tool shows its menu.
		/// </summary>
		public event ToolEventHandler BeforeToolDropdown;

		public UltraToolbarsManager()
		{
			m_Tools = new ToolsCollection(this);
			m_Toolbars = new ToolbarsCollection(this);
		}

		public UltraToolbarsManager(IContainer container)
			: this()
		{
			container.Add(this);
		}

		/// <summary>
		/// Style, LockToolbars and MdiMergeable are only stored in this stub and nothing reads
		/// them, whereas in Infragistics they set the drawing style, stop users moving toolbars and
		/// let an MDI child's toolbars merge into the parent's.
		/// </summary>
		public ToolbarStyle Style;
		public RuntimeCustomizationOptions RuntimeCustomizationOptions;
		public bool LockToolbars;
		public int DesignerFlags;
		public Type DockWithinContainerBaseType;
		public bool MdiMergeable;

		public ToolsCollection Tools
		{
			get { return m_Tools; }
		}

		public ToolbarsCollection Toolbars
		{
			get { return m_Toolbars; }
		}

		public ToolbarSettings ToolbarSettings
		{
			get { return m_ToolbarSettings; }
		}

		public EventManager EventManager
		{
			get { return m_EventManager; }
		}

		public ImageList ImageListSmall
		{
			get { return m_ImageListSmall; }
			set
			{
				m_ImageListSmall = value;
				Refresh();
			}
		}

		/// <summary>
		/// The container whose keys reach the tools' shortcuts.
		/// </summary>
		public Control DockWithinContainer
		{
			get { return m_Container; }
			set
			{
				if (m_Container != null)
				{
					m_Container.KeyDown -= new KeyEventHandler(Container_KeyDown);
				}
				m_Container = value;
				if (m_Container != null)
				{
					if (m_Container is Form)
					{
						((Form)m_Container).KeyPreview = true;
					}
					m_Container.KeyDown += new KeyEventHandler(Container_KeyDown);
				}
			}
		}

		public bool Enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Enabled = value;
				foreach (UltraToolbar toolbar in m_Toolbars.List)
				{
					if (toolbar.m_Strip != null)
					{
						toolbar.m_Strip.Enabled = value;
					}
				}
			}
		}

		/// <summary>
		/// The tool that has the input focus; setting null takes the focus away from it.
		/// </summary>
		public ToolBase ActiveTool
		{
			get { return m_ActiveTool; }
			set
			{
				if (m_ActiveTool == value)
				{
					return;
				}
				ToolBase old = m_ActiveTool;
				m_ActiveTool = value;
				if (old != null)
				{
					if (value == null && m_Container != null && m_Container.ContainsFocus)
					{
						m_Container.Focus();
					}
					RaiseEvent(AfterToolDeactivate, new ToolEventArgs(old));
				}
				if (value != null)
				{
					RaiseEvent(AfterToolActivate, new ToolEventArgs(value));
				}
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void BeginUpdate()
		{
			m_UpdateCount++;
		}

		public void EndUpdate()
		{
			if (m_UpdateCount > 0 && --m_UpdateCount == 0)
			{
				Refresh();
			}
		}

		/// <summary>
		/// Shows a root popup tool as a context menu at the screen point.
		/// </summary>
		public void ShowPopup(string key, Control control, Point location)
		{
			PopupMenuTool tool = m_Tools[key] as PopupMenuTool;
			if (m_Popup != null)
			{
				m_Popup.Close();
				m_Popup.Dispose();
			}
			m_Popup = new ContextMenuStrip();
			m_Popup.ImageList = m_ImageListSmall;
			AddItems(m_Popup.Items, tool.Tools, true);
			HookDropDown(tool, m_Popup);
			RaiseEvent(BeforeToolDropdown, new ToolEventArgs(tool));
			m_Popup.Show(location);
		}

		internal void RegisterDockArea(UltraToolbarsDockArea area)
		{
			m_DockAreas.Add(area);
			Refresh();
		}

		internal void RemoveEverywhere(ToolBase tool)
		{
			foreach (UltraToolbar toolbar in m_Toolbars.List)
			{
				toolbar.Tools.RemoveInstances(tool);
			}
			foreach (ToolBase root in m_Tools)
			{
				if (root is PopupMenuTool)
				{
					((PopupMenuTool)root).Tools.RemoveInstances(tool);
				}
			}
		}

		/// <summary>
		/// Rebuilds the strips of every toolbar and lays out the top dock area, unless an update is
		/// in progress.
		/// </summary>
		internal void Refresh()
		{
			if (m_UpdateCount > 0)
			{
				return;
			}
			// Only the top dock area is used in this stub: every toolbar is stacked there by
			// DockedRow and the left, right and bottom areas stay empty, whereas the Infragistics
			// manager can dock a toolbar to any of the four sides.
			UltraToolbarsDockArea top = m_DockAreas.Find(delegate(UltraToolbarsDockArea a) { return a.DockedPosition == DockedPosition.Top; });
			if (top == null)
			{
				return;
			}
			List<UltraToolbar> rows = new List<UltraToolbar>(m_Toolbars.List);
			rows.Sort(delegate(UltraToolbar a, UltraToolbar b) { return a.DockedRow.CompareTo(b.DockedRow); });
			top.SuspendLayout();
			top.Controls.Clear();
			int height = 0;
			for (int i = rows.Count - 1; i >= 0; i--)
			{
				UltraToolbar toolbar = rows[i];
				if (toolbar.m_Strip == null)
				{
					toolbar.m_Strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
					toolbar.m_Strip.GripStyle = ToolStripGripStyle.Hidden;
					toolbar.m_Strip.Dock = DockStyle.Top;
				}
				ToolStrip strip = toolbar.m_Strip;
				strip.SuspendLayout();
				strip.ImageList = m_ImageListSmall;
				strip.Items.Clear();
				AddItems(strip.Items, toolbar.Tools, toolbar.IsMainMenuBar);
				strip.Enabled = m_Enabled;
				strip.Visible = toolbar.Visible;
				strip.ResumeLayout();
				top.Controls.Add(strip);
				if (toolbar.Visible)
				{
					height += strip.PreferredSize.Height;
				}
			}
			top.Height = height;
			top.ResumeLayout();
		}

		private void AddItems(ToolStripItemCollection items, ToolsCollection tools, bool inMenu)
		{
			foreach (ToolBase tool in tools)
			{
				if (tool.IsFirstInGroup && items.Count > 0)
				{
					items.Add(new ToolStripSeparator());
				}
				if (tool is ComboBoxTool)
				{
					AddComboBox(items, (ComboBoxTool)tool);
					continue;
				}
				ToolStripItem item;
				if (tool is PopupMenuTool)
				{
					PopupMenuTool popup = (PopupMenuTool)tool;
					ToolStripDropDownItem dropDownItem = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
					dropDownItem.DropDown.ImageList = m_ImageListSmall;
					AddItems(dropDownItem.DropDownItems, popup.Tools, true);
					HookDropDown(popup, dropDownItem.DropDown);
					dropDownItem.DropDownOpening += delegate { RaiseEvent(BeforeToolDropdown, new ToolEventArgs(popup)); };
					item = dropDownItem;
				}
				else if (inMenu)
				{
					ToolStripMenuItem menuItem = new ToolStripMenuItem();
					if (tool.Shortcut != Shortcut.None)
					{
						menuItem.ShortcutKeyDisplayString = new KeysConverter().ConvertToString((Keys)tool.Shortcut);
						menuItem.ShowShortcutKeys = true;
					}
					menuItem.Checked = tool is StateButtonTool && ((StateButtonTool)tool).Checked;
					item = menuItem;
				}
				else
				{
					ToolStripButton button = new ToolStripButton();
					button.Checked = tool is StateButtonTool && ((StateButtonTool)tool).Checked;
					item = button;
				}
				item.Text = tool.Caption;
				item.ToolTipText = tool.ToolTipText;
				item.Enabled = tool.Enabled;
				item.Tag = tool;
				if (tool.ImageIndex >= 0 && m_ImageListSmall != null && tool.ImageIndex < m_ImageListSmall.Images.Count)
				{
					item.ImageIndex = tool.ImageIndex;
				}
				if (!inMenu)
				{
					item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
					item.TextImageRelation = TextImageRelation.ImageAboveText;
				}
				if (!(tool is PopupMenuTool))
				{
					ToolBase clicked = tool;
					item.Click += delegate { OnToolClick(clicked); };
				}
				items.Add(item);
			}
		}

		private void AddComboBox(ToolStripItemCollection items, ComboBoxTool tool)
		{
			if (tool.Caption.Length > 0)
			{
				items.Add(new ToolStripLabel(tool.Caption));
			}
			ToolStripComboBox combo = new ToolStripComboBox();
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.ToolTipText = tool.ToolTipText;
			combo.Enabled = tool.Enabled;
			combo.Tag = tool;
			foreach (ValueListItem listItem in tool.ValueList)
			{
				combo.Items.Add(listItem);
				if (object.Equals(listItem.DataValue, tool.Value))
				{
					combo.SelectedItem = listItem;
				}
			}
			combo.ComboBox.SelectionChangeCommitted += delegate
			{
				ValueListItem picked = combo.SelectedItem as ValueListItem;
				if (picked != null)
				{
					PickValue(tool, picked.DataValue);
				}
			};
			combo.Enter += delegate { ActiveTool = tool; };
			combo.DropDownClosed += delegate { RaiseEvent(AfterToolCloseup, new ToolDropdownEventArgs(tool)); };
			items.Add(combo);
		}

		/// <summary>
		/// What the user's pick in a combo box does: the value is taken and ToolValueChanged
		/// raised.
		/// </summary>
		internal void PickValue(ComboBoxTool tool, object value)
		{
			tool.Value = value;
			RaiseEvent(ToolValueChanged, new ToolEventArgs(tool));
		}

		private void HookDropDown(PopupMenuTool tool, ToolStripDropDown dropDown)
		{
			dropDown.Opened += delegate { tool.m_OpenDropDown = dropDown; };
			dropDown.Closed += delegate
			{
				if (tool.m_OpenDropDown == dropDown)
				{
					tool.m_OpenDropDown = null;
				}
				RaiseEvent(AfterToolCloseup, new ToolDropdownEventArgs(tool));
			};
		}

		/// <summary>
		/// What a click on a tool, or its shortcut, does.
		/// </summary>
		internal void OnToolClick(ToolBase tool)
		{
			if (tool is StateButtonTool)
			{
				((StateButtonTool)tool).Checked = !((StateButtonTool)tool).Checked;
			}
			RaiseEvent(ToolClick, new ToolClickEventArgs(tool));
		}

		private void Container_KeyDown(object sender, KeyEventArgs e)
		{
			if (!m_Enabled)
			{
				return;
			}
			foreach (ToolBase tool in m_Tools)
			{
				if (tool.Shortcut != Shortcut.None && (Keys)tool.Shortcut == e.KeyData && tool.Enabled)
				{
					e.Handled = true;
					e.SuppressKeyPress = true;
					OnToolClick(tool);
					return;
				}
			}
		}

		private void RaiseEvent(Delegate handler, EventArgs args)
		{
			if (handler != null && m_EventManager.AllEventsEnabled)
			{
				handler.DynamicInvoke(new object[] { this, args });
			}
		}
	}

	/// <summary>
	/// The strip along one side of the container where the manager shows its toolbars.
	/// </summary>
	public class UltraToolbarsDockArea : Panel
	{
		private DockedPosition m_DockedPosition;
		private UltraToolbarsManager m_Manager;

		public DockedPosition DockedPosition
		{
			get { return m_DockedPosition; }
			set
			{
				m_DockedPosition = value;
				switch (value)
				{
					case DockedPosition.Left:
						Dock = DockStyle.Left;
						break;
					case DockedPosition.Right:
						Dock = DockStyle.Right;
						break;
					case DockedPosition.Top:
						Dock = DockStyle.Top;
						break;
					default:
						Dock = DockStyle.Bottom;
						break;
				}
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return m_Manager; }
			set
			{
				m_Manager = value;
				m_Manager.RegisterDockArea(this);
			}
		}
	}
}
