// Stand-in for the Infragistics tabbed MDI manager (not to be had here), on plain Windows Forms:
// one tab group over the MDI area with a tab for each shown MDI child, which fills the area.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabbedMdi
{
	public enum ViewStyle
	{
		Standard,
		VisualStudio2005,
	}

	public enum MdiTabDragStyle
	{
		None,
		TabsWithinSameAndOtherGroups,
	}

	public enum MdiTabContextMenu
	{
		Tab,
		ListAllTabs,
	}

	/// <summary>
	/// Where Reposition puts a tab: the left or right end of the relative tab's group.
	/// </summary>
	public enum MdiTabPosition
	{
		Left,
		Right,
	}

	public class MdiTabEventArgs : EventArgs
	{
		private MdiTab m_Tab;

		public MdiTabEventArgs(MdiTab tab)
		{
			m_Tab = tab;
		}

		public MdiTab Tab
		{
			get { return m_Tab; }
		}
	}

	public class CancelableMdiTabEventArgs : CancelEventArgs
	{
		private MdiTab m_Tab;

		public CancelableMdiTabEventArgs(MdiTab tab)
		{
			m_Tab = tab;
		}

		public MdiTab Tab
		{
			get { return m_Tab; }
		}
	}

	public class MdiTabMovingEventArgs : CancelableMdiTabEventArgs
	{
		private MdiTabGroup m_TabGroup;

		public MdiTabMovingEventArgs(MdiTab tab, MdiTabGroup group)
			: base(tab)
		{
			m_TabGroup = group;
		}

		public MdiTabGroup TabGroup
		{
			get { return m_TabGroup; }
		}
	}

	public class MdiTabGroupEventArgs : EventArgs
	{
		private MdiTabGroup m_TabGroup;

		public MdiTabGroupEventArgs(MdiTabGroup group)
		{
			m_TabGroup = group;
		}

		public MdiTabGroup TabGroup
		{
			get { return m_TabGroup; }
		}
	}

	public class MdiTabContextMenuEventArgs : CancelEventArgs
	{
		public MdiTabContextMenuEventArgs(MdiTabContextMenu type, MdiTab tab)
		{
			ContextMenuType = type;
			Tab = tab;
		}

		public MdiTabContextMenu ContextMenuType;
		public MdiTab Tab;
	}

	public delegate void MdiTabEventHandler(object sender, MdiTabEventArgs e);
	public delegate void CancelableMdiTabEventHandler(object sender, CancelableMdiTabEventArgs e);
	public delegate void MdiTabMovingEventHandler(object sender, MdiTabMovingEventArgs e);
	public delegate void MdiTabGroupEventHandler(object sender, MdiTabGroupEventArgs e);
	public delegate void MdiTabContextMenuEventHandler(object sender, MdiTabContextMenuEventArgs e);

	/// <summary>
	/// Of these settings, only AllowClose is read here, by ShowsCloseButton. Tabs can be dragged
	/// whatever AllowDrag says, and DisplayFormIcon is ignored: a tab's image comes only from a
	/// document pane's appearance. Infragistics honours both settings.
	/// </summary>
	public class MdiTabSettings
	{
		public DefaultableBoolean AllowClose;
		public DefaultableBoolean DisplayFormIcon;
		public MdiTabDragStyle AllowDrag;
	}

	/// <summary>
	/// Nothing in this stub reads these group settings, so the strip ignores tab style, scroll
	/// buttons and the tab list button. In Infragistics they shape each group's tab area.
	/// </summary>
	public class MdiTabGroupSettings
	{
		public TabStyle TabStyle;
		public DefaultableBoolean AllowDrop;
		public DefaultableTabScrollButtons ScrollButtons;
		public ScrollButtonTypes ScrollButtonTypes;
		public DefaultableBoolean ShowTabListButton;
	}

	public class MdiTab
	{
		private Form m_Form;
		private MdiTabSettings m_Settings = new MdiTabSettings();
		internal MdiTabGroup m_Group;
		internal UltraTabbedMdiManager m_Manager;

		internal MdiTab(UltraTabbedMdiManager manager, Form form)
		{
			m_Manager = manager;
			m_Form = form;
		}

		public Form Form
		{
			get { return m_Form; }
		}

		public MdiTabGroup TabGroup
		{
			get { return m_Group; }
		}

		public MdiTabSettings Settings
		{
			get { return m_Settings; }
		}

		public int Index
		{
			get { return m_Group != null ? m_Group.Tabs.IndexOf(this) : -1; }
		}

		public void MoveToGroup(MdiTabGroup group, int index)
		{
			if (m_Group != null)
			{
				m_Group.m_Tabs.Remove(this);
			}
			m_Group = group;
			group.m_Tabs.Insert(Math.Max(0, Math.Min(index, group.m_Tabs.Count)), this);
			m_Manager.RefreshStrip();
		}

		public void Reposition(MdiTab relativeTab, MdiTabPosition position)
		{
			MdiTabGroup group = relativeTab.m_Group;
			MoveToGroup(group, position == MdiTabPosition.Left ? 0 : group.m_Tabs.Count);
		}

		public void Activate()
		{
			m_Manager.SelectTab(this);
		}
	}

	public class MdiTabsCollection : Infragistics.Shared.ItemsCollection<MdiTab>
	{
		internal MdiTabsCollection(List<MdiTab> tabs)
			: base(tabs)
		{
		}
	}

	public class MdiTabGroup
	{
		internal List<MdiTab> m_Tabs = new List<MdiTab>();
		internal MdiTab m_Selected;
		private UltraTabbedMdiManager m_Manager;

		internal MdiTabGroup(UltraTabbedMdiManager manager)
		{
			m_Manager = manager;
		}

		public object Tag;

		public MdiTabsCollection Tabs
		{
			get { return new MdiTabsCollection(m_Tabs); }
		}

		public MdiTab SelectedTab
		{
			get { return m_Selected; }
			set { m_Manager.SelectTab(value); }
		}
	}

	public class MdiTabGroupsCollection : Infragistics.Shared.ItemsCollection<MdiTabGroup>
	{
		internal MdiTabGroupsCollection(List<MdiTabGroup> groups)
			: base(groups)
		{
		}
	}

	/// <summary>
	/// Shows a tab for each visible MDI child of its parent form; clicking a tab selects it (after
	/// TabSelecting, which may cancel) and brings its form to the front.
	/// </summary>
	public class UltraTabbedMdiManager : Component, ISupportInitialize
	{
		private Form m_MdiParent;
		private MdiClient m_MdiClient;
		/// <summary>
		/// Only one group ever exists here, because AddTab creates a group only when there is none
		/// and always adds to m_Groups[0]; the Infragistics manager can split the MDI area into
		/// several horizontal or vertical tab groups.
		/// </summary>
		private List<MdiTabGroup> m_Groups = new List<MdiTabGroup>();
		private MdiTabSettings m_TabSettings = new MdiTabSettings();
		private MdiTabGroupSettings m_TabGroupSettings = new MdiTabGroupSettings();
		private MdiTabStrip m_Strip;
		private int m_UpdateCount;
		private bool m_Selecting;
		private bool m_ParentShown;
		private List<Form> m_Hooked = new List<Form>();

		public event CancelableMdiTabEventHandler TabSelecting;
		public event MdiTabEventHandler TabSelected;
		public event MdiTabEventHandler InitializeTab;
		public event CancelableMdiTabEventHandler TabClosing;
		public event MdiTabMovingEventHandler TabMoving;
		public event MdiTabGroupEventHandler InitializeTabGroup;
		public event MdiTabContextMenuEventHandler InitializeContextMenu;

		public UltraTabbedMdiManager()
		{
		}

		public UltraTabbedMdiManager(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>
		/// ViewStyle, AllowHorizontalTabGroups and AllowVerticalTabGroups are only stored in this
		/// stub, and nothing reads them. In Infragistics they set the tabs' look and whether the
		/// user may create new tab groups.
		/// </summary>
		public ViewStyle ViewStyle;
		public ImageList ImageList;
		public bool AllowHorizontalTabGroups;
		public bool AllowVerticalTabGroups;

		public MdiTabSettings TabSettings
		{
			get { return m_TabSettings; }
		}

		public MdiTabGroupSettings TabGroupSettings
		{
			get { return m_TabGroupSettings; }
		}

		public MdiTabGroupsCollection TabGroups
		{
			get { return new MdiTabGroupsCollection(m_Groups); }
		}

		public MdiTab ActiveTab
		{
			get { return m_Groups.Count > 0 ? m_Groups[0].m_Selected : null; }
		}

		public bool IsUpdating
		{
			get { return m_UpdateCount > 0; }
		}

		public void BeginUpdate()
		{
			m_UpdateCount++;
		}

		public void EndUpdate()
		{
			if (m_UpdateCount > 0)
			{
				m_UpdateCount--;
			}
			RefreshStrip();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public Form MdiParent
		{
			get { return m_MdiParent; }
			set
			{
				m_MdiParent = value;
				m_MdiParent.ControlAdded += delegate(object sender, ControlEventArgs e) { HookMdiClient(e.Control as MdiClient); };
				m_MdiParent.MdiChildActivate += new EventHandler(MdiParent_MdiChildActivate);
				m_MdiParent.Shown += delegate
				{
					m_ParentShown = true;
					FitChildren();
					if (ActiveTab != null)
					{
						ShowSelected(ActiveTab);
					}
				};
				foreach (Control control in m_MdiParent.Controls)
				{
					HookMdiClient(control as MdiClient);
				}
			}
		}

		private void HookMdiClient(MdiClient client)
		{
			if (client == null || client == m_MdiClient)
			{
				return;
			}
			m_MdiClient = client;
			client.ControlAdded += delegate(object sender, ControlEventArgs e)
			{
				MdiChildForm document = e.Control as MdiChildForm;
				Form form = e.Control as Form;
				if (document != null)
				{
					document.ShowingChanged += new EventHandler(Document_ShowingChanged);
					Document_ShowingChanged(document, EventArgs.Empty);
				}
				else if (form != null)
				{
					form.VisibleChanged += new EventHandler(Child_VisibleChanged);
					Child_VisibleChanged(form, EventArgs.Empty);
				}
			};
			client.ControlRemoved += delegate(object sender, ControlEventArgs e)
			{
				Form form = e.Control as Form;
				if (form != null)
				{
					form.VisibleChanged -= new EventHandler(Child_VisibleChanged);
					if (form is MdiChildForm)
					{
						((MdiChildForm)form).ShowingChanged -= new EventHandler(Document_ShowingChanged);
					}
					RemoveTab(form);
				}
			};
			client.Resize += delegate { FitChildren(); };
			client.ClientSizeChanged += delegate { FitChildren(); };
			m_Strip = new MdiTabStrip(this);
			m_MdiParent.Controls.Add(m_Strip);
		}

		private void Child_VisibleChanged(object sender, EventArgs e)
		{
			Form form = (Form)sender;
			if (form.Visible)
			{
				AddTab(form);
			}
			else
			{
				RemoveTab(form);
			}
		}

		/// <summary>
		/// A document of the dock manager has a tab while the dock manager shows it.
		/// </summary>
		private void Document_ShowingChanged(object sender, EventArgs e)
		{
			MdiChildForm document = (MdiChildForm)sender;
			if (document.m_Showing)
			{
				AddTab(document);
			}
			else
			{
				RemoveTab(document);
			}
		}

		internal MdiTab FindTab(Form form)
		{
			foreach (MdiTabGroup group in m_Groups)
			{
				foreach (MdiTab tab in group.m_Tabs)
				{
					if (tab.Form == form)
					{
						return tab;
					}
				}
			}
			return null;
		}

		private void AddTab(Form form)
		{
			if (FindTab(form) != null)
			{
				return;
			}
			if (m_Groups.Count == 0)
			{
				MdiTabGroup newGroup = new MdiTabGroup(this);
				m_Groups.Add(newGroup);
				if (InitializeTabGroup != null)
				{
					InitializeTabGroup(this, new MdiTabGroupEventArgs(newGroup));
				}
			}
			MdiTabGroup group = m_Groups[0];
			MdiTab tab = new MdiTab(this, form);
			if (form is MdiChildForm && !m_Hooked.Contains(form))
			{
				m_Hooked.Add(form);
				((MdiChildForm)form).ActivateRequested += delegate
				{
					if (m_ParentShown)
					{
						SelectTab(FindTab(form));
					}
				};
			}
			tab.m_Group = group;
			group.m_Tabs.Add(tab);
			if (InitializeTab != null)
			{
				InitializeTab(this, new MdiTabEventArgs(tab));
			}
			FitChildren();
			if (group.m_Selected == null)
			{
				SelectTab(tab);
			}
			else
			{
				group.m_Selected.Form.BringToFront();
			}
			RefreshStrip();
		}

		private void RemoveTab(Form form)
		{
			MdiTab tab = FindTab(form);
			if (tab == null)
			{
				return;
			}
			MdiTabGroup group = tab.m_Group;
			int index = group.m_Tabs.IndexOf(tab);
			group.m_Tabs.Remove(tab);
			tab.m_Group = null;
			if (group.m_Tabs.Count == 0)
			{
				m_Groups.Remove(group);
			}
			else if (group.m_Selected == tab)
			{
				group.m_Selected = null;
				SelectTab(group.m_Tabs[Math.Min(index, group.m_Tabs.Count - 1)]);
			}
			RefreshStrip();
		}

		/// <summary>
		/// Selects the tab unless a TabSelecting handler cancels, and shows its form.
		/// </summary>
		internal void SelectTab(MdiTab tab)
		{
			if (tab == null || tab.m_Group == null || m_Selecting)
			{
				return;
			}
			MdiTabGroup group = tab.m_Group;
			if (group.m_Selected != tab)
			{
				CancelableMdiTabEventArgs args = new CancelableMdiTabEventArgs(tab);
				if (TabSelecting != null)
				{
					TabSelecting(this, args);
				}
				if (args.Cancel)
				{
					return;
				}
				group.m_Selected = tab;
				ShowSelected(tab);
				RefreshStrip();
				if (TabSelected != null)
				{
					TabSelected(this, new MdiTabEventArgs(tab));
				}
			}
			else
			{
				ShowSelected(tab);
			}
		}

		private void ShowSelected(MdiTab tab)
		{
			m_Selecting = true;
			try
			{
				tab.Form.BringToFront();
				if (m_MdiParent.ActiveMdiChild != tab.Form)
				{
					tab.Form.Activate();
				}
				if (tab.Form is MdiChildForm)
				{
					((MdiChildForm)tab.Form).Pane.Activate();
				}
			}
			finally
			{
				m_Selecting = false;
			}
		}

		/// <summary>
		/// An MDI child that the user activates selects its tab; before the parent is first shown
		/// the window system's own activations are left to Shown, which shows the selected tab.
		/// </summary>
		private void MdiParent_MdiChildActivate(object sender, EventArgs e)
		{
			if (m_Selecting || !m_ParentShown)
			{
				return;
			}
			MdiTab tab = FindTab(m_MdiParent.ActiveMdiChild);
			if (tab != null && tab.m_Group.m_Selected != tab)
			{
				MdiTab selected = tab.m_Group.m_Selected;
				SelectTab(tab);
				if (tab.m_Group != null && tab.m_Group.m_Selected != tab && selected != null)
				{
					ShowSelected(selected);
				}
			}
		}

		private void FitChildren()
		{
			if (m_MdiClient == null)
			{
				return;
			}
			foreach (Control control in m_MdiClient.Controls)
			{
				Form form = control as Form;
				if (form != null && FindTab(form) != null)
				{
					form.Bounds = m_MdiClient.ClientRectangle;
				}
			}
		}

		/// <summary>
		/// What the close button of a tab does, unless a TabClosing handler cancels.
		/// </summary>
		internal void CloseTab(MdiTab tab)
		{
			CancelableMdiTabEventArgs args = new CancelableMdiTabEventArgs(tab);
			if (TabClosing != null)
			{
				TabClosing(this, args);
			}
			if (args.Cancel)
			{
				return;
			}
			if (tab.Form is MdiChildForm)
			{
				((MdiChildForm)tab.Form).Pane.Close();
			}
			else
			{
				tab.Form.Close();
			}
		}

		/// <summary>
		/// What dropping a dragged tab on another tab does, unless a TabMoving handler cancels:
		/// the tab takes the other tab's place.
		/// </summary>
		internal void DropTab(MdiTab tab, MdiTab target)
		{
			if (tab == target || target.m_Group == null)
			{
				return;
			}
			MdiTabMovingEventArgs args = new MdiTabMovingEventArgs(tab, target.m_Group);
			if (TabMoving != null)
			{
				TabMoving(this, args);
			}
			if (!args.Cancel)
			{
				tab.MoveToGroup(target.m_Group, target.Index);
			}
		}

		/// <summary>
		/// What a right-click on a tab does: InitializeContextMenu, whose Cancel leaves no menu.
		/// </summary>
		internal void OpenContextMenu(MdiTab tab)
		{
			// This stub raises InitializeContextMenu but never shows a menu, whether or not a
			// handler sets Cancel; Infragistics shows the tab's context menu unless it is
			// cancelled.
			MdiTabContextMenuEventArgs args = new MdiTabContextMenuEventArgs(MdiTabContextMenu.Tab, tab);
			if (InitializeContextMenu != null)
			{
				InitializeContextMenu(this, args);
			}
		}

		/// <summary>
		/// A document pane's own AllowClose can take the close button off its tab.
		/// </summary>
		internal bool ShowsCloseButton(MdiTab tab)
		{
			MdiChildForm document = tab.Form as MdiChildForm;
			return m_TabSettings.AllowClose != DefaultableBoolean.False
				&& (document == null || document.Pane.Settings.AllowClose != DefaultableBoolean.False);
		}

		internal Image TabImage(MdiTab tab)
		{
			MdiChildForm document = tab.Form as MdiChildForm;
			if (document != null)
			{
				return Infragistics.Win.Appearance.Resolve(document.Pane.Settings.Appearance.Image, ImageList);
			}
			return null;
		}

		internal void RefreshStrip()
		{
			if (m_Strip != null && m_UpdateCount == 0)
			{
				m_Strip.Arrange(m_Groups.Count > 0 ? m_Groups[0] : null);
			}
		}
	}

	/// <summary>
	/// The row of document tabs over the MDI area.
	/// </summary>
	internal class MdiTabStrip : FlowLayoutPanel, IDockingArea
	{
		private UltraTabbedMdiManager m_Manager;

		internal MdiTabStrip(UltraTabbedMdiManager manager)
		{
			m_Manager = manager;
			Dock = DockStyle.Top;
			Height = 0;
			WrapContents = false;
		}

		int IDockingArea.PriorityLevel
		{
			get { return 0; }
		}

		internal void Arrange(MdiTabGroup group)
		{
			SuspendLayout();
			Controls.Clear();
			if (group != null)
			{
				foreach (MdiTab tab in group.Tabs)
				{
					MdiTab clicked = tab;
					Button button = TabButtons.Create(tab.Form.Text, delegate { clicked.Activate(); });
					button.Name = tab.Form.Text;
					button.Image = m_Manager.TabImage(tab);
					button.TextImageRelation = TextImageRelation.ImageBeforeText;
					if (tab == group.SelectedTab)
					{
						button.Font = new Font(button.Font, FontStyle.Bold);
						button.BackColor = SystemColors.Window;
					}
					button.MouseUp += delegate(object sender, MouseEventArgs e)
					{
						Control under = GetChildAtPoint(PointToClient(Control.MousePosition));
						if (e.Button == MouseButtons.Right)
						{
							m_Manager.OpenContextMenu(clicked);
						}
						else if (under != null && under != button && under.Tag is MdiTab)
						{
							m_Manager.DropTab(clicked, (MdiTab)under.Tag);
						}
					};
					button.Tag = tab;
					Controls.Add(button);
					if (m_Manager.ShowsCloseButton(tab))
					{
						Button close = new Button();
						close.Text = "x";
						close.Name = "Close " + tab.Form.Text;
						close.Width = 20;
						close.FlatStyle = FlatStyle.Flat;
						close.TabStop = false;
						close.Click += delegate { m_Manager.CloseTab(clicked); };
						Controls.Add(close);
					}
				}
			}
			Height = Controls.Count > 0 ? 28 : 0;
			ResumeLayout(true);
		}
	}
}
