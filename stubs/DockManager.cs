// Stand-in for the Infragistics dock manager (not to be had here), on plain Windows Forms: dock
// areas docked to the host's sides, floating tool windows, unpinned tab strips with slide-out
// panes, MDI child windows for document panes, a navigator window and a binary layout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	public class ControlPanesCollection : Infragistics.Shared.ItemsCollection<DockableControlPane>
	{
		private UltraDockManager m_Manager;

		internal ControlPanesCollection(UltraDockManager manager)
		{
			m_Manager = manager;
		}

		public DockableControlPane this[string key]
		{
			get { return m_Items[IndexOf(key)]; }
		}

		public int IndexOf(string key)
		{
			return m_Items.FindIndex(delegate(DockableControlPane pane) { return pane.Key == key; });
		}

		/// <summary>
		/// Takes the pane out of its group and out of the manager; its control is left without a
		/// parent.
		/// </summary>
		public void Remove(DockableControlPane pane)
		{
			if (m_Items.Remove(pane))
			{
				m_Manager.OnPaneRemoved(pane);
			}
		}

		internal void AddInternal(DockableControlPane pane)
		{
			if (!m_Items.Contains(pane))
			{
				m_Items.Add(pane);
			}
		}
	}

	public class DockAreasCollection : Infragistics.Shared.ItemsCollection<DockAreaPane>
	{
		private UltraDockManager m_Manager;

		internal DockAreasCollection(UltraDockManager manager)
		{
			m_Manager = manager;
		}

		/// <summary>
		/// Index 0 is the outermost area of its side.
		/// </summary>
		public void Insert(DockAreaPane area, int index)
		{
			m_Items.Insert(Math.Min(index, m_Items.Count), area);
			area.m_Manager = m_Manager;
			area.Settings.m_Manager = m_Manager;
			m_Manager.PerformPaneLayout();
		}

		public void Add(DockAreaPane area)
		{
			Insert(area, m_Items.Count);
		}

		public void Remove(DockAreaPane area)
		{
			m_Items.Remove(area);
			m_Manager.ForgetArea(area);
			m_Manager.PerformPaneLayout();
		}

		internal void Clear()
		{
			m_Items.Clear();
		}
	}

	/// <summary>
	/// Lays out the panes of its host. Changes made between BeginUpdate and EndUpdate are shown
	/// once, at the outermost EndUpdate.
	/// </summary>
	public class UltraDockManager : Component, ISupportInitialize
	{
		private Control m_Host;
		private ControlPanesCollection m_ControlPanes;
		private DockAreasCollection m_DockAreas;
		private PaneSettings m_DefaultPaneSettings = new PaneSettings();
		private GroupSettings m_DefaultGroupSettings = new GroupSettings();
		private NavigatorSettings m_NavigatorSettings = new NavigatorSettings();
		private DockableControlPane m_ActivePane;
		private DockableControlPane m_SlidPane;
		private Dictionary<DockableControlPane, PaneControl> m_PaneControls = new Dictionary<DockableControlPane, PaneControl>();
		private List<DockableControlPane> m_Shown = new List<DockableControlPane>();
		internal List<UnpinnedTabArea> m_UnpinnedAreas = new List<UnpinnedTabArea>();
		internal AutoHideControl m_AutoHide;
		private DockAreaLayoutStyle m_LayoutStyle = DockAreaLayoutStyle.Vertical;
		private DefaultableBoolean m_ShowMenuButton;
		private bool m_ShowCloseButton = true;
		private bool m_Enabled = true;
		private int m_UpdateCount;
		private bool m_InLayout;
		private bool m_Arranging;
		private Form m_Navigator;

		public event PaneDisplayedEventHandler PaneDisplayed;
		public event PaneHiddenEventHandler PaneHidden;
		public event CancelablePaneEventHandler BeforeToggleDockState;
		public event PaneEventHandler AfterDockChange;
		/// <summary>
		/// No code in this stub raises PropertyChanged, whereas Infragistics raises it when a
		/// property of the manager changes.
		/// </summary>
		public event Infragistics.Win.PropertyChangedEventHandler PropertyChanged;
		public event InitializePaneEventHandler InitializePane;
		public event ControlPaneEventHandler PaneActivate;
		public event ControlPaneEventHandler PaneDeactivate;
		public event CancelablePaneButtonEventHandler BeforePaneButtonClick;
		public event BeforeNavigatorDisplayedHandler BeforeNavigatorDisplayed;
		public event InitializeNavigatorItemDescriptionHandler InitializeNavigatorItemDescription;
		public event BeforeDockChangeEventHandler BeforeDockChange;
		/// <summary>
		/// This stub never raises BeforeDockChangeStart because it has no dragging of panes;
		/// Infragistics raises it when the user starts to drag one.
		/// </summary>
		public event CancelablePaneEventHandler BeforeDockChangeStart;

		public UltraDockManager()
		{
			m_ControlPanes = new ControlPanesCollection(this);
			m_DockAreas = new DockAreasCollection(this);
			m_DefaultPaneSettings.m_Manager = this;
		}

		public UltraDockManager(IContainer container)
			: this()
		{
			container.Add(this);
		}

		/// <summary>
		/// No code in this stub reads CompressUnpinnedTabs, DragWindowStyle, WindowStyle,
		/// SettingsKey, UseDefaultContextMenus or AllowDrop, so setting them changes nothing,
		/// whereas in Infragistics they change how the manager looks and behaves.
		/// </summary>
		public bool CompressUnpinnedTabs;
		public DragWindowStyle DragWindowStyle;
		public WindowStyle WindowStyle;
		public string SettingsKey = "";
		public ImageList ImageList;
		public bool UseDefaultContextMenus = true;
		public bool AllowDrop = true;
		/// <summary>
		/// Visible is a plain field here, so setting it does not lay the panes out again; the
		/// change shows only at the next PerformPaneLayout. In Infragistics, setting Visible shows
		/// or hides the panes at once.
		/// </summary>
		public bool Visible = true;

		public PaneSettings DefaultPaneSettings
		{
			get { return m_DefaultPaneSettings; }
		}

		public GroupSettings DefaultGroupSettings
		{
			get { return m_DefaultGroupSettings; }
		}

		public NavigatorSettings NavigatorSettings
		{
			get { return m_NavigatorSettings; }
		}

		public ControlPanesCollection ControlPanes
		{
			get { return m_ControlPanes; }
		}

		public DockAreasCollection DockAreas
		{
			get { return m_DockAreas; }
		}

		public DockableControlPane ActivePane
		{
			get { return m_ActivePane; }
		}

		public Control HostControl
		{
			get { return m_Host; }
			set
			{
				if (m_Host != null)
				{
					m_Host.ControlAdded -= new ControlEventHandler(Host_ControlAdded);
				}
				m_Host = value;
				m_Host.ControlAdded += new ControlEventHandler(Host_ControlAdded);
				if (m_Host is Form)
				{
					((Form)m_Host).MdiChildActivate += new EventHandler(Host_MdiChildActivate);
				}
				PerformPaneLayout();
			}
		}

		public DockAreaLayoutStyle LayoutStyle
		{
			get { return m_LayoutStyle; }
			set
			{
				m_LayoutStyle = value;
				PerformPaneLayout();
			}
		}

		public DefaultableBoolean ShowMenuButton
		{
			get { return m_ShowMenuButton; }
			set
			{
				m_ShowMenuButton = value;
				PerformPaneLayout();
			}
		}

		public bool ShowCloseButton
		{
			get { return m_ShowCloseButton; }
			set
			{
				m_ShowCloseButton = value;
				PerformPaneLayout();
			}
		}

		public bool Enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Enabled = value;
				PerformPaneLayout();
			}
		}

		/// <summary>
		/// BeginInit does nothing in this stub and EndInit only lays out, whereas Infragistics
		/// holds back processing between the two.
		/// </summary>
		public void BeginInit()
		{
		}

		public void EndInit()
		{
			PerformPaneLayout();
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
			PerformPaneLayout();
		}

		public void SuspendLayout()
		{
			BeginUpdate();
		}

		public void ResumeLayout()
		{
			EndUpdate();
		}

		/// <summary>
		/// Docks the controls, each in a pane of its own, in a new area at the location.
		/// </summary>
		public DockAreaPane DockControls(Control[] controls, DockedLocation location, ChildPaneStyle style)
		{
			DockAreaPane area = new DockAreaPane(location);
			area.ChildPaneStyle = style;
			m_DockAreas.Add(area);
			foreach (Control control in controls)
			{
				string key = control.Name.Length > 0 ? control.Name : "Pane" + m_ControlPanes.Count.ToString();
				DockableControlPane pane = new DockableControlPane(key, control.Text);
				pane.Control = control;
				area.Panes.Add(pane);
			}
			return area;
		}

		/// <summary>
		/// The shown pane whose window holds the screen point, or null.
		/// </summary>
		public DockablePaneBase PaneFromPosition(Point location, bool unused)
		{
			foreach (DockableControlPane pane in m_ControlPanes)
			{
				if (IsShown(pane) && pane.Control != null && pane.Control.Visible
					&& pane.Control.RectangleToScreen(pane.Control.ClientRectangle).Contains(location))
				{
					return pane;
				}
			}
			return null;
		}

		#region Layout

		internal void OnPaneAdded(DockableControlPane pane)
		{
			if (pane == null)
			{
				return;
			}
			pane.m_Manager = this;
			pane.Settings.m_Manager = this;
			m_ControlPanes.AddInternal(pane);
			if (InitializePane != null)
			{
				InitializePane(this, new InitializePaneEventArgs(pane));
			}
			PerformPaneLayout();
		}

		internal void OnPaneRemoved(DockableControlPane pane)
		{
			if (pane.m_Parent != null)
			{
				DockableGroupPane parent = pane.m_Parent;
				parent.Panes.RemoveInternal(pane);
			}
			if (pane.m_MdiForm != null)
			{
				CloseMdiForm(pane);
			}
			PaneControl paneControl;
			if (m_PaneControls.TryGetValue(pane, out paneControl))
			{
				if (paneControl.Parent != null)
				{
					paneControl.Parent.Controls.Remove(paneControl);
				}
				if (pane.Control != null && pane.Control.Parent == paneControl)
				{
					paneControl.Controls.Remove(pane.Control);
				}
				m_PaneControls.Remove(pane);
			}
			m_Shown.Remove(pane);
			if (m_ActivePane == pane)
			{
				m_ActivePane = null;
			}
			if (m_SlidPane == pane)
			{
				m_SlidPane = null;
			}
			pane.m_Manager = null;
			PerformPaneLayout();
		}

		internal void ForgetArea(DockAreaPane area)
		{
			if (area.m_AreaControl != null)
			{
				((AreaControl)area.m_AreaControl).ShowSplitter(null);
			}
			if (area.m_AreaControl != null && area.m_AreaControl.Parent != null)
			{
				area.m_AreaControl.Parent.Controls.Remove(area.m_AreaControl);
			}
			if (area.m_FloatingForm != null)
			{
				area.m_FloatingForm.Dispose();
				area.m_FloatingForm = null;
			}
		}

		/// <summary>
		/// Whether the pane's control is on screen: open, and the selected tab of a shown group,
		/// slid out, or a shown document.
		/// </summary>
		internal bool IsShown(DockableControlPane pane)
		{
			if (pane.Closed || pane.m_Manager != this || !Visible)
			{
				return false;
			}
			if (pane.IsMdiChild)
			{
				return pane.m_MdiForm != null && pane.m_MdiForm.m_Showing;
			}
			if (!pane.Pinned)
			{
				return m_SlidPane == pane;
			}
			DockableGroupPane group = pane.m_Parent;
			if (group == null)
			{
				return false;
			}
			if (group.ChildPaneStyle == ChildPaneStyle.TabGroup || group.ChildPaneStyle == ChildPaneStyle.SlidingGroup)
			{
				return group.Panes.IndexOf(pane) == group.SelectedTabIndex;
			}
			return true;
		}

		internal PaneControl GetPaneControl(DockableControlPane pane)
		{
			PaneControl paneControl;
			if (!m_PaneControls.TryGetValue(pane, out paneControl))
			{
				paneControl = new PaneControl(this, pane);
				m_PaneControls[pane] = paneControl;
			}
			return paneControl;
		}

		internal void PerformPaneLayout()
		{
			if (m_UpdateCount > 0 || m_InLayout || m_Host == null)
			{
				return;
			}
			m_InLayout = true;
			try
			{
				DoLayout();
			}
			finally
			{
				m_InLayout = false;
			}
			RaiseDisplayedChanges();
		}

		private void DoLayout()
		{
			Form hostForm = m_Host as Form ?? m_Host.FindForm();
			m_Host.SuspendLayout();
			List<DockAreaPane> docked = new List<DockAreaPane>();
			foreach (DockAreaPane area in m_DockAreas)
			{
				area.m_IsFillPane = false;
				if (area.m_AreaControl == null)
				{
					area.m_AreaControl = new AreaControl(this, area);
				}
				AreaControl areaControl = (AreaControl)area.m_AreaControl;
				List<DockableControlPane> shown = area.ShownPanes;
				areaControl.Arrange(shown);
				areaControl.Enabled = m_Enabled;
				if (shown.Count == 0)
				{
					if (areaControl.Parent != null)
					{
						areaControl.Parent.Controls.Remove(areaControl);
					}
					if (area.m_FloatingForm != null)
					{
						area.m_FloatingForm.Hide();
					}
				}
				else if (area.m_DockedState == DockedState.Docked)
				{
					if (area.m_FloatingForm != null)
					{
						area.m_FloatingForm.Hide();
					}
					areaControl.DockTo(area);
					if (areaControl.Parent != m_Host)
					{
						m_Host.Controls.Add(areaControl);
					}
					docked.Add(area);
				}
				else
				{
					ShowFloating(area, areaControl, hostForm);
				}
			}
			if (m_LayoutStyle != DockAreaLayoutStyle.Vertical && docked.Count > 0)
			{
				DockAreaPane fill = docked[docked.Count - 1];
				fill.m_IsFillPane = true;
				fill.m_AreaControl.Dock = DockStyle.Fill;
			}
			foreach (DockAreaPane area in m_DockAreas)
			{
				bool resizable = docked.Contains(area) && !area.m_IsFillPane && area.ShownPanes.TrueForAll(delegate(DockableControlPane pane)
				{
					return Defaultable.Resolve(true, pane.Settings.AllowResize, m_DefaultPaneSettings.AllowResize);
				});
				((AreaControl)area.m_AreaControl).ShowSplitter(resizable ? m_Host : null);
			}
			foreach (DockableControlPane pane in m_ControlPanes)
			{
				if (pane.IsMdiChild && hostForm != null && hostForm.IsMdiContainer)
				{
					ShowAsDocument(pane, hostForm);
				}
				else if (pane.m_MdiForm != null)
				{
					CloseMdiForm(pane);
				}
			}
			if (m_SlidPane != null && (m_SlidPane.Pinned || m_SlidPane.Closed || m_SlidPane.IsMdiChild))
			{
				m_SlidPane = null;
			}
			foreach (UnpinnedTabArea tabArea in m_UnpinnedAreas)
			{
				tabArea.Arrange();
			}
			ArrangeHost();
			m_Host.ResumeLayout(true);
			if (m_AutoHide != null)
			{
				m_AutoHide.Arrange(m_SlidPane);
			}
		}

		private void ShowFloating(DockAreaPane area, AreaControl areaControl, Form hostForm)
		{
			if (area.m_FloatingForm == null || area.m_FloatingForm.IsDisposed)
			{
				area.m_FloatingForm = new FloatingForm(this, area);
			}
			Form form = area.m_FloatingForm;
			if (areaControl.Parent != form)
			{
				areaControl.Dock = DockStyle.Fill;
				form.Controls.Add(areaControl);
			}
			areaControl.Dock = DockStyle.Fill;
			List<DockableControlPane> shown = area.ShownPanes;
			form.Text = shown.Count > 0 ? shown[0].Text : "";
			form.Enabled = m_Enabled;
			if (area.m_FloatRect.IsEmpty)
			{
				area.m_FloatRect = new Rectangle(Control.MousePosition, area.m_Size);
			}
			if (!form.Visible)
			{
				if (hostForm != null && hostForm != form && form.Owner != hostForm)
				{
					form.Owner = hostForm;
				}
				form.Bounds = area.m_FloatRect;
				form.Show();
			}
			form.Bounds = area.m_FloatRect;
		}

		private void ShowAsDocument(DockableControlPane pane, Form hostForm)
		{
			if (pane.m_MdiForm == null)
			{
				pane.m_MdiForm = new MdiChildForm(pane);
				pane.m_MdiForm.MdiParent = hostForm;
			}
			MdiChildForm form = pane.m_MdiForm;
			form.Text = pane.Text;
			form.Enabled = m_Enabled;
			if (pane.Control != null && pane.Control.Parent != form)
			{
				pane.Control.Dock = DockStyle.Fill;
				form.Controls.Add(pane.Control);
			}
			form.SetShowing(!pane.Closed);
		}

		private void CloseMdiForm(DockableControlPane pane)
		{
			MdiChildForm form = pane.m_MdiForm;
			pane.m_MdiForm = null;
			if (pane.Control != null && pane.Control.Parent == form)
			{
				form.Controls.Remove(pane.Control);
			}
			form.SetShowing(false);
			form.MdiParent = null;
			form.Dispose();
		}

		/// <summary>
		/// Orders the host's children for docking: the slide-out window in front, then the MDI
		/// area, then every IDockingArea from the lowest priority (innermost) to the highest.
		/// </summary>
		private void ArrangeHost()
		{
			if (m_Arranging)
			{
				return;
			}
			m_Arranging = true;
			List<Control> docking = new List<Control>();
			Control mdiClient = null;
			foreach (Control child in m_Host.Controls)
			{
				if (child is IDockingArea)
				{
					docking.Add(child);
				}
				else if (child is MdiClient)
				{
					mdiClient = child;
				}
			}
			docking.Sort(delegate(Control a, Control b)
			{
				int byPriority = ((IDockingArea)a).PriorityLevel.CompareTo(((IDockingArea)b).PriorityLevel);
				if (byPriority != 0)
				{
					return byPriority;
				}
				int byArea = AreaOrder(b).CompareTo(AreaOrder(a));
				return byArea != 0 ? byArea : (b is AreaSplitter).CompareTo(a is AreaSplitter);
			});
			int index = 0;
			if (m_AutoHide != null && m_AutoHide.Parent == m_Host)
			{
				m_Host.Controls.SetChildIndex(m_AutoHide, index++);
			}
			if (mdiClient != null)
			{
				m_Host.Controls.SetChildIndex(mdiClient, index++);
			}
			foreach (Control control in docking)
			{
				m_Host.Controls.SetChildIndex(control, index++);
			}
			m_Arranging = false;
		}

		private int AreaOrder(Control control)
		{
			AreaControl areaControl = control is AreaSplitter ? ((AreaSplitter)control).AreaControl : control as AreaControl;
			return areaControl != null ? m_DockAreas.IndexOf(areaControl.Area) : -1;
		}

		private void Host_ControlAdded(object sender, ControlEventArgs e)
		{
			if (!m_InLayout)
			{
				ArrangeHost();
			}
		}

		/// <summary>
		/// The document that becomes the active MDI child makes its pane the active one.
		/// </summary>
		private void Host_MdiChildActivate(object sender, EventArgs e)
		{
			MdiChildForm document = ((Form)m_Host).ActiveMdiChild as MdiChildForm;
			if (document != null && document.Pane.m_Manager == this)
			{
				SetActivePane(document.Pane);
			}
		}

		private void RaiseDisplayedChanges()
		{
			foreach (DockableControlPane pane in m_ControlPanes)
			{
				bool shown = IsShown(pane);
				if (shown && !m_Shown.Contains(pane))
				{
					m_Shown.Add(pane);
					if (PaneDisplayed != null)
					{
						PaneDisplayed(this, new PaneDisplayedEventArgs(pane));
					}
				}
				else if (!shown && m_Shown.Remove(pane) && PaneHidden != null)
				{
					PaneHidden(this, new PaneHiddenEventArgs(pane));
				}
			}
		}

		#endregion Layout

		#region User actions

		internal void ActivatePane(DockableControlPane pane)
		{
			if (pane.m_Manager != this)
			{
				return;
			}
			if (pane.Closed)
			{
				pane.Closed = false;
			}
			if (pane.IsMdiChild)
			{
				SetActivePane(pane);
				if (pane.m_MdiForm != null)
				{
					pane.m_MdiForm.RequestActivate();
				}
			}
			else if (!pane.Pinned)
			{
				m_SlidPane = pane;
			}
			else if (pane.m_Parent != null)
			{
				pane.m_Parent.m_SelectedTabIndex = pane.m_Parent.Panes.IndexOf(pane);
			}
			SetActivePane(pane);
			PerformPaneLayout();
			if (pane.Control != null && pane.Control.CanFocus && !pane.Control.ContainsFocus)
			{
				pane.Control.Focus();
			}
		}

		internal void SetActivePane(DockableControlPane pane)
		{
			if (m_ActivePane == pane)
			{
				return;
			}
			DockableControlPane old = m_ActivePane;
			m_ActivePane = pane;
			if (old != null && PaneDeactivate != null)
			{
				PaneDeactivate(this, new ControlPaneEventArgs(old));
			}
			if (pane != null && PaneActivate != null)
			{
				PaneActivate(this, new ControlPaneEventArgs(pane));
			}
			foreach (DockableControlPane changed in new DockableControlPane[] { old, pane })
			{
				if (changed != null && m_PaneControls.ContainsKey(changed))
				{
					m_PaneControls[changed].UpdateContent();
				}
			}
		}

		/// <summary>
		/// What focus entering a pane does: it becomes active, and a slid-out pane slides back in.
		/// </summary>
		internal void OnPaneEntered(DockableControlPane pane)
		{
			SetActivePane(pane);
			if (m_SlidPane != null && m_SlidPane != pane)
			{
				m_SlidPane = null;
				PerformPaneLayout();
			}
		}

		/// <summary>
		/// What a click on a tab of the unpinned strip does: slides the pane out, or back in.
		/// </summary>
		internal void ToggleSlideOut(DockableControlPane pane)
		{
			if (m_SlidPane == pane)
			{
				m_SlidPane = null;
				PerformPaneLayout();
			}
			else
			{
				ActivatePane(pane);
			}
		}

		/// <summary>
		/// What a click on a caption button does, unless a BeforePaneButtonClick handler cancels.
		/// </summary>
		internal void OnPaneButton(DockableControlPane pane, PaneButton button)
		{
			CancelablePaneButtonEventArgs args = new CancelablePaneButtonEventArgs(pane, button);
			if (BeforePaneButtonClick != null)
			{
				BeforePaneButtonClick(this, args);
			}
			if (args.Cancel)
			{
				return;
			}
			// A Menu click that no handler cancels does nothing more in this stub, whereas
			// Infragistics shows the pane's menu.
			switch (button)
			{
				case PaneButton.Close:
					pane.Close();
					break;
				case PaneButton.Pin:
					if (pane.Pinned)
					{
						pane.Unpin();
					}
					else
					{
						pane.Pin();
					}
					break;
			}
		}

		/// <summary>
		/// What a double-click on a caption does, unless a BeforeToggleDockState handler cancels:
		/// a docked pane floats at the mouse, a floating one docks.
		/// </summary>
		internal void OnCaptionDoubleClick(DockableControlPane pane)
		{
			if (pane.DockedState == DockedState.Docked && !Defaultable.Resolve(true, pane.Settings.AllowFloating, m_DefaultPaneSettings.AllowFloating))
			{
				return;
			}
			CancelablePaneEventArgs args = new CancelablePaneEventArgs(pane);
			if (BeforeToggleDockState != null)
			{
				BeforeToggleDockState(this, args);
			}
			if (args.Cancel)
			{
				return;
			}
			if (pane.DockedState == DockedState.Docked)
			{
				pane.Float(true, Control.MousePosition);
			}
			else
			{
				pane.Dock(true);
			}
		}

		internal bool RaiseBeforeDockChange(DockablePaneBase pane, DockChangeType type, DockedLocation location)
		{
			BeforeDockChangeEventArgs args = new BeforeDockChangeEventArgs(pane, type, location);
			if (BeforeDockChange != null)
			{
				BeforeDockChange(this, args);
			}
			return args.Cancel;
		}

		internal void RaiseAfterDockChange(DockablePaneBase pane)
		{
			if (AfterDockChange != null)
			{
				AfterDockChange(this, new PaneEventArgs(pane));
			}
		}

		internal bool ShowsCloseButton(DockableControlPane pane)
		{
			return m_ShowCloseButton && Defaultable.Resolve(true, pane.Settings.AllowClose, m_DefaultPaneSettings.AllowClose);
		}

		internal bool ShowsPinButton(DockableControlPane pane)
		{
			return pane.DockedState == DockedState.Docked && Defaultable.Resolve(true, pane.Settings.AllowPin, m_DefaultPaneSettings.AllowPin);
		}

		internal bool ShowsMenuButton(DockableControlPane pane)
		{
			return Defaultable.Resolve(true, m_ShowMenuButton);
		}

		internal bool ShowsCaption(DockableControlPane pane)
		{
			return Defaultable.Resolve(true, pane.Settings.ShowCaption, m_DefaultPaneSettings.ShowCaption);
		}

		/// <summary>
		/// Lists the open panes and documents with their descriptions; choosing one activates it.
		/// </summary>
		public void ShowNavigator()
		{
			BeforeNavigatorDisplayedEventArgs before = new BeforeNavigatorDisplayedEventArgs();
			if (BeforeNavigatorDisplayed != null)
			{
				BeforeNavigatorDisplayed(this, before);
			}
			if (before.Cancel)
			{
				return;
			}
			if (m_Navigator != null)
			{
				m_Navigator.Close();
			}
			Form hostForm = m_Host.FindForm();
			List<NavigatorItem> items = new List<NavigatorItem>();
			foreach (DockableControlPane pane in m_ControlPanes)
			{
				if (!pane.Closed && !pane.IsMdiChild)
				{
					items.Add(new NavigatorItem("Pane: " + pane.Text, Describe(pane, null), pane));
				}
			}
			if (hostForm != null && hostForm.IsMdiContainer)
			{
				foreach (Form child in hostForm.MdiChildren)
				{
					MdiChildForm document = child as MdiChildForm;
					if (document != null && document.Visible)
					{
						items.Add(new NavigatorItem("Document: " + document.Text, Describe(null, document), document.Pane));
					}
				}
			}
			m_Navigator = new NavigatorForm(items);
			m_Navigator.Show(hostForm);
		}

		private string Describe(DockableControlPane pane, Form mdiChild)
		{
			InitializeNavigatorItemDescriptionEventArgs args = new InitializeNavigatorItemDescriptionEventArgs(pane, mdiChild);
			if (InitializeNavigatorItemDescription != null)
			{
				InitializeNavigatorItemDescription(this, args);
			}
			return args.BodyText;
		}

		#endregion User actions

		#region Layout file

		/// <summary>
		/// Writes every area (side, style, size, floating state and bounds, selected tab) and each
		/// of its panes by key (closed, pinned, document, and where a pane floating alone docks
		/// back).
		/// </summary>
		public void SaveAsBinary(Stream stream)
		{
			// The stream gets this stub's own format, which begins with LayoutTag, so it is not
			// the layout Infragistics writes; a layout saved by one does not load in the other.
			BinaryWriter writer = new BinaryWriter(stream);
			List<DockAreaPane> areas = new List<DockAreaPane>(m_DockAreas);
			writer.Write(LayoutTag);
			writer.Write(areas.Count);
			foreach (DockAreaPane area in areas)
			{
				writer.Write((int)area.DockedLocation);
				writer.Write((int)area.ChildPaneStyle);
				writer.Write(area.m_Size.Width);
				writer.Write(area.m_Size.Height);
				writer.Write((int)area.m_DockedState);
				writer.Write(area.m_FloatRect.X);
				writer.Write(area.m_FloatRect.Y);
				writer.Write(area.m_FloatRect.Width);
				writer.Write(area.m_FloatRect.Height);
				writer.Write(area.m_SelectedTabIndex);
				List<DockableControlPane> panes = new List<DockableControlPane>();
				foreach (DockablePaneBase pane in area.Panes)
				{
					if (pane is DockableControlPane)
					{
						panes.Add((DockableControlPane)pane);
					}
				}
				writer.Write(panes.Count);
				foreach (DockableControlPane pane in panes)
				{
					writer.Write(pane.Key);
					writer.Write(pane.Closed);
					writer.Write(pane.Pinned);
					writer.Write(pane.IsMdiChild);
					writer.Write(pane.m_HomeArea != null ? areas.IndexOf(pane.m_HomeArea) : -1);
					writer.Write(pane.m_HomeIndex);
				}
			}
			writer.Flush();
		}

		private const string LayoutTag = "DockLayout1";

		private class SavedPane
		{
			public string Key;
			public bool Closed;
			public bool Pinned;
			public bool IsMdiChild;
			public int HomeArea;
			public int HomeIndex;
		}

		/// <summary>
		/// Reads the whole layout first, so a damaged one throws before anything changes; then
		/// puts each pane whose key it names where the layout says. Panes it does not name stay.
		/// </summary>
		public void LoadFromBinary(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			if (reader.ReadString() != LayoutTag)
			{
				throw new InvalidDataException("Not a dock layout.");
			}
			int areaCount = reader.ReadInt32();
			List<DockAreaPane> areas = new List<DockAreaPane>();
			List<List<SavedPane>> savedPanes = new List<List<SavedPane>>();
			for (int i = 0; i < areaCount; i++)
			{
				DockAreaPane area = new DockAreaPane((DockedLocation)reader.ReadInt32());
				area.ChildPaneStyle = (ChildPaneStyle)reader.ReadInt32();
				area.m_Size = new Size(reader.ReadInt32(), reader.ReadInt32());
				area.m_DockedState = (DockedState)reader.ReadInt32();
				area.m_FloatRect = new Rectangle(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
				area.m_SelectedTabIndex = reader.ReadInt32();
				List<SavedPane> panes = new List<SavedPane>();
				int paneCount = reader.ReadInt32();
				for (int j = 0; j < paneCount; j++)
				{
					SavedPane saved = new SavedPane();
					saved.Key = reader.ReadString();
					saved.Closed = reader.ReadBoolean();
					saved.Pinned = reader.ReadBoolean();
					saved.IsMdiChild = reader.ReadBoolean();
					saved.HomeArea = reader.ReadInt32();
					saved.HomeIndex = reader.ReadInt32();
					panes.Add(saved);
				}
				areas.Add(area);
				savedPanes.Add(panes);
			}

			BeginUpdate();
			List<DockAreaPane> oldAreas = new List<DockAreaPane>(m_DockAreas);
			m_DockAreas.Clear();
			foreach (DockAreaPane area in areas)
			{
				m_DockAreas.Add(area);
			}
			for (int i = 0; i < areas.Count; i++)
			{
				foreach (SavedPane saved in savedPanes[i])
				{
					int index = m_ControlPanes.IndexOf(saved.Key);
					if (index == -1)
					{
						continue;
					}
					DockableControlPane pane = m_ControlPanes[index];
					if (pane.m_Parent != null)
					{
						pane.m_Parent.Panes.RemoveInternal(pane);
					}
					areas[i].Panes.InsertInternal(areas[i].Panes.Count, pane);
					pane.Closed = saved.Closed;
					pane.SetPinnedInternal(saved.Pinned);
					pane.IsMdiChild = saved.IsMdiChild;
					pane.m_HomeArea = saved.HomeArea >= 0 && saved.HomeArea < areas.Count ? areas[saved.HomeArea] : null;
					pane.m_HomeIndex = saved.HomeIndex;
				}
			}
			foreach (DockAreaPane old in oldAreas)
			{
				if (old.Panes.Count > 0)
				{
					m_DockAreas.Add(old);
				}
				else
				{
					ForgetArea(old);
				}
			}
			EndUpdate();
		}

		#endregion Layout file

		private class NavigatorItem
		{
			public NavigatorItem(string text, string description, DockableControlPane pane)
			{
				Text = text;
				Description = description;
				Pane = pane;
			}

			public string Text;
			public string Description;
			public DockableControlPane Pane;

			public override string ToString()
			{
				return Text;
			}
		}

		private class NavigatorForm : Form
		{
			private ListBox m_List = new ListBox();
			private Label m_Description = new Label();

			public NavigatorForm(List<NavigatorItem> items)
			{
				Text = "Navigator";
				Name = "Navigator";
				FormBorderStyle = FormBorderStyle.FixedToolWindow;
				StartPosition = FormStartPosition.CenterParent;
				ShowInTaskbar = false;
				KeyPreview = true;
				Size = new Size(360, 280);
				m_Description.Dock = DockStyle.Bottom;
				m_Description.Height = 40;
				m_List.Dock = DockStyle.Fill;
				foreach (NavigatorItem item in items)
				{
					m_List.Items.Add(item);
				}
				m_List.SelectedIndexChanged += delegate
				{
					NavigatorItem item = m_List.SelectedItem as NavigatorItem;
					m_Description.Text = item != null ? item.Description : "";
				};
				m_List.DoubleClick += delegate { Choose(); };
				KeyDown += delegate(object sender, KeyEventArgs e)
				{
					if (e.KeyCode == Keys.Enter)
					{
						Choose();
					}
					else if (e.KeyCode == Keys.Escape)
					{
						Close();
					}
				};
				Controls.Add(m_List);
				Controls.Add(m_Description);
				if (items.Count > 0)
				{
					m_List.SelectedIndex = 0;
				}
			}

			private void Choose()
			{
				NavigatorItem item = m_List.SelectedItem as NavigatorItem;
				Close();
				if (item != null)
				{
					item.Pane.Activate();
				}
			}
		}
	}
}
