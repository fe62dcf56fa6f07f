// Stand-in for the Infragistics dock manager (not to be had here): the windows it shows panes
// in, on plain Windows Forms.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinDock
{
	internal static class TabButtons
	{
		/// <summary>
		/// A flat button sized to its text that takes no focus, as the stand-in's tabs are.
		/// </summary>
		internal static Button Create(string text, EventHandler click)
		{
			Button tab = new Button();
			tab.Text = text;
			tab.AutoSize = true;
			tab.FlatStyle = FlatStyle.Flat;
			tab.TabStop = false;
			tab.Click += click;
			return tab;
		}
	}

	/// <summary>
	/// One pane on screen: its caption (text, image, menu, pin and close buttons) over its control.
	/// </summary>
	internal class PaneControl : Panel
	{
		private UltraDockManager m_Manager;
		private DockableControlPane m_Pane;
		private Panel m_Caption = new Panel();
		private Label m_Title = new Label();
		private PictureBox m_Image = new PictureBox();
		private Label m_MenuButton;
		private Label m_PinButton;
		private Label m_CloseButton;

		internal PaneControl(UltraDockManager manager, DockableControlPane pane)
		{
			m_Manager = manager;
			m_Pane = pane;
			BorderStyle = BorderStyle.FixedSingle;
			m_Caption.Dock = DockStyle.Top;
			m_Caption.Height = 20;
			m_Caption.BackColor = SystemColors.ActiveCaption;
			m_Title.Dock = DockStyle.Fill;
			m_Title.ForeColor = SystemColors.ActiveCaptionText;
			m_Title.TextAlign = ContentAlignment.MiddleLeft;
			m_Image.Dock = DockStyle.Left;
			m_Image.Width = 20;
			m_Image.SizeMode = PictureBoxSizeMode.CenterImage;
			m_Title.DoubleClick += delegate { m_Manager.OnCaptionDoubleClick(m_Pane); };
			m_Title.MouseDown += delegate { m_Pane.Activate(); };
			m_CloseButton = CaptionButton("x", PaneButton.Close);
			m_PinButton = CaptionButton("-", PaneButton.Pin);
			m_MenuButton = CaptionButton("v", PaneButton.Menu);
			m_Caption.Controls.Add(m_Title);
			m_Caption.Controls.Add(m_Image);
			m_Caption.Controls.Add(m_MenuButton);
			m_Caption.Controls.Add(m_PinButton);
			m_Caption.Controls.Add(m_CloseButton);
			Controls.Add(m_Caption);
			Enter += delegate { m_Manager.OnPaneEntered(m_Pane); };
		}

		internal DockableControlPane Pane
		{
			get { return m_Pane; }
		}

		private Label CaptionButton(string text, PaneButton button)
		{
			Label b = new Label();
			b.Text = text;
			b.Name = button.ToString();
			b.Dock = DockStyle.Right;
			b.Width = 18;
			b.TextAlign = ContentAlignment.MiddleCenter;
			b.BorderStyle = BorderStyle.FixedSingle;
			b.BackColor = SystemColors.Control;
			b.ForeColor = SystemColors.ControlText;
			b.Click += delegate { m_Manager.OnPaneButton(m_Pane, button); };
			return b;
		}

		/// <summary>
		/// Puts the pane's control in place and brings the caption up to date.
		/// </summary>
		internal void UpdateContent()
		{
			Control control = m_Pane.Control;
			if (control != null && !m_Pane.IsMdiChild && control.Parent != this)
			{
				control.Dock = DockStyle.Fill;
				Controls.Add(control);
				control.BringToFront();
			}
			m_Caption.Visible = m_Manager.ShowsCaption(m_Pane);
			m_Caption.BackColor = m_Pane.IsActive ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
			m_Title.Text = m_Pane.Text;
			m_Image.Image = Infragistics.Win.Appearance.Resolve(m_Pane.Settings.Appearance.Image, m_Manager.ImageList);
			m_Image.Visible = m_Image.Image != null;
			m_MenuButton.Visible = m_Manager.ShowsMenuButton(m_Pane);
			m_PinButton.Visible = m_Manager.ShowsPinButton(m_Pane);
			m_PinButton.Text = m_Pane.Pinned ? "-" : "|";
			m_CloseButton.Visible = m_Manager.ShowsCloseButton(m_Pane);
		}
	}

	/// <summary>
	/// A dock area on screen: its panes side by side, or the selected one under a row of tabs.
	/// </summary>
	internal class AreaControl : Panel, IDockingArea
	{
		private UltraDockManager m_Manager;
		private DockAreaPane m_Area;
		private FlowLayoutPanel m_Tabs = new FlowLayoutPanel();
		private List<PaneControl> m_Shown = new List<PaneControl>();
		private bool m_TabsShown;
		private AreaSplitter m_Splitter;

		internal AreaControl(UltraDockManager manager, DockAreaPane area)
		{
			m_Manager = manager;
			m_Area = area;
			m_Tabs.Height = 24;
			m_Tabs.WrapContents = false;
			m_Tabs.Visible = false;
			Controls.Add(m_Tabs);
		}

		internal DockAreaPane Area
		{
			get { return m_Area; }
		}

		int IDockingArea.PriorityLevel
		{
			get { return 100; }
		}

		/// <summary>
		/// Puts the splitter on the area's inner edge in the host, or takes it away (null).
		/// </summary>
		internal void ShowSplitter(Control host)
		{
			if (host == null)
			{
				if (m_Splitter != null && m_Splitter.Parent != null)
				{
					m_Splitter.Parent.Controls.Remove(m_Splitter);
				}
				return;
			}
			if (m_Splitter == null)
			{
				m_Splitter = new AreaSplitter(this);
			}
			m_Splitter.Dock = Dock;
			if (m_Splitter.Parent != host)
			{
				host.Controls.Add(m_Splitter);
			}
		}

		internal void DockTo(DockAreaPane area)
		{
			switch (area.DockedLocation)
			{
				case DockedLocation.DockedLeft:
					Dock = DockStyle.Left;
					Width = area.m_Size.Width;
					break;
				case DockedLocation.DockedRight:
					Dock = DockStyle.Right;
					Width = area.m_Size.Width;
					break;
				case DockedLocation.DockedTop:
					Dock = DockStyle.Top;
					Height = area.m_Size.Height;
					break;
				default:
					Dock = DockStyle.Bottom;
					Height = area.m_Size.Height;
					break;
			}
		}

		internal void Arrange(List<DockableControlPane> shown)
		{
			bool tabbed = m_Area.ChildPaneStyle == ChildPaneStyle.TabGroup || m_Area.ChildPaneStyle == ChildPaneStyle.SlidingGroup;
			List<PaneControl> wanted = new List<PaneControl>();
			foreach (DockableControlPane pane in shown)
			{
				if (!tabbed || m_Area.Panes.IndexOf(pane) == m_Area.SelectedTabIndex)
				{
					wanted.Add(m_Manager.GetPaneControl(pane));
				}
			}
			SuspendLayout();
			foreach (PaneControl old in m_Shown)
			{
				if (!wanted.Contains(old) && old.Parent == this)
				{
					Controls.Remove(old);
				}
			}
			foreach (PaneControl paneControl in wanted)
			{
				paneControl.UpdateContent();
				if (paneControl.Parent != this)
				{
					Controls.Add(paneControl);
				}
			}
			m_Shown = wanted;
			m_Tabs.Controls.Clear();
			m_TabsShown = tabbed && shown.Count > 1;
			m_Tabs.Visible = m_TabsShown;
			if (m_TabsShown)
			{
				foreach (DockableControlPane pane in shown)
				{
					DockableControlPane tabPane = pane;
					Button tab = TabButtons.Create(pane.Text, delegate { tabPane.Activate(); });
					if (m_Area.Panes.IndexOf(pane) == m_Area.SelectedTabIndex)
					{
						tab.Font = new Font(tab.Font, FontStyle.Bold);
					}
					tab.MouseUp += delegate(object sender, MouseEventArgs e)
					{
						if (e.Button == MouseButtons.Right)
						{
							m_Manager.OnPaneButton(tabPane, PaneButton.Menu);
						}
					};
					m_Tabs.Controls.Add(tab);
				}
			}
			ResumeLayout(true);
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			Rectangle rect = DisplayRectangle;
			if (m_TabsShown)
			{
				bool top = m_Manager.DefaultGroupSettings.TabLocation == Infragistics.Win.UltraWinDock.Location.Top;
				m_Tabs.Bounds = new Rectangle(rect.Left, top ? rect.Top : rect.Bottom - m_Tabs.Height, rect.Width, m_Tabs.Height);
				rect.Height -= m_Tabs.Height;
				if (top)
				{
					rect.Y += m_Tabs.Height;
				}
			}
			// Each shown pane gets an equal share, with no splitter between the panes of a split
			// area, so the user cannot resize one pane against another as in Infragistics. For
			// example, three panes across 301 pixels get 100 each, at 0, 100 and 200, and one
			// pixel stays empty.
			int count = m_Shown.Count;
			bool horizontal = m_Area.ChildPaneStyle == ChildPaneStyle.HorizontalSplit;
			for (int i = 0; i < count; i++)
			{
				Rectangle part = rect;
				if (horizontal)
				{
					part.Y = rect.Top + rect.Height * i / count;
					part.Height = rect.Height / count;
				}
				else
				{
					part.X = rect.Left + rect.Width * i / count;
					part.Width = rect.Width / count;
				}
				m_Shown[i].Bounds = part;
			}
		}
	}

	/// <summary>
	/// The bar on the inner edge of a docked area that resizes it.
	/// </summary>
	internal class AreaSplitter : Splitter, IDockingArea
	{
		private AreaControl m_AreaControl;

		internal AreaSplitter(AreaControl areaControl)
		{
			m_AreaControl = areaControl;
			SplitterMoved += delegate { m_AreaControl.Area.m_Size = m_AreaControl.Size; };
		}

		internal AreaControl AreaControl
		{
			get { return m_AreaControl; }
		}

		int IDockingArea.PriorityLevel
		{
			get { return 100; }
		}
	}

	/// <summary>
	/// The tool window a floating area is shown in. Closing it closes the area's panes.
	/// </summary>
	internal class FloatingForm : Form
	{
		private UltraDockManager m_Manager;
		private DockAreaPane m_Area;

		internal FloatingForm(UltraDockManager manager, DockAreaPane area)
		{
			m_Manager = manager;
			m_Area = area;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
		}

		protected override void OnMove(EventArgs e)
		{
			base.OnMove(e);
			Remember();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Remember();
		}

		private void Remember()
		{
			if (Visible && WindowState == FormWindowState.Normal)
			{
				m_Area.m_FloatRect = Bounds;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				foreach (DockableControlPane pane in m_Area.ShownPanes)
				{
					m_Manager.OnPaneButton(pane, PaneButton.Close);
				}
			}
		}
	}

	/// <summary>
	/// The strip along one side of the host that holds a tab for each unpinned pane of that side.
	/// </summary>
	public class UnpinnedTabArea : FlowLayoutPanel
	{
		private UltraDockManager m_Owner;

		public UnpinnedTabArea()
		{
			WrapContents = false;
		}

		public UltraDockManager Owner
		{
			get { return m_Owner; }
			set
			{
				m_Owner = value;
				m_Owner.m_UnpinnedAreas.Add(this);
			}
		}

		internal DockedLocation Side
		{
			get
			{
				switch (Dock)
				{
					case DockStyle.Left:
						return DockedLocation.DockedLeft;
					case DockStyle.Right:
						return DockedLocation.DockedRight;
					case DockStyle.Top:
						return DockedLocation.DockedTop;
					default:
						return DockedLocation.DockedBottom;
				}
			}
		}

		internal void Arrange()
		{
			Controls.Clear();
			bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
			FlowDirection = vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
			int width = 0;
			foreach (DockableControlPane pane in m_Owner.ControlPanes)
			{
				DockAreaPane area = pane.DockAreaPane;
				if (!pane.Pinned && !pane.Closed && !pane.IsMdiChild && area != null && area.DockedLocation == Side)
				{
					DockableControlPane tabPane = pane;
					Button tab = TabButtons.Create(pane.Text, delegate { m_Owner.ToggleSlideOut(tabPane); });
					Controls.Add(tab);
					width = Math.Max(width, tab.PreferredSize.Width + 6);
				}
			}
			int size = Controls.Count == 0 ? 0 : (vertical ? Math.Min(width, 100) : 26);
			if (vertical)
			{
				Width = size;
			}
			else
			{
				Height = size;
			}
		}
	}

	/// <summary>
	/// The window an unpinned pane slides out in, over the host next to its tab strip.
	/// </summary>
	public class AutoHideControl : Panel
	{
		private UltraDockManager m_Owner;

		public UltraDockManager Owner
		{
			get { return m_Owner; }
			set
			{
				m_Owner = value;
				m_Owner.m_AutoHide = this;
			}
		}

		internal void Arrange(DockableControlPane pane)
		{
			if (pane == null)
			{
				Controls.Clear();
				Visible = false;
				return;
			}
			PaneControl paneControl = m_Owner.GetPaneControl(pane);
			paneControl.UpdateContent();
			if (paneControl.Parent != this)
			{
				Controls.Clear();
				paneControl.Dock = DockStyle.Fill;
				Controls.Add(paneControl);
			}
			DockAreaPane area = pane.DockAreaPane;
			Control host = m_Owner.HostControl;
			Rectangle edge = host.DisplayRectangle;
			foreach (UnpinnedTabArea tabArea in m_Owner.m_UnpinnedAreas)
			{
				if (tabArea.Side == area.DockedLocation && tabArea.Parent == host)
				{
					edge = tabArea.Bounds;
				}
			}
			Size size = area.Size;
			switch (area.DockedLocation)
			{
				case DockedLocation.DockedLeft:
					Bounds = new Rectangle(edge.Right, edge.Top, size.Width, edge.Height);
					break;
				case DockedLocation.DockedRight:
					Bounds = new Rectangle(edge.Left - size.Width, edge.Top, size.Width, edge.Height);
					break;
				case DockedLocation.DockedTop:
					Bounds = new Rectangle(edge.Left, edge.Bottom, edge.Width, size.Height);
					break;
				default:
					Bounds = new Rectangle(edge.Left, edge.Top - size.Height, edge.Width, size.Height);
					break;
			}
			// The window appears at once at full size, whereas Infragistics slides it out with an
			// animation.
			Visible = true;
			BringToFront();
		}
	}
}
