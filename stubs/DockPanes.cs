// Stand-in for the Infragistics dock manager (not to be had here): the panes, their settings and
// the events the program hooks. The manager itself and its windows are in DockManager.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using wPanePosition = NationalInstruments.SignalExpress.UI.PaneHelpers.wPanePosition;

namespace Infragistics.Win.UltraWinDock
{
	public enum DockedLocation
	{
		DockedLeft,
		DockedRight,
		DockedTop,
		DockedBottom,
	}

	public enum ChildPaneStyle
	{
		Default,
		TabGroup,
		SlidingGroup,
		HorizontalSplit,
		VerticalSplit,
	}

	public enum DockedState
	{
		Docked,
		Floating,
	}

	public enum PaneButton
	{
		Menu,
		Pin,
		Close,
	}

	public enum DockChangeType
	{
		Pinned,
		Docked,
		Floating,
	}

	public enum DockAreaLayoutStyle
	{
		Vertical,
		FillContainer,
		StackLeftToRight,
	}

	public enum WindowStyle
	{
		VisualStudio2005,
		Office2007,
	}

	public enum DragWindowStyle
	{
		LayeredWindowWithIndicators,
	}

	public enum Location
	{
		Top,
		Bottom,
	}

	/// <summary>
	/// A control of the host that the dock manager lays out against its dock areas: the higher
	/// the priority, the further out it lies.
	/// </summary>
	public interface IDockingArea
	{
		int PriorityLevel { get; }
	}

	public class PaneEventArgs : EventArgs
	{
		private DockablePaneBase m_Pane;

		public PaneEventArgs(DockablePaneBase pane)
		{
			m_Pane = pane;
		}

		public DockablePaneBase Pane
		{
			get { return m_Pane; }
		}
	}

	public class CancelablePaneEventArgs : CancelEventArgs
	{
		private DockablePaneBase m_Pane;

		public CancelablePaneEventArgs(DockablePaneBase pane)
		{
			m_Pane = pane;
		}

		public DockablePaneBase Pane
		{
			get { return m_Pane; }
		}
	}

	public class ControlPaneEventArgs : EventArgs
	{
		private DockableControlPane m_Pane;

		public ControlPaneEventArgs(DockableControlPane pane)
		{
			m_Pane = pane;
		}

		public DockableControlPane Pane
		{
			get { return m_Pane; }
		}
	}

	public class CancelablePaneButtonEventArgs : CancelEventArgs
	{
		private DockableControlPane m_Pane;
		private PaneButton m_Button;

		public CancelablePaneButtonEventArgs(DockableControlPane pane, PaneButton button)
		{
			m_Pane = pane;
			m_Button = button;
		}

		public DockableControlPane Pane
		{
			get { return m_Pane; }
		}

		public PaneButton Button
		{
			get { return m_Button; }
		}
	}

	public class PaneDisplayedEventArgs : ControlPaneEventArgs
	{
		public PaneDisplayedEventArgs(DockableControlPane pane)
			: base(pane)
		{
		}
	}

	public class PaneHiddenEventArgs : ControlPaneEventArgs
	{
		public PaneHiddenEventArgs(DockableControlPane pane)
			: base(pane)
		{
		}
	}

	public class InitializePaneEventArgs : ControlPaneEventArgs
	{
		public InitializePaneEventArgs(DockableControlPane pane)
			: base(pane)
		{
		}
	}

	public class BeforeNavigatorDisplayedEventArgs : CancelEventArgs
	{
	}

	public class InitializeNavigatorItemDescriptionEventArgs : EventArgs
	{
		public InitializeNavigatorItemDescriptionEventArgs(DockableControlPane pane, Form mdiChild)
		{
			Pane = pane;
			MdiChild = mdiChild;
		}

		public DockableControlPane Pane;
		public Form MdiChild;
		public string BodyText = "";
	}

	public class BeforeDockChangeEventArgs : CancelEventArgs
	{
		public BeforeDockChangeEventArgs(DockablePaneBase pane, DockChangeType changeType, DockedLocation newDockedLocation)
		{
			Pane = pane;
			ChangeType = changeType;
			NewDockedLocation = newDockedLocation;
		}

		public DockablePaneBase Pane;
		public DockChangeType ChangeType;
		public DockedLocation NewDockedLocation;
	}

	public delegate void PaneEventHandler(object sender, PaneEventArgs e);
	public delegate void CancelablePaneEventHandler(object sender, CancelablePaneEventArgs e);
	public delegate void ControlPaneEventHandler(object sender, ControlPaneEventArgs e);
	public delegate void CancelablePaneButtonEventHandler(object sender, CancelablePaneButtonEventArgs e);
	public delegate void PaneDisplayedEventHandler(object sender, PaneDisplayedEventArgs e);
	public delegate void PaneHiddenEventHandler(object sender, PaneHiddenEventArgs e);
	public delegate void InitializePaneEventHandler(object sender, InitializePaneEventArgs e);
	public delegate void BeforeNavigatorDisplayedHandler(object sender, BeforeNavigatorDisplayedEventArgs e);
	public delegate void InitializeNavigatorItemDescriptionHandler(object sender, InitializeNavigatorItemDescriptionEventArgs e);
	public delegate void BeforeDockChangeEventHandler(object sender, BeforeDockChangeEventArgs e);

	/// <summary>
	/// Settings of a pane, or the manager's defaults for every pane. A change is shown at once.
	/// </summary>
	public class PaneSettings
	{
		private DefaultableBoolean m_AllowClose;
		private DefaultableBoolean m_AllowFloating;
		private DefaultableBoolean m_AllowPin;
		private DefaultableBoolean m_ShowCaption;
		private Infragistics.Win.Appearance m_Appearance = new Infragistics.Win.Appearance();
		internal UltraDockManager m_Manager;

		public DefaultableBoolean AllowResize;
		public DefaultableBoolean AllowDragging;
		public UIElementBorderStyle BorderStyleCaption;
		public int PaddingTop;

		public DefaultableBoolean AllowClose
		{
			get { return m_AllowClose; }
			set { m_AllowClose = value; Changed(); }
		}

		public DefaultableBoolean AllowFloating
		{
			get { return m_AllowFloating; }
			set { m_AllowFloating = value; Changed(); }
		}

		public DefaultableBoolean AllowPin
		{
			get { return m_AllowPin; }
			set { m_AllowPin = value; Changed(); }
		}

		public DefaultableBoolean ShowCaption
		{
			get { return m_ShowCaption; }
			set { m_ShowCaption = value; Changed(); }
		}

		public Infragistics.Win.Appearance Appearance
		{
			get { return m_Appearance; }
			set { m_Appearance = value; Changed(); }
		}

		private void Changed()
		{
			if (m_Manager != null)
			{
				m_Manager.PerformPaneLayout();
			}
		}
	}

	public class GroupSettings
	{
		public Infragistics.Win.UltraWinTabs.TabStyle TabStyle;
		public Location TabLocation = Location.Bottom;
	}

	public class NavigatorSettings
	{
		public bool Enabled = true;
	}

	/// <summary>
	/// The element that draws a dock area; Control is the window it is shown in, or null.
	/// </summary>
	public class UIElement
	{
		private DockAreaPane m_Area;

		internal UIElement(DockAreaPane area)
		{
			m_Area = area;
		}

		public Control Control
		{
			get { return m_Area.m_AreaControl != null && m_Area.m_AreaControl.Parent != null ? m_Area.m_AreaControl : null; }
		}
	}

	public abstract class DockablePaneBase
	{
		private string m_Key;
		private string m_Text;
		private PaneSettings m_Settings = new PaneSettings();
		internal DockableGroupPane m_Parent;
		internal UltraDockManager m_Manager;
		internal Size m_Size = new Size(250, 250);

		protected DockablePaneBase(string key, string text)
		{
			m_Key = key;
			m_Text = text;
		}

		public string Key
		{
			get { return m_Key; }
			set { m_Key = value; }
		}

		public string Text
		{
			get { return m_Text; }
			set
			{
				m_Text = value;
				LayoutManager();
			}
		}

		public PaneSettings Settings
		{
			get { return m_Settings; }
		}

		public UltraDockManager Manager
		{
			get { return m_Manager; }
		}

		public DockableGroupPane Parent
		{
			get { return m_Parent; }
		}

		public virtual DockableGroupPane ParentDocked
		{
			get { return m_Parent; }
		}

		/// <summary>
		/// The dock area this pane lies in (the area itself for an area).
		/// </summary>
		public DockAreaPane DockAreaPane
		{
			get
			{
				DockablePaneBase pane = this;
				while (pane != null && !(pane is DockAreaPane))
				{
					pane = pane.m_Parent;
				}
				return (DockAreaPane)pane;
			}
		}

		public virtual DockedState DockedState
		{
			get { return DockAreaPane != null ? DockAreaPane.m_DockedState : DockedState.Docked; }
		}

		public virtual bool Closed
		{
			get { return false; }
			set { }
		}

		public abstract bool IsVisible { get; }

		/// <summary>
		/// The size the pane takes on screen.
		/// </summary>
		public abstract Size ActualSize { get; }

		public void Float(bool activate, Point location)
		{
			Size size = DockAreaPane != null && !DockAreaPane.m_FloatRect.IsEmpty ? DockAreaPane.m_FloatRect.Size : m_Size;
			Float(activate, new Rectangle(location, size));
		}

		public abstract void Float(bool activate, Rectangle rect);

		public abstract void Dock(bool activate);

		public void Close()
		{
			Closed = true;
		}

		public void Show()
		{
			Closed = false;
		}

		/// <summary>
		/// Moves this pane next to another pane of its group, or to the start or end of it.
		/// </summary>
		public void RepositionToPane(DockablePaneBase pane, wPanePosition position)
		{
			DockableGroupPane group = pane != null ? pane.m_Parent : m_Parent;
			if (group == null || pane == this)
			{
				return;
			}
			if (m_Parent != null)
			{
				m_Parent.Panes.RemoveInternal(this);
			}
			int index;
			switch (position)
			{
				case wPanePosition.First:
					index = 0;
					break;
				case wPanePosition.Previous:
					index = pane != null ? group.Panes.IndexOf(pane) : 0;
					break;
				case wPanePosition.Next:
					index = pane != null ? group.Panes.IndexOf(pane) + 1 : group.Panes.Count;
					break;
				default:
					index = group.Panes.Count;
					break;
			}
			group.Panes.InsertInternal(index, this);
			LayoutManager();
		}

		internal void LayoutManager()
		{
			if (m_Manager != null)
			{
				m_Manager.PerformPaneLayout();
			}
		}
	}

	public class DockablePanesCollection : Infragistics.Shared.ItemsCollection<DockablePaneBase>
	{
		private DockableGroupPane m_Owner;

		internal DockablePanesCollection(DockableGroupPane owner)
		{
			m_Owner = owner;
		}

		/// <summary>
		/// Adds the pane at the end of the group; a pane new to the manager is initialized.
		/// </summary>
		public int Add(DockablePaneBase pane)
		{
			if (pane.m_Parent != null)
			{
				pane.m_Parent.Panes.RemoveInternal(pane);
			}
			InsertInternal(m_Items.Count, pane);
			if (m_Owner.m_Manager != null)
			{
				m_Owner.m_Manager.OnPaneAdded(pane as DockableControlPane);
			}
			return m_Items.IndexOf(pane);
		}

		internal void InsertInternal(int index, DockablePaneBase pane)
		{
			m_Items.Insert(Math.Max(0, Math.Min(index, m_Items.Count)), pane);
			pane.m_Parent = m_Owner;
		}

		internal void RemoveInternal(DockablePaneBase pane)
		{
			m_Items.Remove(pane);
			if (pane.m_Parent == m_Owner)
			{
				pane.m_Parent = null;
			}
		}
	}

	public class DockableGroupPane : DockablePaneBase
	{
		private DockablePanesCollection m_Panes;
		private ChildPaneStyle m_ChildPaneStyle = ChildPaneStyle.TabGroup;
		internal int m_SelectedTabIndex;

		public DockableGroupPane()
			: base("", "")
		{
			m_Panes = new DockablePanesCollection(this);
		}

		public DockablePanesCollection Panes
		{
			get { return m_Panes; }
		}

		public ChildPaneStyle ChildPaneStyle
		{
			get { return m_ChildPaneStyle; }
			set
			{
				m_ChildPaneStyle = value;
				LayoutManager();
			}
		}

		public Size Size
		{
			get { return m_Size; }
			set
			{
				m_Size = value;
				LayoutManager();
			}
		}

		/// <summary>
		/// The selected tab, kept on a pane that is shown in the group when there is one.
		/// </summary>
		public int SelectedTabIndex
		{
			get
			{
				if (m_SelectedTabIndex < m_Panes.Count && ShownInGroup(m_Panes[m_SelectedTabIndex]))
				{
					return m_SelectedTabIndex;
				}
				for (int i = 0; i < m_Panes.Count; i++)
				{
					if (ShownInGroup(m_Panes[i]))
					{
						return i;
					}
				}
				return Math.Min(m_SelectedTabIndex, Math.Max(0, m_Panes.Count - 1));
			}
			set
			{
				m_SelectedTabIndex = value;
				LayoutManager();
			}
		}

		/// <summary>
		/// The panes that the group itself shows: open, pinned and not MDI children.
		/// </summary>
		internal List<DockableControlPane> ShownPanes
		{
			get
			{
				List<DockableControlPane> shown = new List<DockableControlPane>();
				foreach (DockablePaneBase pane in m_Panes)
				{
					if (ShownInGroup(pane))
					{
						shown.Add((DockableControlPane)pane);
					}
				}
				return shown;
			}
		}

		internal static bool ShownInGroup(DockablePaneBase pane)
		{
			DockableControlPane control = pane as DockableControlPane;
			return control != null && !control.Closed && control.Pinned && !control.IsMdiChild;
		}

		public override bool IsVisible
		{
			get { return m_Manager != null && m_Manager.Visible && ShownPanes.Count > 0; }
		}

		public override Size ActualSize
		{
			get
			{
				DockAreaPane area = DockAreaPane;
				return area != null && area.m_AreaControl != null ? area.m_AreaControl.Size : m_Size;
			}
		}

		public override void Float(bool activate, Rectangle rect)
		{
		}

		public override void Dock(bool activate)
		{
		}
	}

	/// <summary>
	/// A group at one side of the host (or floating in its own window, remembering its side).
	/// </summary>
	public class DockAreaPane : DockableGroupPane
	{
		private DockedLocation m_DockedLocation;
		private UIElement m_Element;
		internal DockedState m_DockedState = DockedState.Docked;
		internal Rectangle m_FloatRect = Rectangle.Empty;
		internal Control m_AreaControl;
		internal Form m_FloatingForm;
		internal bool m_IsFillPane;

		public DockAreaPane(DockedLocation location)
		{
			m_DockedLocation = location;
			m_Element = new UIElement(this);
		}

		public DockedLocation DockedLocation
		{
			get { return m_DockedLocation; }
		}

		public UIElement Element
		{
			get { return m_Element; }
		}

		/// <summary>
		/// Whether this area takes the space the others leave (FillContainer and
		/// StackLeftToRight layouts give it to the innermost docked area).
		/// </summary>
		public bool IsFillPane
		{
			get { return m_IsFillPane; }
		}

		public override void Float(bool activate, Rectangle rect)
		{
			if (m_Manager != null && m_Manager.RaiseBeforeDockChange(this, DockChangeType.Floating, m_DockedLocation))
			{
				return;
			}
			m_DockedState = DockedState.Floating;
			m_FloatRect = rect;
			LayoutManager();
			if (m_Manager != null)
			{
				m_Manager.RaiseAfterDockChange(this);
			}
		}

		public override void Dock(bool activate)
		{
			if (m_Manager != null && m_Manager.RaiseBeforeDockChange(this, DockChangeType.Docked, m_DockedLocation))
			{
				return;
			}
			m_DockedState = DockedState.Docked;
			LayoutManager();
			if (m_Manager != null)
			{
				m_Manager.RaiseAfterDockChange(this);
			}
		}
	}

	/// <summary>
	/// A pane that shows one control, in its dock area, in a floating window, slid out from its
	/// side when unpinned, or in an MdiChildForm as a document.
	/// </summary>
	public class DockableControlPane : DockablePaneBase
	{
		private Control m_Control;
		private bool m_Closed;
		private bool m_Pinned = true;
		private bool m_IsMdiChild;
		internal MdiChildForm m_MdiForm;
		internal DockAreaPane m_HomeArea;
		internal int m_HomeIndex;

		public DockableControlPane(string key, string text)
			: base(key, text)
		{
		}

		public Control Control
		{
			get { return m_Control; }
			set
			{
				m_Control = value;
				LayoutManager();
			}
		}

		public override bool Closed
		{
			get { return m_Closed; }
			set
			{
				if (m_Closed != value)
				{
					m_Closed = value;
					LayoutManager();
				}
			}
		}

		public bool Pinned
		{
			get { return m_Pinned; }
		}

		public bool IsMdiChild
		{
			get { return m_IsMdiChild; }
			set
			{
				if (m_IsMdiChild != value)
				{
					m_IsMdiChild = value;
					LayoutManager();
				}
			}
		}

		public bool IsActive
		{
			get { return m_Manager != null && m_Manager.ActivePane == this; }
		}

		/// <summary>
		/// The group the pane docks back into: its home area while it floats on its own.
		/// </summary>
		public override DockableGroupPane ParentDocked
		{
			get { return m_HomeArea != null ? m_HomeArea : m_Parent; }
		}

		/// <summary>
		/// Whether the pane's control is on screen now.
		/// </summary>
		public bool IsInView
		{
			get { return m_Manager != null && m_Manager.IsShown(this); }
		}

		public override bool IsVisible
		{
			get { return IsInView; }
		}

		public override Size ActualSize
		{
			get { return m_Control != null && m_Control.Parent != null ? m_Control.Parent.Size : m_Size; }
		}

		public void Activate()
		{
			if (m_Manager != null)
			{
				m_Manager.ActivatePane(this);
			}
		}

		public void Unpin()
		{
			SetPinned(false);
		}

		public void Pin()
		{
			SetPinned(true);
		}

		internal void SetPinnedInternal(bool pinned)
		{
			m_Pinned = pinned;
		}

		private void SetPinned(bool pinned)
		{
			if (m_Pinned == pinned)
			{
				return;
			}
			DockAreaPane area = DockAreaPane;
			if (m_Manager != null && m_Manager.RaiseBeforeDockChange(this, DockChangeType.Pinned, area != null ? area.DockedLocation : DockedLocation.DockedLeft))
			{
				return;
			}
			m_Pinned = pinned;
			LayoutManager();
			if (m_Manager != null)
			{
				m_Manager.RaiseAfterDockChange(this);
			}
		}

		/// <summary>
		/// Floats the pane at the rectangle: alone in its area the whole area floats, otherwise
		/// the pane moves to a floating area of its own and remembers where it docks back.
		/// </summary>
		public override void Float(bool activate, Rectangle rect)
		{
			DockAreaPane area = DockAreaPane;
			if (area == null || m_Manager == null)
			{
				return;
			}
			if (m_Manager.RaiseBeforeDockChange(this, DockChangeType.Floating, area.DockedLocation))
			{
				return;
			}
			m_Manager.BeginUpdate();
			IsMdiChild = false;
			m_Pinned = true;
			if (area.Panes.Count > 1 && m_HomeArea == null)
			{
				m_HomeArea = area;
				m_HomeIndex = area.Panes.IndexOf(this);
				area.Panes.RemoveInternal(this);
				DockAreaPane floating = new DockAreaPane(area.DockedLocation);
				floating.m_Size = area.m_Size;
				m_Manager.DockAreas.Add(floating);
				floating.Panes.InsertInternal(0, this);
				area = floating;
			}
			area.m_DockedState = DockedState.Floating;
			area.m_FloatRect = rect;
			m_Manager.EndUpdate();
			m_Manager.RaiseAfterDockChange(this);
			if (activate)
			{
				Activate();
			}
		}

		/// <summary>
		/// Docks the pane back: into its home area when it floats on its own, otherwise its area
		/// docks again.
		/// </summary>
		public override void Dock(bool activate)
		{
			DockAreaPane area = DockAreaPane;
			if (area == null || m_Manager == null)
			{
				return;
			}
			if (m_Manager.RaiseBeforeDockChange(this, DockChangeType.Docked, area.DockedLocation))
			{
				return;
			}
			m_Manager.BeginUpdate();
			if (m_HomeArea != null && m_Manager.DockAreas.Contains(m_HomeArea))
			{
				area.Panes.RemoveInternal(this);
				m_HomeArea.Panes.InsertInternal(m_HomeIndex, this);
				if (area.Panes.Count == 0)
				{
					m_Manager.DockAreas.Remove(area);
				}
			}
			else
			{
				area.m_DockedState = DockedState.Docked;
			}
			m_HomeArea = null;
			m_Manager.EndUpdate();
			m_Manager.RaiseAfterDockChange(this);
			if (activate)
			{
				Activate();
			}
		}
	}

	/// <summary>
	/// The MDI child window that shows a pane as a document.
	/// </summary>
	public class MdiChildForm : Form
	{
		private DockableControlPane m_Pane;

		internal MdiChildForm(DockableControlPane pane)
		{
			m_Pane = pane;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			ShowIcon = false;
			ControlBox = false;
		}

		public DockableControlPane Pane
		{
			get { return m_Pane; }
		}

		/// <summary>
		/// Whether the dock manager shows this document (the window's own Visible also depends on
		/// its MDI parent being shown).
		/// </summary>
		internal bool m_Showing;

		/// <summary>
		/// Raised after the dock manager shows or hides the document.
		/// </summary>
		internal event EventHandler ShowingChanged;

		internal void SetShowing(bool showing)
		{
			if (m_Showing == showing)
			{
				return;
			}
			m_Showing = showing;
			if (showing)
			{
				Show();
			}
			else
			{
				Hide();
			}
			if (ShowingChanged != null)
			{
				ShowingChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raised when the pane is activated, so that whoever shows the documents brings this one
		/// up.
		/// </summary>
		internal event EventHandler ActivateRequested;

		internal void RequestActivate()
		{
			if (ActivateRequested != null)
			{
				ActivateRequested(this, EventArgs.Empty);
			}
			else
			{
				Activate();
			}
		}
	}
}
