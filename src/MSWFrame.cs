/*
 * Hosts a window that arranges supplied views as docked panes, tabbed MDI documents or
 * caption-less side panels, with a menu bar, a tool bar, a popup menu, a status bar and an
 * optional row of dialog buttons. Callers pass the full view list to SetViews, which merges it
 * into m_Views through RemoveView and AddView; most public methods move onto the UI thread before
 * calling a private Do* twin. A stack of MSWFrameState values gates the work: outgoing events go
 * through SendEvent, which drops them while loading or closing, and UpdateAllViewsDisplayed polls
 * only in the default state. A 250 ms timer plus Application.Idle polls visibility, hover and
 * sizes, and layouts are saved and restored as one binary buffer by DoSerialize and
 * InternalDeserialize, with restores deferred until the state stack unwinds.
 */
namespace NationalInstruments.SignalExpress.UI
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.IGControls;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinStatusBar;
    using Infragistics.Win.UltraWinTabbedMdi;
    using Infragistics.Win.UltraWinTabs;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win.UltraWinToolTip;
    using NationalInstruments.SignalExpress.Shared;
    using mxTypes = NationalInstruments.SignalExpress.SEWrapper.mxTypes;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// A Windows Forms main window built on three Infragistics managers created in
    /// InitializeComponent: UltraDockManager for panes, UltraTabbedMdiManager for document tabs and
    /// UltraToolbarsManager for menus and tool bars.
    /// </summary>
    public class MSWFrame : Form
    {
        /// <summary>
        /// The last view found under the mouse by DoTick; it is written only through the HoverView
        /// setter, so each change raises HoverViewChanged.
        /// </summary>
        private ViewInfo m_HoverView;
        private IGContextMenu m_PanePopupMenu;
        private IGMenuItem m_FloatMenuItem;
        private IGMenuItem m_CloseMenuItem;
        private IGMenuItem m_AutoHideMenuItem;
        /// <summary>
        /// The bottom entry is the defaultState pushed first by the constructor. State peeks the
        /// top, while IsLoading and IsSerializing search the whole stack, so a state pushed deeper
        /// still counts. Every push must be matched by PopState, whose extra bookkeeping runs when
        /// only one entry sits above the default.
        /// </summary>
        private Stack<MSWFrameState> m_State = new Stack<MSWFrameState>();
        /// <summary>
        /// Views the frame hosts, in arrival order; SendEvent and FindView treat membership here,
        /// matched by ViewID, as the test for whether a view belongs to this frame.
        /// </summary>
        private List<ViewInfo> m_Views = new List<ViewInfo>();
        /// <summary>
        /// A layout buffer received while the frame was busy; PopState loads it and clears it when
        /// the stack unwinds to one entry above the default, and a newer buffer overwrites an older
        /// one.
        /// </summary>
        private byte[] m_Layout;
        /// <summary>
        /// Set by the view DisplayedChanged and ViewStateChanged handlers and consumed at the end
        /// of UpdateAllViewsDisplayed, so VisiblePanesChanged goes out once per poll however many
        /// views changed.
        /// </summary>
        private bool m_VisiblePanesChanged;
        /// <summary>
        /// View ID shared by every view that CreateNewView makes for the test harness;
        /// ChildView_ViewRequested answers only requests carrying this ID.
        /// </summary>
        private Guid m_Guid = new Guid("{a3a5af7f-0b3f-40e4-a71f-615b04df7063}");
        /// <summary>
        /// Test-harness view list; it stays empty unless DebugInit runs, and OnMouseWheel treats a
        /// nonempty list as the signal to build its demo popup.
        /// </summary>
        private List<ViewInfo> m_DbgViews = new List<ViewInfo>();
        /// <summary>
        /// Keeps the test text boxes referenced after their handles have been handed to views.
        /// </summary>
        private List<Control> m_Ctrls = new List<Control>();
        /// <summary>
        /// Started in the constructor at 250 ms; its Tick only raises m_DoTick, and the polling
        /// itself waits for Application.Idle.
        /// </summary>
        private Timer m_Timer;
        private mswToolStrip m_ToolStrip;
        private mswToolStrip m_MenuStrip;
        private mswToolStrip m_PopupStrip;
        /// <summary>
        /// True from TabSelecting until TabSelected, so UpdateAllViewsDisplayed leaves tab views
        /// alone while a selection is half done.
        /// </summary>
        private bool m_TabSelecting;
        private bool m_ActAsDlg;
        /// <summary>
        /// The row of dialog buttons, built from the tool strip's buttons; it sits in Controls only
        /// while ActAsDlg is true.
        /// </summary>
        private ButtonPanel m_ButtonPanel;
        private int m_MaxDisableWindowCount;
        private UltraToolTipManager m_ToolTipMgr;
        private Subclasser m_Subclasser;
        /// <summary>
        /// Set by the timer in the default state and cleared after Application_Idle runs DoTick, so
        /// at most one poll runs per tick.
        /// </summary>
        private bool m_DoTick;
        /// <summary>
        /// Next index handed out by CreateNewView; each call takes the current value and then
        /// increments it.
        /// </summary>
        private uint m_ViewIndex;

        private System.ComponentModel.IContainer components;
        private UltraDockManager m_DockMgr;
        private AutoHideControl _MSWDockClientAutoHideControl;
        private UltraToolbarsDockArea _MSWClient_Toolbars_Dock_Area_Left;
        private UltraToolbarsManager m_ToolbarMgr;
        private UltraToolbarsDockArea _MSWClient_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _MSWClient_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _MSWClient_Toolbars_Dock_Area_Bottom;
        private ImageList m_DebugImageList;
        private UnpinnedTabArea _MSWClientUnpinnedTabAreaTop;
        private UnpinnedTabArea _MSWClientUnpinnedTabAreaBottom;
        private UnpinnedTabArea _MSWClientUnpinnedTabAreaLeft;
        private UnpinnedTabArea _MSWClientUnpinnedTabAreaRight;
        private UltraTabbedMdiManager m_MDIMgr;
        private UltraStatusBar m_StatusBar;

        /// <summary>
        /// All events except PreDisplayForm and KeepAliveFailed go out through SendEvent, so they
        /// are silent while loading or closing and, when their args carry a view, for views not in
        /// m_Views.
        /// </summary>
        public event EventHandler  PreDisplayForm;
        public event ItemClickedHandler ItemClicked;
        public event ViewEventHandler    HoverViewChanged;
        public event ViewEventHandler    ViewRequested;
        public event ViewEventHandler    ViewActivated;
        public event ViewEventHandler    ViewDeactivated;
        public event CancelableViewEventHandler    ViewDeactivating;
        public event CancelableViewEventHandler    ViewClosing;
        public event EventHandler   VisiblePanesChanged;
        public event EventHandler   UpdateToolInfo;
        public event ViewEventHandler ViewStateChanged;
        public event EventHandler KeepAliveFailed;

        #region Initialization

        public MSWFrame()
        {
            // defaultState is the permanent bottom of the stack; PopState asserts that at least
            // two entries exist before it pops.
            this.PushState(MSWFrameState.defaultState);
            // loading stays until OnLoad pops it; meanwhile SendEvent drops every event and
            // DoSuspendLayout leaves the dock manager alone, which matters because
            // InitializeComponent calls this.SuspendLayout but ends with base.ResumeLayout, which
            // resumes only the form.
            this.PushState(MSWFrameState.loading);

            InitializeComponent();
            this.DoubleBuffered = true;

            this.IsMdiContainer = true;

            // The timer joins the components container; it runs from here on, but its Tick handler
            // is attached further down.
            m_Timer = new Timer(this.components);
            m_Timer.Interval = 250;
            m_Timer.Start();

            // The designer made two toolbars keyed m_ToolStrip and m_MenuStrip and the wrappers
            // fetch them by those keys, so the keys here and in InitializeComponent must match;
            // only the tool strip gets AutoUpdate and AutoVisible.
            m_ToolStrip = new mswToolStrip(this, m_ToolbarMgr.Toolbars["m_ToolStrip"]);
            m_ToolStrip.AutoUpdate = true;
            m_ToolStrip.AutoVisible = true;

            m_MenuStrip = new mswToolStrip(this, m_ToolbarMgr.Toolbars["m_MenuStrip"]);

            // The popup menu is a root tool keyed mswPopup; DoShowPopup and GetOpenMenu look it up
            // by key and first check that it still exists, because DoBeginChanges with the toolbar
            // flag clears every root tool.
            PopupMenuTool popupTool = new PopupMenuTool("mswPopup");
            m_ToolbarMgr.Tools.Add(popupTool);
            m_PopupStrip = new mswPopupStrip(this, m_ToolbarMgr, popupTool);

            m_ToolbarMgr.ToolbarSettings.AllowHiding = DefaultableBoolean.False;

            // The button panel is built now but enters Controls only when ActAsDlg becomes true.
            m_ButtonPanel = new ButtonPanel();
            m_ButtonPanel.Dock = DockStyle.Bottom;
            m_ButtonPanel.Size = new System.Drawing.Size(100, 45);

            // Every handler attached below is detached in OnHandleDestroyed with a newly created
            // delegate, which works because delegates compare equal by target and method.
            m_DockMgr.PaneDisplayed += new PaneDisplayedEventHandler(m_DockMgr_PaneDisplayed);
            m_DockMgr.PaneHidden += new PaneHiddenEventHandler(m_DockMgr_PaneHidden);
            m_DockMgr.BeforeToggleDockState += new CancelablePaneEventHandler(m_DockMgr_BeforeToggleDockState);
            m_DockMgr.AfterDockChange += new PaneEventHandler(m_DockMgr_AfterDockChange);
            m_DockMgr.PropertyChanged += new Infragistics.Win.PropertyChangedEventHandler(m_DockMgr_PropertyChanged);
            m_DockMgr.InitializePane += new InitializePaneEventHandler(m_DockMgr_InitializePane);

            m_DockMgr.PaneActivate += new ControlPaneEventHandler(m_DockMgr_PaneActivate);
            m_DockMgr.PaneDeactivate += new ControlPaneEventHandler(m_DockMgr_PaneDeactivate);
            m_DockMgr.BeforePaneButtonClick += new CancelablePaneButtonEventHandler(m_DockMgr_BeforePaneButtonClick);
            m_DockMgr.BeforeNavigatorDisplayed += new BeforeNavigatorDisplayedHandler(m_DockMgr_BeforeNavigatorDisplayed);
            m_DockMgr.InitializeNavigatorItemDescription += new InitializeNavigatorItemDescriptionHandler(m_DockMgr_InitializeNavigatorItemDescription);
            m_DockMgr.BeforeDockChange += new BeforeDockChangeEventHandler(m_DockMgr_BeforeDockChange);
            m_DockMgr.BeforeDockChangeStart += new CancelablePaneEventHandler(m_DockMgr_BeforeDockChangeStart);

            m_MDIMgr.TabSelecting += new CancelableMdiTabEventHandler(m_MDIMgr_TabSelecting);
            m_MDIMgr.TabSelected += new MdiTabEventHandler(m_MDIMgr_TabSelected);
            m_MDIMgr.InitializeTab += new MdiTabEventHandler(m_MDIMgr_InitializeTab);
            m_MDIMgr.TabClosing += new CancelableMdiTabEventHandler(m_MDIMgr_TabClosing);
            m_MDIMgr.TabMoving += new MdiTabMovingEventHandler(m_MDIMgr_TabMoving);
            m_MDIMgr.InitializeTabGroup += new MdiTabGroupEventHandler(m_MDIMgr_InitializeTabGroup);
            m_MDIMgr.InitializeContextMenu += new MdiTabContextMenuEventHandler(m_MDIMgr_InitializeContextMenu);

            m_ToolbarMgr.AfterToolActivate += new ToolEventHandler(m_ToolbarMgr_AfterToolActivate);
            m_ToolbarMgr.AfterToolDeactivate += new ToolEventHandler(m_ToolbarMgr_AfterToolDeactivate);

            m_ToolStrip.UpdateToolInfo += new EventHandler(this.Toolbar_UpdateToolInfo);
            m_MenuStrip.UpdateToolInfo += new EventHandler(this.Toolbar_UpdateToolInfo);
            m_ToolbarMgr.ToolClick += new ToolClickEventHandler(this.ToolClicked);
            m_ToolbarMgr.ToolValueChanged += new ToolEventHandler(this.ToolValueChanged);
            m_ToolbarMgr.AfterToolCloseup += new ToolDropdownEventHandler(this.m_ToolbarMgr_AfterToolCloseup);

            m_ButtonPanel.ButtonClicked += new ItemClickedHandler(m_ButtonPanel_ButtonClicked);

            m_Timer.Tick += new EventHandler(this.m_Timer_Tick);

            // Application.Idle is a static event, so it holds a reference to this form until
            // Dispose removes the handler.
            Application.Idle += new EventHandler(this.Application_Idle);

            // All three managers share the global image list, so image indexes in views and tools
            // point at the same images; DebugInit switches them to the debug list.
            m_DockMgr.ImageList = this.ImageList;
            m_ToolbarMgr.ImageListSmall = this.ImageList;
            m_MDIMgr.ImageList = this.ImageList;

            m_FloatMenuItem = new IGMenuItem(Properties.Resources.IDS_MENU_FLOAT, new EventHandler(OnFloatItem));
            m_AutoHideMenuItem = new IGMenuItem(Properties.Resources.IDS_MENU_AUTO_HIDE, new EventHandler(OnAutoHide));
            m_CloseMenuItem = new IGMenuItem(Properties.Resources.IDS_MENU_CLOSE, new EventHandler(OnCloseItem));
            IGMenuItem sep = new IGMenuItem("-");

            // One context menu serves both dock-pane menu buttons and MDI tab right-clicks;
            // ShowPanePopup stores the target view in its Tag before showing it, and each item
            // handler reads it back.
            m_PanePopupMenu = new IGContextMenu(new MenuItem[] { m_FloatMenuItem, m_AutoHideMenuItem, sep, m_CloseMenuItem });

            // Vista and later get standard styles with one shared vertical gradient on the tool
            // bars and the status bar; earlier systems get the 2005, 2003 and 2007 looks instead.
            if(new OperatingSystemVersion() >= OSVersionInfo.Vista)
            {
                m_StatusBar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Standard;
                m_ToolbarMgr.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Default;

                Infragistics.Win.Appearance appCaption = new Infragistics.Win.Appearance();
                Color color1 = Color.FromArgb(199, 205, 225);
                Color color2 = Color.FromArgb(255, 255, 255);

                appCaption.BackColor = color1;
                appCaption.BackColor2 = color2;
                appCaption.BackGradientStyle = GradientStyle.VerticalBump;

                m_ToolbarMgr.ToolbarSettings.Appearance = appCaption;
                m_StatusBar.Appearance = appCaption;
            }
            else
            {
                m_StatusBar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.VisualStudio2005;
                m_ToolbarMgr.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
                m_DockMgr.WindowStyle = WindowStyle.Office2007;
            }

            // The dock manager's own context menus and navigator are switched off;
            // BeforePaneButtonClick and the MDI InitializeContextMenu handler show m_PanePopupMenu
            // in their place.
            m_DockMgr.UseDefaultContextMenus = false;
            m_DockMgr.NavigatorSettings.Enabled = false;
            m_DockMgr.DefaultPaneSettings.BorderStyleCaption = UIElementBorderStyle.Solid;

            // Splitting into further tab groups is turned off; DoSerialize, DoSetViews,
            // MdiTabFromViewID and InternalDeserialize read only TabGroups[0].
            m_MDIMgr.AllowHorizontalTabGroups = false;
            m_MDIMgr.AllowVerticalTabGroups = false;
            m_MDIMgr.TabGroupSettings.AllowDrop = DefaultableBoolean.False;
            m_MDIMgr.TabGroupSettings.ScrollButtons = DefaultableTabScrollButtons.Both;
            m_MDIMgr.TabGroupSettings.ScrollButtonTypes = ScrollButtonTypes.PriorItem | ScrollButtonTypes.NextItem;
            m_MDIMgr.TabGroupSettings.ShowTabListButton = DefaultableBoolean.False;

            // Tips are shown only through DoShowToolTip, which calls ShowToolTip on this manager
            // directly.
            m_ToolTipMgr = new UltraToolTipManager();
            m_ToolTipMgr.Enabled = false;
            m_ToolTipMgr.AutoPopDelay = 0;
        }

        /// <summary>
        /// One saved view record read by InternalDeserialize; fields absent from older format
        /// versions keep their defaults of false, 0 and null.
        /// </summary>
        private class SerializedViewInfo
        {
            public Guid viewID;
            public uint viewIndex;
            public bool wasMDIChild;
            
            // The following is the serialized layout for specific views that
            // have nested panels.
            public byte numSubViews;
            /// <summary>
            /// Holds the view's own nested dock layout; null when numSubViews is 0 or the buffer
            /// predates subview support.
            /// </summary>
            public MemoryStream subviewMemoryStream;
        }

        /// <summary>
        /// Maps each frame's window handle to the frame; OnHandleCreated adds and OnHandleDestroyed
        /// removes entries, each under a lock on the dictionary, as GetFrame and RemoveFrame also
        /// take it.
        /// </summary>
        private static Dictionary<IntPtr, MSWFrame> s_FrameMap = new Dictionary<IntPtr, MSWFrame>();
        /// <summary>
        /// For a handle that was never registered or has already been removed, the dictionary
        /// indexer throws KeyNotFoundException instead of returning null.
        /// </summary>
        public static MSWFrame GetFrame(IntPtr handle)
        {
            MSWFrame frame = null;

            lock (s_FrameMap)
                frame = s_FrameMap[handle];

            return frame;
        }

        public static void RemoveFrame(IntPtr handle)
        {
            lock (s_FrameMap)
                s_FrameMap.Remove(handle);
        }

        #endregion Initialization

        #region Public Interface

        public ViewInfo HoverView
        {
            get
            {
                return m_HoverView;
            }

            // The event is raised only when the view really changes, and through SendEvent, so
            // nothing is raised while loading or for a view this frame does not hold.
            private set
            {
                if(this.HoverView != value)
                {
                    m_HoverView = value;
                    this.SendEvent(HoverViewChanged, this, new EventArgsWithView(m_HoverView));
                }
            }
        }

        public int MaxDisableWindowCount
        {
            get
            {
                return m_MaxDisableWindowCount;
            }

            set
            {
                m_MaxDisableWindowCount = value;
            }
        }

        /// <summary>
        /// True puts MDI tab closing back to the tab default; false forbids closing both dock panes
        /// and MDI tabs. InternalDeserialize saves this value and applies it again after
        /// LoadFromBinary.
        /// </summary>
        public bool CanClosePanes
        {
            get
            {
                return m_DockMgr.ShowCloseButton;
            }

            set
            {
                if(value)
                {
                    m_DockMgr.ShowCloseButton = true;
                    m_MDIMgr.TabSettings.AllowClose = Infragistics.Win.DefaultableBoolean.Default;
                }
                else
                {
                    m_DockMgr.ShowCloseButton = false;
                    m_MDIMgr.TabSettings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
                }
            }
        }

        public bool ActAsDlg
        {
            get
            {
                return m_ActAsDlg;
            }

            // Switching to dialog mode is asserted to happen before any MDI child exists; it turns
            // off MDI hosting, the main menu, the status bar, pane dragging and the close button,
            // stacks panes left to right and adds the button panel built from the tool strip's
            // buttons.
            set
            {
                if(m_ActAsDlg != value)
                {
                    m_ActAsDlg = value;

                    if(value)
                    {
                        MessageSink.Sink.DebugAssert(MdiChildren.Length == 0, this, "Cannot act as dlg if we have views already..goes bonkers.");
                        MenuStrip.Toolbar.IsMainMenuBar = false;
                        MenuStrip.Toolbar.Visible = false;
                        ToolStrip.Toolbar.Settings.CaptionPlacement = TextPlacement.Left;
                        FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
                        Padding = new Padding(10, 2, 10, 10);
                        m_DockMgr.LayoutStyle = DockAreaLayoutStyle.StackLeftToRight;
                        IsMdiContainer = false;
                        ShowInTaskbar = false;
                        m_DockMgr.DefaultGroupSettings.TabLocation = Infragistics.Win.UltraWinDock.Location.Bottom;
                        m_DockMgr.ShowCloseButton = false;
                        m_DockMgr.AllowDrop = false;
                        m_DockMgr.DefaultPaneSettings.AllowDragging = DefaultableBoolean.False;
                        m_DockMgr.ShowMenuButton = DefaultableBoolean.False;
                        m_StatusBar.Visible = false;
                        m_ToolbarMgr.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
                        // The panel copies the current tool strip buttons; DoEndChanges refreshes
                        // it whenever the tool strip is rebuilt in dialog mode.
                        m_ButtonPanel.Update(ToolStrip.Buttons);
                        Controls.Add(m_ButtonPanel);
                    }
                    else
                    {
                        // Leaving dialog mode brings back the menu bar, sizable border, empty
                        // padding, taskbar entry and vertical layout, and takes the button panel
                        // out of Controls.
                        MenuStrip.Toolbar.IsMainMenuBar = true;
                        MenuStrip.Toolbar.Visible = true;
                        ToolStrip.Toolbar.Settings.CaptionPlacement = TextPlacement.Top;
                        FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                        Padding = new Padding();
                        ShowInTaskbar = true;
                        m_DockMgr.LayoutStyle = DockAreaLayoutStyle.Vertical;
                        Controls.Remove(m_ButtonPanel);
                    }
                }
            }
        }


        /// <summary>
        /// The live m_Views list is returned, so changes made through it skip the pane setup and
        /// teardown in AddView and RemoveView.
        /// </summary>
        public List<ViewInfo> Views
        {
            get
            {
                return m_Views;
            }
        }

        /// <summary>
        /// The constructor's defaultState entry keeps the stack nonempty for Peek.
        /// </summary>
        public MSWFrameState State
        {
            get
            {
                return m_State.Peek();
            }
        }

        /// <summary>
        /// Every frame returns the same global list, so pane, tool and tab images are shared across
        /// frames.
        /// </summary>
        public ImageList ImageList
        {
            get
            {
                return SharedImageList.GlobalImageList;
            }
        }

        /// <summary>
        /// Hides Form.Enabled so that disabling also reaches the dock and toolbar managers; from
        /// another thread the setter waits on a blocking Invoke.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }

            set
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate() { this.DoSetEnabled(value); }));
                }
                else
                {
                    this.DoSetEnabled(value);
                }
            }
        }

        public mswToolStrip ToolStrip
        {
            get
            {
                return m_ToolStrip;
            }
        }

        public mswToolStrip MenuStrip
        {
            get
            {
                return m_MenuStrip;
            }
        }

        public mswToolStrip PopupStrip
        {
            get
            {
                return m_PopupStrip;
            }
        }

        /// <summary>
        /// Searches the whole stack, so loading still counts when other states have been pushed
        /// above it.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return m_State.Contains(MSWFrameState.loading);
            }
        }

        public bool IsSerializing
        {
            get
            {
                return m_State.Contains(MSWFrameState.serializing);
            }
        }

        private void DoSetEnabled(bool value)
        {
            base.Enabled = value;

            m_DockMgr.Enabled = value;
            m_ToolbarMgr.Enabled = value;
        }

        #endregion Public Interface

        internal UltraToolbarsManager ToolbarMgr
        {
            get
            {
                return m_ToolbarMgr;
            }
        }

        internal UltraDockManager DockMgr
        {
            get
            {
                return m_DockMgr;
            }
        }

        /// <summary>
        /// Only asserts through the debug sink that the caller is on the UI thread; it does not
        /// marshal the call.
        /// </summary>
        internal void CheckThread()
        {
            MessageSink.Sink.DebugAssert(!this.InvokeRequired, this, "Invoke required to call current method.");
        }

        #region Helper Functions

        internal bool TryGetPane(String name, out DockableControlPane pane)
        {
            return PaneHelpers.TryGetPane(m_DockMgr, name, out pane);
        }

        /// <summary>
        /// Sets the three menu items from the pane's current state before showing the shared menu:
        /// Float unless the pane already floats, auto-hide only for a docked, pinnable pane that is
        /// not an MDI child and checked while it is unpinned, and Close only when the frame, the
        /// dock manager default and the view all allow it.
        /// </summary>
        private void ShowPanePopup(mswViewWrapper wrapper)
        {
            // The item handlers read the target view back from Tag.
            m_PanePopupMenu.Tag = wrapper.View;

            m_FloatMenuItem.Enabled = wrapper.Pane.DockedState != DockedState.Floating && wrapper.View.CanFloat;
            m_AutoHideMenuItem.Enabled = !wrapper.Pane.IsMdiChild && wrapper.Pane.DockedState == DockedState.Docked && wrapper.View.CanPin;
            m_AutoHideMenuItem.Checked = !wrapper.Pane.Pinned;
            m_CloseMenuItem.Enabled = this.CanClosePanes && m_DockMgr.DefaultPaneSettings.AllowClose != DefaultableBoolean.False && wrapper.View.CanClose;

            // The menu is anchored to the child control under the mouse, with the mouse point
            // converted to that control's coordinates; outside the client area, to the frame.
            Control c = this.GetChildAtPoint(this.PointToClient(Control.MousePosition), GetChildAtPointSkip.Invisible) ?? this;
            m_PanePopupMenu.Show(c, c.PointToClient(Control.MousePosition));
        }

        /// <summary>
        /// Undoes AddView for one view: takes its pane out of the dock manager, marks the view
        /// Removed, detaches and disposes its wrapper, unhooks the view events and drops the view
        /// from m_Views.
        /// </summary>
        private void RemoveView(ViewInfo view, bool unused)
        {
            DockableControlPane pane;
            if(TryGetPane(view.GetUniqueName(), out pane))
            {
                // The wrapper is hidden before its pane leaves the dock manager.
                view.WrappingView.Visible = false;
                m_DockMgr.ControlPanes.Remove(pane);
            }

            view.ViewState = ViewInfo.State.Removed;

            if(view.WrappingView != null)
            {
                view.WrappingView.HoverViewChanged -= WrappingView_HoverViewChanged;
                // The parent is taken out of the frame's controls, which for a SidePanel made by
                // AddView removes the whole panel, and the wrapper is then taken out of that
                // parent before being disposed.
                if (view.WrappingView.Parent != null)
                {
                    this.Controls.Remove(view.WrappingView.Parent);
                    view.WrappingView.Parent.Controls.Remove(view.WrappingView);
                }
                this.Controls.Remove(view.WrappingView);
                view.WrappingView.Dispose();
            }

            // These mirror the subscriptions at the end of AddView; a view left subscribed would
            // keep calling into this frame.
            view.DisplayedChanged -= new EventHandler(view_DisplayedChanged);
            view.ViewStateChanged -= new EventHandler(view_ViewStateChanged);
            view.CanCloseChanged -= new EventHandler(view_CanCloseChanged);
            view.CanFloatChanged -= new EventHandler(view_CanFloatChanged);
            view.CanPinChanged -= new EventHandler(view_CanPinChanged);

            m_Views.Remove(view);
        }

        /// <summary>
        /// Places one view and subscribes to its change events. If the dock manager already has a
        /// pane with the view's unique name, the existing wrapper's view is listed and shown
        /// without activation, and the method returns before subscribing. Otherwise a caption-less
        /// view, except the one fixed view ID below, becomes a SidePanel, and every other view
        /// becomes a dockable pane, tabbed as an MDI child when it is a document pane outside
        /// dialog mode.
        /// </summary>
        private void AddView(ViewInfo view)
        {
            int index = m_DockMgr.ControlPanes.IndexOf(view.GetUniqueName());

            if (index != -1)
            {
                // The view taken from the existing wrapper, not the argument, goes into m_Views.
                mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(m_DockMgr.ControlPanes[index]);
                m_Views.Add(wrapper.View);
                this.ShowView(wrapper.View, false);
                return;
            }

            m_Views.Add(view);

            // Caption-less views become fixed side panels instead of dock panes; the view with
            // this one ID takes the pane path, where ShowCaption still hides its caption outside
            // dialog mode.
            if(!view.ShowCaption && view.ViewID.viewID != new Guid("{c3d63dca-4d18-46a2-91e2-aa87b2b92073}"))
            {
                SidePanel panel = new SidePanel();

                // Only mxViewTop is handled here; other side panels keep the SidePanel's own Dock
                // setting.
                if ((view.ViewType & ViewInfo.mxViewType.mxViewTop) == ViewInfo.mxViewType.mxViewTop)
                {
                    panel.Dock = DockStyle.Top;
                }

                // A side panel has no pane for UpdateAllViewsDisplayed to poll, so its view is
                // marked docked and displayed once, here.
                view.ViewState = ViewInfo.State.Docked;
                view.Displayed = true;

                // The view's window is requested while the view is already marked displayed and
                // before the wrapper is built around it.
                this.CheckViewNeeded(view);

                mswViewWrapper sidePanelWrapper = new mswViewWrapper(this, m_DockMgr, view);
                sidePanelWrapper.Dock = DockStyle.Fill;
                panel.Controls.Add(sidePanelWrapper);

                Rectangle rect;
                // A zero return leaves the panel at its default size; a nonzero one sizes it to
                // the reported content rectangle.
                if (sidePanelWrapper.SizeToContent(out rect) != 0)
                {
                    panel.Size = rect.Size;
                }

                this.Controls.Add(panel);
            }
            else
            {
                // The pane key is the view's unique name, which TryGetPane, the reuse check above
                // and the rekeying in InternalDeserialize all rely on.
                DockableControlPane pane = new DockableControlPane(view.GetUniqueName(), view.Name);

                Infragistics.Win.Appearance app = new Infragistics.Win.Appearance();
                app.Image = view.ImageIndex;
                pane.Settings.Appearance = app;

                mswViewWrapper wrapper = new mswViewWrapper(this, m_DockMgr, view);

                pane.Control = wrapper;
                // Document panes become MDI tabs except in dialog mode, where ActAsDlg has turned
                // IsMdiContainer off.
                bool IsMdiChild = ((view.ViewType & ViewInfo.mxViewType.mxViewDocPane) == ViewInfo.mxViewType.mxViewDocPane) && !this.ActAsDlg;

                // The pane is added closed and reopened only after IsMdiChild is set, so it is not
                // shown as a docked pane between the add and the switch to a tab.
                if(IsMdiChild)
                {
                    pane.Closed = true;
                }

                ((DockableGroupPane)PaneHelpers.GetPaneForView(m_DockMgr, view)).Panes.Add(pane);

                if(IsMdiChild)
                {
                    pane.IsMdiChild = true;
                    pane.Closed = false;
                }

                // Flags are tested bit by bit, so one view type can be both unpinned and
                // default-floating.
                if ((view.ViewType & ViewInfo.mxViewType.mxViewUnpinned) == ViewInfo.mxViewType.mxViewUnpinned)
                {
                    pane.Unpin();
                }

                if ((view.ViewType & ViewInfo.mxViewType.mxViewDefaultFloating) == ViewInfo.mxViewType.mxViewDefaultFloating)
                {
                    // An empty InitialFloatingRect leaves the floating bounds to the wrapper;
                    // otherwise the view's rectangle is used.
                    if (view.InitialFloatingRect == Rectangle.Empty)
                    {
                        wrapper.FloatPane();
                    }
                    else
                    {
                        wrapper.FloatPane(view.InitialFloatingRect);
                    }
                }

                // The pane's allow flags copy the view's options now; later changes arrive through
                // the Can*Changed handlers.
                if (view.WrappingView != null && view.WrappingView.Pane != null)
                {
                    view.WrappingView.Pane.Settings.AllowClose = mswUIHelpers.DefaultableBoolean(view.CanClose);
                    view.WrappingView.Pane.Settings.AllowFloating = mswUIHelpers.DefaultableBoolean(view.CanFloat);
                    view.WrappingView.Pane.Settings.AllowPin = mswUIHelpers.DefaultableBoolean(view.CanPin);
                }

                // In dialog mode the caption is left to m_DockMgr_InitializePane, which hides it
                // for panes docked at the bottom.
                if (!this.ActAsDlg)
                {
                    // Don't show the caption if told not to.
                    pane.Settings.ShowCaption = mswUIHelpers.DefaultableBoolean(view.ShowCaption);
                }
            }

            // Both the side-panel and the pane path reach here, so either kind of view raises the
            // same frame events.
            view.WrappingView.HoverViewChanged += new ViewEventHandler(WrappingView_HoverViewChanged);
            view.DisplayedChanged += new EventHandler(view_DisplayedChanged);
            view.ViewStateChanged += new EventHandler(view_ViewStateChanged);
            view.CanCloseChanged += new EventHandler(view_CanCloseChanged);
            view.CanFloatChanged += new EventHandler(view_CanFloatChanged);
            view.CanPinChanged += new EventHandler(view_CanPinChanged);
        }

        /// <summary>
        /// Re-raises the hover event with the frame's current HoverView, not with the view named in
        /// the wrapper's own event.
        /// </summary>
        private void WrappingView_HoverViewChanged(object sender, EventArgsWithView args)
        {
            this.SendEvent(HoverViewChanged, this, new EventArgsWithView(this.HoverView));
        }

        /// <summary>
        /// Keeps the pane's AllowPin in step with the view's option; a view without a wrapper or
        /// pane is ignored, and the float and close handlers below work the same way.
        /// </summary>
        internal  void view_CanPinChanged(object sender, EventArgs e)
        {
            ViewInfo view = sender as ViewInfo;
            if(view.WrappingView != null && view.WrappingView.Pane != null)
            {
                view.WrappingView.Pane.Settings.AllowPin = mswUIHelpers.DefaultableBoolean(view.CanPin);
            }
        }

        void view_CanFloatChanged(object sender, EventArgs e)
        {
            ViewInfo view = sender as ViewInfo;
            if(view.WrappingView != null && view.WrappingView.Pane != null)
            {
                view.WrappingView.Pane.Settings.AllowFloating = mswUIHelpers.DefaultableBoolean(view.CanFloat);
            }
        }

        internal void view_CanCloseChanged(object sender, EventArgs e)
        {
            ViewInfo view = sender as ViewInfo;
            if(view.WrappingView != null && view.WrappingView.Pane != null)
            {
                view.WrappingView.Pane.Settings.AllowClose = mswUIHelpers.DefaultableBoolean(view.CanClose);
            }
        }

        /// <summary>
        /// Returns the tab stored in the group's MDITabGroupInfo only while that tab still belongs
        /// to the group; a null group, a tab never stored or one moved or closed since gives null.
        /// </summary>
        private MdiTab GetLastSelectedTab(MdiTabGroup group)
        {
            if(group != null)
            {
                MdiTab lastSelectedTab = null;
                lastSelectedTab = ((MDITabGroupInfo)group.Tag).LastSelectedTab;
                if(group.Tabs.Contains(lastSelectedTab))
                {
                    return lastSelectedTab;
                }
            }

            return null;
        }

        /// <summary>
        /// Central gate for outgoing events: nothing is raised while loading or closing is anywhere
        /// on the stack, and events whose args carry a view are dropped when FindView cannot find
        /// that view's ID in m_Views. An exception from a handler is reported to the debug sink and
        /// not rethrown, so the caller carries on.
        /// </summary>
        private void SendEvent(Delegate d, Object sender, EventArgs args)
        {
            if (this.IsLoading || m_State.Contains(MSWFrameState.closing))
            {
                return;
            }

            if (args is CancelableEventArgsWithView && !this.FindView(((CancelableEventArgsWithView)args).View))
            {
                return;
            }

            if (args is EventArgsWithView && !this.FindView(((EventArgsWithView)args).View))
            {
                return;
            }

            if (d != null)
            {
                try
                {
                    // sendingMsg is pushed so handlers that call back into the frame see a
                    // non-default state and skip polling work. It is popped even if a handler throws.
                    this.PushState(MSWFrameState.sendingMsg);
                    // DynamicInvoke runs the delegates in the invocation list in order; an
                    // exception from one arrives wrapped in TargetInvocationException and stops
                    // the remaining ones.
                    d.DynamicInvoke(new object[] { sender, args });
                }
                catch (Exception e)
                {
                    MessageSink.Sink.DebugFail(this, e);
                }
                finally
                {
                    this.PopState();
                }
            }

            return;
        }

        /// <summary>
        /// Raises ViewClosing for the view; the Cancel value its handlers set is not read here.
        /// </summary>
        internal void SendViewClosed(ViewInfo view)
        {
            this.SendEvent(this.ViewClosing, this, new CancelableEventArgsWithView(view));
        }

        /// <summary>
        /// A view whose HWnd is still 0 has no window yet, so ViewRequested asks the handlers to
        /// supply one, as ChildView_ViewRequested does by setting HWnd; once it is set, later calls
        /// do nothing.
        /// </summary>
        internal void CheckViewNeeded(ViewInfo view)
        {
            if (view.HWnd == 0)
            {
                this.SendEvent(this.ViewRequested, this, new EventArgsWithView(view));
            }
        }

        #endregion Helper Functions

        #region State Stuff

        /// <summary>
        /// Values pushed on m_State. Any value but defaultState on top makes
        /// UpdateAllViewsDisplayed, HackMaintainSize, the timer, the tab-selection handlers and
        /// PaneDisplayed skip their work, and makes DoDeserialize defer.
        /// </summary>
        public enum MSWFrameState
        {
            defaultState,
            serializing,
            loading,
            updating,
            batchOperation,
            closing,
            sendingMsg,
        }

        /// <summary>
        /// No check is made here; each push has to be matched by a PopState.
        /// </summary>
        void PushState(MSWFrameState state)
        {
            m_State.Push(state);
        }

        /// <summary>
        /// When exactly two entries remain, this pop leaves only defaultState, so the deferred work
        /// runs first: remembered MDI tab selections are reapplied and a layout parked in m_Layout
        /// is loaded. Example: the constructor leaves [default, loading]; OnLoad's pop sees Count
        /// 2, runs both steps and then pops loading.
        /// </summary>
        private MSWFrameState PopState()
        {
            MessageSink.Sink.DebugAssert(m_State.Count > 1, this, new Exception("Popping more than pushing."));

            if (m_State.Count == 2)
            {
                UpdateSelectedMDITab();

                if (m_Layout != null)
                {
                    // InternalDeserialize pushes its own state, so its closing pop sees three
                    // entries, skips this branch and cannot recurse into it.
                    this.InternalDeserialize(m_Layout);
                    m_Layout = null;
                }
            }

            MSWFrameState poppedState = m_State.Pop();

            if (poppedState == MSWFrameState.defaultState)
            {
                UpdateAllViewsDisplayed();
            }

            return poppedState;
        }

        #endregion State Stuff

        #region Updating Of UI

        /// <summary>
        ///     Makes the last selected tab of each tab group the selected tab and activates its form.
        /// </summary>
        private void UpdateSelectedMDITab()
        {
            // Runs as the last non-default state pops, so selections changed during batched work
            // are put back, or the group falls back to its first tab when the stored tab is gone.
            foreach (MdiTabGroup group in m_MDIMgr.TabGroups)
            {
                MdiTab lastSelectedTab = GetLastSelectedTab(group);

                if (lastSelectedTab == null)
                {
                    // The first tab becomes both selected and remembered; its form is not
                    // activated, unlike the branch below.
                    group.SelectedTab = group.Tabs[0];
                    ((MDITabGroupInfo)group.Tag).LastSelectedTab = group.Tabs[0];
                }
                else if (group.SelectedTab != lastSelectedTab)
                {
                    group.SelectedTab = lastSelectedTab;
                    lastSelectedTab.Form.Activate();
                }
            }
        }

        /// <summary>
        ///     Updates all views displayed to match our notion of what SE is thinking.  
        ///     Since we don't know when a view shows itsself we simply have to poll.  
        /// </summary>
        private void UpdateAllViewsDisplayed()
        {
            // Polling is skipped while any operation is on the stack; the next timer poll or
            // explicit call after the stack unwinds catches up.
            if (this.State != MSWFrameState.defaultState)
            {
                return;
            }

            // Docked and floating panes: a closed pane marks its view Closed, otherwise Docked or
            // Floating by the pane's docked state, and Displayed comes from
            // PaneHelpers.CalculateVisible; MDI-child panes are left to the tab loop below.
            foreach (DockableControlPane pane in m_DockMgr.ControlPanes)
            {
                if (!pane.IsMdiChild)
                {
                    ViewInfo view = PaneHelpers.ViewWrapperFromPane(pane).View;
                    bool visible = pane.IsInView;

                    if (pane.Closed)
                    {
                        view.ViewState = ViewInfo.State.Closed;
                    }
                    else
                    {
                        view.ViewState = pane.DockedState == DockedState.Docked ? ViewInfo.State.Docked : ViewInfo.State.Floating;
                    }

                    view.Displayed = PaneHelpers.CalculateVisible(pane);
                }
            }

            // While a tab switch is between TabSelecting and TabSelected the old selection is
            // still reported, so tab views wait until the switch finishes.
            if (!m_TabSelecting)
            {
                foreach (MdiTabGroup group in m_MDIMgr.TabGroups)
                {
                    foreach (MdiTab tab in group.Tabs)
                    {
                        ViewInfo view = PaneHelpers.ViewWrapperFromMDIChild(tab.Form).View;

                        // Only the selected tab of each group counts as displayed, and every tab
                        // view counts as docked.
                        view.Displayed = (tab == group.SelectedTab);
                        view.ViewState = ViewInfo.State.Docked;
                    }
                }
            }

            // Displayed views get their window requested. Subviews follow their parent: under a
            // displayed parent they take state from their own nested pane, otherwise they are
            // marked hidden and a Removed state is reset to Unknown.
            foreach (ViewInfo view in this.Views)
            {
                if (view.Displayed)
                {
                    this.CheckViewNeeded(view);
                }

                foreach (ViewInfo subView in view.SubViews)
                {
                    if (view.Displayed)
                    {
                        mswViewWrapper wrapper = subView.WrappingView;
                        if (wrapper != null && wrapper.Pane != null)
                        {
                            subView.Displayed = PaneHelpers.CalculateVisible(wrapper.Pane);
                            subView.ViewState = wrapper.Pane.Closed ? ViewInfo.State.Closed : ViewInfo.State.Docked;
                        }
                    }
                    else
                    {
                        subView.Displayed = false;
                        if (subView.ViewState == ViewInfo.State.Removed)
                        {
                            subView.ViewState = ViewInfo.State.Unknown;
                        }
                    }
                }
            }

            // The flag collects changes from every view touched above, so one VisiblePanesChanged
            // covers the whole poll.
            if (m_VisiblePanesChanged)
            {
                this.SendEvent(this.VisiblePanesChanged, this, EventArgs.Empty);
                m_VisiblePanesChanged = false;
            }
        }

        /// <summary>
        ///     Have to do this so I can get stuff to fill the parent NCP control.  
        /// </summary>
        /// <param name="vWrapper"></param>
        private void HackMaintainSize(mswViewWrapper vWrapper)
        {
            // The active tab's wrapper is resized to its tab form, then the inner view is
            // stretched to the wrapper's width and to its height less a visible toolbar. Example:
            // a wrapper 400 pixels high with a visible 25-pixel toolbar gives the inner view 375
            // pixels.
            if (this.State != MSWFrameState.defaultState)
            {
                return;
            }

            if (vWrapper != null && vWrapper.InnerView != null)
            {
                // Only the active tab's wrapper is matched to its form; wrappers in other tabs
                // keep their size until their tab becomes active.
                if (m_MDIMgr.ActiveTab != null && PaneHelpers.ViewWrapperFromMDIChild(m_MDIMgr.ActiveTab.Form) == vWrapper && vWrapper.Size != m_MDIMgr.ActiveTab.Form.Size)
                {
                    vWrapper.Size = m_MDIMgr.ActiveTab.Form.Size;
                }

                if (vWrapper.Width != vWrapper.InnerView.Width)
                {
                    vWrapper.InnerView.Width = vWrapper.Width;
                }
                int toolbarHeight = 0;
                if (vWrapper.ToolStrip.Toolbar != null && vWrapper.ToolStrip.Toolbar.Visible)
                {
                    toolbarHeight = vWrapper.ToolStrip.Toolbar.Height;
                }
                if (vWrapper.Height != vWrapper.InnerView.Height + toolbarHeight)
                {
                    vWrapper.InnerView.Height = vWrapper.Height - toolbarHeight;
                }
            }
        }

        #endregion Updating Of UI

        #region Serialization

        /// <summary>
        /// Like the other public entry points, this runs the Do* method directly on the UI thread,
        /// or through a blocking Invoke from another thread, so callers see the same behaviour
        /// either way.
        /// </summary>
        public void SaveDefaultLayout(String fileName)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoSaveDefaultLayout(fileName); }));
            }
            else
            {
                this.DoSaveDefaultLayout(fileName);
            }
        }

        /// <summary>
        /// Failures while serializing, in the dialog or in the write go to the debug sink and are
        /// not thrown.
        /// </summary>
        private void DoSaveDefaultLayout(String fileName)
        {
            try
            {
                byte[] bytes;
                this.Serialize(out bytes);

                // An empty name asks the user for a file; cancelling returns without writing
                // anything.
                if (fileName.Length == 0)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return;

                    fileName = dlg.FileName;
                }

                File.WriteAllBytes(fileName, bytes);
            }
            catch (Exception e)
            {
                MessageSink.Sink.DebugFail(this, e);
            }

            return;
        }

        public void LoadDefaultLayout(String fileName)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoLoadDefaultLayout(fileName); }));
            }
            else
            {
                this.DoLoadDefaultLayout(fileName);
            }
        }

        /// <summary>
        /// A file that cannot be read is reported to the debug sink and leaves the layout as it is;
        /// a buffer that is read goes to Deserialize, which may park it until the frame is idle.
        /// </summary>
        private void DoLoadDefaultLayout(String fileName)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(fileName);

                this.Deserialize(bytes);
            }
            catch (Exception e)
            {
                MessageSink.Sink.DebugFail(this, e);
            }

            return;
        }

        /// <summary>
        /// Anonymous methods cannot capture out parameters, so the cross-thread path fills a local
        /// and copies it out after Invoke returns.
        /// </summary>
        public void Serialize(out byte[] bytes)
        {
            if (this.InvokeRequired)
            {
                byte[] tmpBytes = null;
                this.Invoke(new MethodInvoker(delegate() { tmpBytes = this.DoSerialize(); }));
                bytes = tmpBytes;
                return;
            }
            else
            {
                bytes = this.DoSerialize();
            }
        }

        /// <summary>
        /// Writes the format InternalDeserialize reads: version header, Int32 view count, then per
        /// view its ID string, UInt32 index, WasMDIChild flag, a subview count byte and, when that
        /// count is nonzero, an Int64 length and the view's nested dock layout. Then come the Int32
        /// count and IDs of the tabs in the first tab group, the active MDI child's ID, and an
        /// Int64 length followed by the main dock layout.
        /// </summary>
        private byte[] DoSerialize()
        {
            // serializing stays pushed for the whole write, so pollers and the timer stay idle and
            // a Deserialize call arriving meanwhile is parked.
            this.PushState(MSWFrameState.serializing);

            MemoryStream dockStream = new MemoryStream(2000);
            MemoryStream masterStream = new MemoryStream(2000);
            BinaryWriter writer = new BinaryWriter(masterStream);

            // Write out version info
            Helpers.Serialize(masterStream);

            writer.Write(m_Views.Count);

            foreach (ViewInfo view in m_Views)
            {
                writer.Write(view.ViewID.viewID.ToString());
                writer.Write(view.ViewID.index);
                writer.Write(view.WrappingView.WasMDIChild);

                // Serialize the views with subparts stored in the
                // "views" fields, as opposed to written by the application.
                byte numSubViews = (byte)view.SubViews.Count;
                writer.Write(numSubViews);
                if (numSubViews > 0)
                {
                    MemoryStream layoutStream = new MemoryStream(2000);
                    view.WrappingView.DockMgr.SaveAsBinary(layoutStream);
                    // Length is a long, so the prefix takes eight bytes to match ReadInt64 on the
                    // reading side, and the raw layout bytes follow it directly.
                    writer.Write(layoutStream.Length);
                    layoutStream.WriteTo(masterStream);
                }
            }

            // Without any tab group a count of 0 is written and no tab IDs follow.
            int numTabs = 0;
            if (m_MDIMgr.TabGroups.Count > 0)
            {
                numTabs = m_MDIMgr.TabGroups[0].Tabs.Count;
            }
            writer.Write(numTabs);
            if (numTabs > 0)
            {
                foreach (MdiTab tab in m_MDIMgr.TabGroups[0].Tabs)
                {
                    mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromMDIChild(tab.Form);

                    writer.Write(wrapper.View.ViewID.viewID.ToString());
                    writer.Write(wrapper.View.ViewID.index);
                }
            }

            // With no active MDI child, the value of a newly constructed mxViewID is written in
            // its place.
            mxTypes.mxViewID activeViewID = new mxTypes.mxViewID();
            if (this.ActiveMdiChild != null)
            {
                activeViewID = PaneHelpers.ViewWrapperFromMDIChild(this.ActiveMdiChild).View.ViewID;
            }
            writer.Write(activeViewID.viewID.ToString());
            writer.Write(activeViewID.index);

            m_DockMgr.SaveAsBinary(dockStream);
            writer.Write(dockStream.Length);
            dockStream.WriteTo(masterStream);

            this.PopState();

            // GetBuffer returns the stream's whole backing array, which can be longer than the
            // data written; the reader consumes only what the counts and lengths describe, so
            // trailing bytes are not read.
            return masterStream.GetBuffer();
        }

        public void Deserialize(byte[] bytes)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoDeserialize(bytes); }));
            }
            else
            {
                this.DoDeserialize(bytes);
            }
        }

        /// <summary>
        /// A layout arriving while any operation runs is parked in m_Layout and loaded by PopState
        /// when the stack unwinds; one arriving before then replaces it.
        /// </summary>
        private void DoDeserialize(byte[] bytes)
        {
            if (this.State != MSWFrameState.defaultState)
            {
                m_Layout = bytes;
            }
            else
            {
                this.InternalDeserialize(bytes);
            }
        }

        /// <summary>
        /// Must be paired with EndChanges using the same flags; an off-thread call is reported to
        /// the debug sink and still carried out through Invoke.
        /// </summary>
        public void BeginChanges(BeginChangeType type)
        {
            if (this.InvokeRequired)
            {
                MessageSink.Sink.DebugFail(this, "Begin/EndChanges should always be done from UI thread.");
                this.Invoke(new MethodInvoker(delegate() { this.DoBeginChanges(type); }));
            }
            else
            {
                this.DoBeginChanges(type);
            }
        }

        /// <summary>
        /// Pushes updating and suspends layout. With the toolbar flag every root tool is cleared so
        /// the strips can be filled from scratch; with the popup flag open menus are closed first,
        /// which raises ItemClicked with -1 when one was open.
        /// </summary>
        private void DoBeginChanges(BeginChangeType type)
        {
            this.PushState(MSWFrameState.updating);
            this.SuspendLayout();

            if ((type & BeginChangeType.toolbar) == BeginChangeType.toolbar)
            {
                m_ToolbarMgr.BeginUpdate();
                // Events stay off while the tools are cleared and rebuilt, and DoEndChanges turns
                // them back on.
                m_ToolbarMgr.EventManager.AllEventsEnabled = false;
                m_ToolbarMgr.Tools.Clear();
                m_ToolbarMgr.ActiveTool = null;

                this.MenuStrip.BeginChanges();
                this.ToolStrip.BeginChanges();
            }

            if ((type & BeginChangeType.popupMenu) == BeginChangeType.popupMenu)
            {
                this.DoCloseMenus();
                // With both flags set BeginUpdate runs twice here, and DoEndChanges calls
                // EndUpdate once per flag, so the calls stay paired.
                m_ToolbarMgr.BeginUpdate();
                this.PopupStrip.BeginChanges();
            }
        }

        public void EndChanges(BeginChangeType type)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoEndChanges(type); }));
            }
            else
            {
                this.DoEndChanges(type);
            }
        }

        /// <summary>
        /// Reverses DoBeginChanges for the same flags, then resumes layout and pops updating; that
        /// pop loads a parked layout when it is the last state above the default.
        /// </summary>
        private void DoEndChanges(BeginChangeType type)
        {
            if ((type & BeginChangeType.toolbar) == BeginChangeType.toolbar)
            {
                this.MenuStrip.BeforeEndChanges();
                this.ToolStrip.BeforeEndChanges();

                // IndexOf returns -1 when no separator tool exists, in which case nothing is
                // removed.
                int index = m_ToolbarMgr.Tools.IndexOf(mswToolStrip.SeparatorKey);
                if (index != -1)
                {
                    m_ToolbarMgr.Tools.Remove(m_ToolbarMgr.Tools[index]);
                }

                this.MenuStrip.AfterEndChanges();
                this.ToolStrip.AfterEndChanges();

                // Row 0 keeps the menu bar above the tool strip, which the designer docks at row
                // 1.
                MenuStrip.Toolbar.DockedRow = 0;

                m_ToolbarMgr.EventManager.AllEventsEnabled = true;
                m_ToolbarMgr.EndUpdate();

                // In dialog mode the button panel mirrors the tool strip, so it is rebuilt from
                // the new buttons.
                if (this.ActAsDlg)
                {
                    m_ButtonPanel.Update(this.ToolStrip.Buttons);
                }
            }

            if ((type & BeginChangeType.popupMenu) == BeginChangeType.popupMenu)
            {
                this.PopupStrip.BeforeEndChanges();

                int index = m_ToolbarMgr.Tools.IndexOf("-1");
                if (index != -1)
                {
                    m_ToolbarMgr.Tools.Remove(m_ToolbarMgr.Tools[index]);
                }

                this.PopupStrip.AfterEndChanges();
                m_ToolbarMgr.EndUpdate();
            }

            this.ResumeLayout();
            this.PopState();
        }

        /// <summary>
        /// Hides Control.SuspendLayout; InitializeComponent's this.SuspendLayout call also lands
        /// here, while the loading state keeps the dock manager out of it.
        /// </summary>
        public void SuspendLayout()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoSuspendLayout(); }));
            }
            else
            {
                this.DoSuspendLayout();
            }
        }

        private void DoSuspendLayout()
        {
            base.SuspendLayout();

            // While loading is on top, only the form's own layout is suspended, which matches the
            // base.ResumeLayout that closes InitializeComponent.
            if (this.State != MSWFrameState.loading)
            {
                m_DockMgr.SuspendLayout();
                m_DockMgr.BeginUpdate();
            }
        }

        public void ResumeLayout()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoResumeLayout(); }));
            }
            else
            {
                this.DoResumeLayout();
            }
        }

        /// <summary>
        /// The dock manager's update and layout are resumed before the form's own, the reverse of
        /// DoSuspendLayout.
        /// </summary>
        private void DoResumeLayout()
        {
            m_DockMgr.EndUpdate();
            m_DockMgr.ResumeLayout();
            base.ResumeLayout();
        }

        #endregion Serialization

        #region Pane Functions

        public void FloatView(ViewInfo view)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoFloatView(view); }));
            }
            else
            {
                this.DoFloatView(view);
            }
        }

        /// <summary>
        /// Views without a wrapper are ignored; the refresh afterwards does nothing while a state
        /// such as the menu handlers' batchOperation is pushed, and the hide, auto-hide and pin
        /// methods below behave the same way.
        /// </summary>
        private void DoFloatView(ViewInfo view)
        {
            if (view.WrappingView != null)
            {
                view.WrappingView.FloatPane();
                this.UpdateAllViewsDisplayed();
            }
        }

        public void DockView(ViewInfo view)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoDockView(view); }));
            }
            else
            {
                this.DoDockView(view);
            }
        }

        private void DoDockView(ViewInfo view)
        {
            if (view.WrappingView != null)
            {
                view.WrappingView.DockPane();
                this.UpdateAllViewsDisplayed();
            }
        }

        public int DestroyView(ViewInfo view)
        {
            return 1;
        }

        public void HideView(ViewInfo view)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoHideView(view); }));
            }
            else
            {
                this.DoHideView(view);
            }
        }

        private void DoHideView(ViewInfo view)
        {
            if (view.WrappingView != null)
            {
                view.WrappingView.HidePane();
                this.UpdateAllViewsDisplayed();
            }
        }

        public void AutoHideView(ViewInfo view)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoAutoHideView(view); }));
            }
            else
            {
                this.DoAutoHideView(view);
            }
        }

        private void DoAutoHideView(ViewInfo view)
        {
            if (view.WrappingView != null)
            {
                view.WrappingView.AutoHidePane();
                this.UpdateAllViewsDisplayed();
            }
        }

        public void PinView(ViewInfo view)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoPinView(view); }));
            }
            else
            {
                this.DoPinView(view);
            }
        }

        private void DoPinView(ViewInfo view)
        {
            if (view.WrappingView != null)
            {
                view.WrappingView.PinPane();
                this.UpdateAllViewsDisplayed();
            }
        }

        /// <summary>
        /// With a view, the active pane of that view's own nested dock manager is returned, giving
        /// its focused subview; with null, the frame's active pane. A pane without a wrapper gives
        /// null.
        /// </summary>
        public ViewInfo GetFocusedView(ViewInfo view)
        {
            if (view != null && view.WrappingView != null)
            {
                mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(view.WrappingView.DockMgr.ActivePane);
                if (wrapper != null)
                {
                    return wrapper.View;
                }
            }
            else
            {
                mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(m_DockMgr.ActivePane);
                if (wrapper != null)
                {
                    return wrapper.View;
                }
            }

            return null;
        }

        public void ShowView(ViewInfo view, bool activate)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoShowView(view, activate); }));
            }
            else
            {
                this.DoShowView(view, activate);
            }
        }

        /// <summary>
        /// The view's window is requested before the pane is shown, so ViewRequested handlers can
        /// supply it first.
        /// </summary>
        private void DoShowView(ViewInfo view, bool activate)
        {
            if (view.WrappingView != null)
            {
                this.CheckViewNeeded(view);
                view.WrappingView.ShowPane(activate);
                this.UpdateAllViewsDisplayed();
            }
        }

        public void ShowToolbar(bool show, mxTypes.mxViewID viewID)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoShowToolbar(show, viewID); }));
            }
            else
            {
                this.DoShowToolbar(show, viewID);
            }
        }

        /// <summary>
        /// A view ID equal to Guid.Empty targets the frame's own tool strip; any other ID targets
        /// that view's wrapper tool strip, and an ID not found does nothing.
        /// </summary>
        private void DoShowToolbar(bool show, mxTypes.mxViewID viewID)
        {
            if (viewID.viewID.Equals(Guid.Empty))
            {
                ToolStrip.Visible = show;
            }
            else
            {
                ViewInfo view;
                if (this.FindView(viewID, out view) && view.WrappingView != null)
                {
                    view.WrappingView.ToolStrip.Visible = show;
                }
            }
        }

        public void GotoHelpView(bool mainWin)
        {
        }

        public void GotoItemView()
        {
        }

        public void OnShowContextHelp()
        {
        }

        public void ShowToolTip(int x, int y, String title, String text, int imageType, int imageIndex)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoShowToolTip(x, y, title, text, imageType, imageIndex); }));
            }
            else
            {
                this.DoShowToolTip(x, y, title, text, imageType, imageIndex);
            }
        }

        /// <summary>
        /// imageType is cast straight to ToolTipImage; only the Custom value uses imageIndex,
        /// looked up in the shared image list. The manager's tip info for the frame itself is
        /// reused on every call.
        /// </summary>
        private void DoShowToolTip(int x, int y, String title, String text, int imageType, int imageIndex)
        {
            UltraToolTipInfo info = m_ToolTipMgr.GetUltraToolTip(this);

            info.ToolTipImage = (Infragistics.Win.ToolTipImage)imageType;

            if(info.ToolTipImage == Infragistics.Win.ToolTipImage.Custom)
            {
                info.Appearance.Image = ImageList.Images[imageIndex];
            }

            info.ToolTipText = text;
            info.ToolTipTitle = title;

            m_ToolTipMgr.ShowToolTip(this, new Point(x, y));
        }

        public void HideToolTip()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoHideToolTip(); }));
            }
            else
            {
                this.DoHideToolTip();
            }
        }

        private void DoHideToolTip()
        {
            m_ToolTipMgr.HideToolTip();
        }

        public ViewInfo GetActiveView()
        {
            ViewInfo ret = null;
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { ret = this.DoGetActiveView(); }));
            }
            else
            {
                ret = this.DoGetActiveView();
            }

            return ret;
        }

        /// <summary>
        /// Looks only at the frame-level active pane, unlike GetFocusedView, which can descend into
        /// a view's nested panes.
        /// </summary>
        private ViewInfo DoGetActiveView()
        {
            if (m_DockMgr.ActivePane != null)
            {
                return PaneHelpers.ViewWrapperFromPane(m_DockMgr.ActivePane).View;
            }

            return null;
        }

        public void SizeToContent()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoSizeToContent(); }));
            }
            else
            {
                this.DoSizeToContent();
            }
        }

        /// <summary>
        /// Starts from 300 by 50, adds the button row's height in dialog mode, then adds the
        /// content width and height of every displayed view whose pane sits in the fill area.
        /// Example: one such view reporting 400 by 300 gives a 700 by 350 frame; two fill views add
        /// both sizes rather than the larger one.
        /// </summary>
        private void DoSizeToContent()
        {
            Rectangle rect;
            int width = 300;
            int height = 50;

            if (this.ActAsDlg)
            {
                height += m_ButtonPanel.Height;
            }

            foreach (ViewInfo view in m_Views)
            {
                // The conditions are tested left to right, so SizeToContent runs for every
                // displayed view before its pane is checked.
                if (view.Displayed && view.WrappingView.SizeToContent(out rect) != 0 && view.WrappingView.Pane != null && view.WrappingView.Pane.DockAreaPane.IsFillPane)
                {
                    width += rect.Width;
                    height += rect.Height;
                }
            }

            this.Size = new Size(width, height);
        }

        public void ShowWindowNavigator()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { m_DockMgr.ShowNavigator(); }));
            }
            else
            {
                m_DockMgr.ShowNavigator();
            }
        }

        public void ShowPopup(Point location)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoShowPopup(location); }));
            }
            else
            {
                this.DoShowPopup(location);
            }
        }

        /// <summary>
        /// The popup is shown only while the mswPopup tool exists and holds at least one tool.
        /// </summary>
        private void DoShowPopup(Point location)
        {
            if (m_ToolbarMgr.Tools.IndexOf("mswPopup") != -1)
            {
                if ((m_ToolbarMgr.Tools["mswPopup"] as PopupMenuTool).Tools.Count == 0)
                {
                    return;
                }

                m_ToolbarMgr.ShowPopup("mswPopup", this, location);
            }
        }

        public bool IsMenuShown()
        {
            PopupMenuTool openMenu = null;
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { openMenu = this.GetOpenMenu(); }));
            }
            else
            {
                openMenu = this.GetOpenMenu();
            }

            return openMenu != null;
        }

        public void CloseMenus()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoCloseMenus(); }));
            }
            else
            {
                this.DoCloseMenus();
            }
        }

        /// <summary>
        /// Raises ItemClicked with -1 before closing the frame's open menu, then asks every view
        /// wrapper to close its own menus.
        /// </summary>
        private void DoCloseMenus()
        {
            PopupMenuTool menu = this.GetOpenMenu();
            if (menu != null)
            {
                this.SendEvent(this.ItemClicked, this, new ItemClickedArgs(-1));
                menu.ClosePopup();
            }

            foreach (ViewInfo view in m_Views)
            {
                if (view.WrappingView != null)
                {
                    view.WrappingView.DoCloseMenus();
                }
            }
        }

        public bool IsCurrentView(ViewInfo view)
        {
            return false;
        }

        /// <summary>
        /// The out value is staged in a local for the same reason as in Serialize; the match itself
        /// is decided by ViewInfo.FindView on the view ID.
        /// </summary>
        public bool FindView(mxTypes.mxViewID viewID, out ViewInfo view)
        {
            bool ret = false;
            if (this.InvokeRequired)
            {
                ViewInfo viewTmp = null;
                this.Invoke(new MethodInvoker(delegate() { ret = this.DoFindView(viewID, out viewTmp); }));
                view = viewTmp;
            }
            else
            {
                ret = this.DoFindView(viewID, out view);
            }
            
            return ret;
        }

        private bool DoFindView(mxTypes.mxViewID viewID, out ViewInfo view)
        {
            return ViewInfo.FindView(this.Views, viewID, out view);
        }

        public void SetViews(List<ViewInfo> _views)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoSetViews(_views, false); }));
            }
            else
            {
                this.DoSetViews(_views, false);
            }
        }

        public void SetViews(List<ViewInfo> _views, bool clear)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoSetViews(_views, clear); }));
            }
            else
            {
                this.DoSetViews(_views, clear);
            }
        }

        /// <summary>
        /// Merges the caller's list into m_Views. With clear every current view is removed;
        /// otherwise a current view whose ID appears in the new list keeps its own object and takes
        /// the new data through UpdateView, and one whose ID is absent is removed. What remains of
        /// the copied list is new and gets added. Example: current [A, B] and new [B2, C] with B2
        /// carrying B's ID: A is removed, B is updated from B2, C is added.
        /// </summary>
        private void DoSetViews(List<ViewInfo> _views, bool clear)
        {
            this.PushState(MSWFrameState.updating);

            List<ViewInfo> removedViews = new List<ViewInfo>();
            List<ViewInfo> views = new List<ViewInfo>();
            // Working on a copy leaves the caller's list intact for the index lookups further
            // down.
            views.AddRange(_views);

            if (clear)
            {
                removedViews.AddRange(m_Views.ToArray());
            }
            else
            {
                foreach (ViewInfo view in m_Views)
                {
                    ViewInfo viewTmp;
                    if (!ViewInfo.FindView(views, view.ViewID, out viewTmp))
                    {
                        removedViews.Add(view);
                    }
                    else
                    {
                        view.UpdateView(viewTmp);
                        views.Remove(viewTmp);
                    } 
                }
            }

            // Removals run before any addition, so AddView's search for an existing pane no longer
            // finds the panes of views removed here.
            foreach (ViewInfo view in removedViews)
            {
                this.RemoveView(view, false);
            }

            foreach (ViewInfo view in views)
            {
                this.AddView(view);
                view.WrappingView.UpdateViews();

                // A new MDI tab lands at the end; it is moved in front of the leftmost tab whose
                // view comes later in the caller's list. Example: list [N, A, B] with tabs A at 0
                // and B at 1 and N added at 2: the smallest later index is 0, so N moves to 0.
                MdiTab tab = MdiTabFromViewID(view.ViewID.ToString());
                if (tab != null)
                {
                    int index = tab.Index;
                    for (int ii = _views.IndexOf(view) + 1; ii < _views.Count; ++ii)
                    {
                        MdiTab tmpTab = MdiTabFromViewID(_views[ii].ViewID.ToString());
                        if (tmpTab != null)
                        {
                            index = Math.Min(index, tmpTab.Index);
                        }
                    }

                    if (index != tab.Index)
                    {
                        tab.MoveToGroup(m_MDIMgr.TabGroups[0], index);
                    }
                }
            }

            // This pop may load a parked layout when it is the last state above the default.
            this.PopState();

            return;
        }

        public void TakeFocus()
        {
        }

        public void UpdateViewOptions(ViewInfo view, bool canClose, bool canFloat, bool canPin)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoUpdateViewOptions(view, canClose, canFloat, canPin); }));
            }
            else
            {
                this.DoUpdateViewOptions(view, canClose, canFloat, canPin);
            }
        }

        /// <summary>
        /// Setting the three options touches the view's CanClose, CanFloat and CanPin, whose change
        /// events the AddView handlers turn into pane settings.
        /// </summary>
        private void DoUpdateViewOptions(ViewInfo view, bool canClose, bool canFloat, bool canPin)
        {
            view.CanClose = canClose;
            view.CanFloat = canFloat;
            view.CanPin = canPin;
            view.UserSetViewOptions = true;

            if(!m_MDIMgr.IsUpdating)
            {
                m_MDIMgr.EndUpdate();
            }
        }

        public void SetStatusbarText(int index, String text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate() { this.DoSetStatusbarText(index, text); }));
            }
            else
            {
                this.DoSetStatusbarText(index, text);
            }
        }

        /// <summary>
        /// Grows the status bar with empty springing panels until the index exists. Example: one
        /// panel and index 3 give missing = 3, so three panels are added and the fourth receives
        /// the text.
        /// </summary>
        private void DoSetStatusbarText(int index, String text)
        {
            int count = m_StatusBar.Panels.Count;

            if (index >= count)
            {
                for (int missing = index - count + 1, added = 0; added < missing; ++added)
                {
                    UltraStatusPanel panel = new UltraStatusPanel();
                    panel.SizingMode = PanelSizingMode.Spring;
                    panel.Text = "";
                    m_StatusBar.Panels.Add(panel);
                }
            }

            m_StatusBar.Panels[index].Text = text;
        }

        #endregion Pane Functions

        #region Form Overridden Functions

        protected override void OnMdiChildActivate(EventArgs e)
        {
            base.OnMdiChildActivate(e);
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            return base.PreProcessMessage(ref msg);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
        }

        /// <summary>
        /// The handle is registered before the base raises HandleCreated, so handlers can already
        /// find the frame with GetFrame; Dictionary.Add throws if the same handle is already
        /// registered.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            lock (s_FrameMap)
                s_FrameMap.Add(this.Handle, this);

            base.OnHandleCreated(e);

            // The Subclasser attaches to the same handle and passes every message on unchanged.
            m_Subclasser = new Subclasser(this);
        }

        /// <summary>
        /// Detaches the handlers attached in the constructor and in DebugInit, including
        /// DebugInit's subscriptions on the frame's own events, clears every toolbar and tool and
        /// unregisters the handle; removing a handler that was never added does nothing.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            m_DockMgr.PaneDisplayed -= new PaneDisplayedEventHandler(m_DockMgr_PaneDisplayed);
            m_DockMgr.PaneHidden -= new PaneHiddenEventHandler(m_DockMgr_PaneHidden);
            m_DockMgr.BeforeToggleDockState -= new CancelablePaneEventHandler(m_DockMgr_BeforeToggleDockState);
            m_DockMgr.AfterDockChange -= new PaneEventHandler(m_DockMgr_AfterDockChange);
            m_DockMgr.PropertyChanged -= new Infragistics.Win.PropertyChangedEventHandler(m_DockMgr_PropertyChanged);
            m_DockMgr.InitializePane -= new InitializePaneEventHandler(m_DockMgr_InitializePane);

            m_DockMgr.PaneActivate -= new ControlPaneEventHandler(m_DockMgr_PaneActivate);
            m_DockMgr.PaneDeactivate -= new ControlPaneEventHandler(m_DockMgr_PaneDeactivate);
            m_DockMgr.BeforePaneButtonClick -= new CancelablePaneButtonEventHandler(m_DockMgr_BeforePaneButtonClick);
            m_DockMgr.BeforeNavigatorDisplayed -= new BeforeNavigatorDisplayedHandler(m_DockMgr_BeforeNavigatorDisplayed);
            m_DockMgr.InitializeNavigatorItemDescription -= new InitializeNavigatorItemDescriptionHandler(m_DockMgr_InitializeNavigatorItemDescription);
            m_DockMgr.BeforeDockChange -= new BeforeDockChangeEventHandler(m_DockMgr_BeforeDockChange);
            m_DockMgr.BeforeDockChangeStart -= new CancelablePaneEventHandler(m_DockMgr_BeforeDockChangeStart);

            m_MDIMgr.TabSelecting -= new CancelableMdiTabEventHandler(m_MDIMgr_TabSelecting);
            m_MDIMgr.TabSelected -= new MdiTabEventHandler(m_MDIMgr_TabSelected);
            m_MDIMgr.InitializeTab -= new MdiTabEventHandler(m_MDIMgr_InitializeTab);
            m_MDIMgr.TabClosing -= new CancelableMdiTabEventHandler(m_MDIMgr_TabClosing);
            m_MDIMgr.TabMoving -= new MdiTabMovingEventHandler(m_MDIMgr_TabMoving);
            m_MDIMgr.InitializeTabGroup -= new MdiTabGroupEventHandler(m_MDIMgr_InitializeTabGroup);
            m_MDIMgr.InitializeContextMenu -= new MdiTabContextMenuEventHandler(m_MDIMgr_InitializeContextMenu);

            m_ToolbarMgr.AfterToolActivate -= new ToolEventHandler(m_ToolbarMgr_AfterToolActivate);
            m_ToolbarMgr.AfterToolDeactivate -= new ToolEventHandler(m_ToolbarMgr_AfterToolDeactivate);

            m_ToolStrip.UpdateToolInfo -= new EventHandler(this.Toolbar_UpdateToolInfo);
            m_MenuStrip.UpdateToolInfo -= new System.EventHandler(this.Toolbar_UpdateToolInfo);

            m_ToolbarMgr.ToolClick -= new ToolClickEventHandler(this.ToolClicked);
            m_ToolbarMgr.ToolValueChanged -= new ToolEventHandler(this.ToolValueChanged);
            m_ToolbarMgr.AfterToolCloseup -= new ToolDropdownEventHandler(this.m_ToolbarMgr_AfterToolCloseup);

            m_ButtonPanel.ButtonClicked -= new ItemClickedHandler(m_ButtonPanel_ButtonClicked);
            this.ItemClicked -= new ItemClickedHandler(this.ToolStrip_ItemClicked);

            m_Timer.Tick -= new EventHandler(this.m_Timer_Tick);

            this.ViewRequested -= new ViewEventHandler(this.ChildView_ViewRequested);
            this.ViewDeactivating -= new CancelableViewEventHandler(this.MSWFrame_ViewDeactivating);
            this.VisiblePanesChanged -= new EventHandler(this.MSWFrame_VisiblePanesChanged);

            // Only the five view events are detached here; the hover handler on each wrapper is
            // removed in RemoveView.
            foreach (ViewInfo view in m_Views)
            {
                view.DisplayedChanged -= new EventHandler(view_DisplayedChanged);
                view.ViewStateChanged -= new EventHandler(view_ViewStateChanged);
                view.CanCloseChanged -= new EventHandler(view_CanCloseChanged);
                view.CanFloatChanged -= new EventHandler(view_CanFloatChanged);
                view.CanPinChanged -= new EventHandler(view_CanPinChanged);
            }

            foreach (UltraToolbar toolbar in m_ToolbarMgr.Toolbars)
            {
                toolbar.Tools.Clear();
            }
            m_ToolbarMgr.Tools.Clear();
            m_ToolbarMgr.Toolbars.Clear();

            RemoveFrame(this.Handle);

            base.OnHandleDestroyed(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
        }

        /// <summary>
        /// The getter returns the pane popup menu whatever value was set.
        /// </summary>
        public override ContextMenu ContextMenu
        {
            get
            {
                return m_PanePopupMenu;
            }
            set
            {
                base.ContextMenu = value;
            }
        }

        /// <summary>
        /// The demo popup is built only after DebugInit has filled m_DbgViews; the Begin/EndChanges
        /// pair rebuilds the popup strip before ShowPopup gets the mouse point in screen
        /// coordinates.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (m_DbgViews.Count > 0)
            {
                this.BeginChanges(BeginChangeType.popupMenu);
                this.PopupStrip.Add(new ToolInfo("Disable/Enable Frame", "Tooltip for Add",
                        true, 3, 3, 0, ToolType.button, true, false, ""));
                this.PopupStrip.Add(new ToolInfo("Maximize", "Tooltip for Add",
                        true, 12, 12, 0, ToolType.button, true, false, ""));
                this.PopupStrip.AddSeparator("", 0);
                this.PopupStrip.Add(new ToolInfo("Pull Right", "Tooltip for Add",
                        false, 13, 13, 0, ToolType.popupMenu, true, false, ""));
                this.PopupStrip.Add(new ToolInfo("Second pull", "Tooltip for Add",
                        false, 14, 14, 0, ToolType.popupMenu, true, false, ""));
                this.PopupStrip.Add(new ToolInfo("Toolbar.Visible", "Tooltip for Add",
                        false, 15, 15, 0, ToolType.button, true, false, "13"));
                this.PopupStrip.Add(new ToolInfo("Embed button", "Tooltip for Add",
                        false, 16, 16, 0, ToolType.button, true, false, "14"));
                this.PopupStrip.Add(new ToolInfo("Empty", "Tooltip for Add",
                        false, 19, 19, 0, ToolType.button, true, false, "14"));
                this.PopupStrip.Add(new ToolInfo("Empty pull", "Tooltip for Add",
                        false, 17, 17, 0, ToolType.popupMenu, true, false, ""));
                this.EndChanges(BeginChangeType.popupMenu);
                this.ShowPopup(this.PointToScreen(e.Location));
            }
        }

        /// <summary>
        /// Pops the loading state pushed by the constructor; as only it sits above the default,
        /// PopState reapplies tab selections and loads any parked layout before the first poll
        /// runs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.PopState();
            this.UpdateAllViewsDisplayed();

            base.OnLoad(e);
        }

        /// <summary>
        /// PreDisplayForm goes through Helpers.SendEvent rather than the frame's SendEvent, so it
        /// fires even while the frame is still loading.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            Helpers.SendEvent(this.PreDisplayForm, this, EventArgs.Empty);
            base.SetVisibleCore(value);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Polling stops and the form hides first; Cancel is forced to false, so a cancel set
        /// earlier is dropped before the base raises Closing.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            m_Timer.Stop();
            this.Visible = false;
            e.Cancel = false;
            base.OnClosing(e);
        }

        #endregion Form Overriden Functions

        #region Testing

        /// <summary>
        /// Test setup: hooks demo handlers, copies the debug images into the global list and
        /// switches the managers to the debug list, creates five or six views, with the left pane
        /// only outside dialog mode, and fills the tool and menu strips inside one Begin/EndChanges
        /// pair.
        /// </summary>
        public void DebugInit()
        {
            this.ViewRequested += new ViewEventHandler(this.ChildView_ViewRequested);
            this.ViewDeactivating += new CancelableViewEventHandler(this.MSWFrame_ViewDeactivating);
            this.VisiblePanesChanged += new EventHandler(this.MSWFrame_VisiblePanesChanged);

            foreach (Image image in m_DebugImageList.Images)
            {
                NationalInstruments.SignalExpress.Shared.SharedImageList.GlobalImageList.Images.Add(image);
            }
            m_DockMgr.ImageList = m_DebugImageList;
            m_ToolbarMgr.ImageListSmall = m_DebugImageList;
            m_MDIMgr.ImageList = m_DebugImageList;


            ViewInfo view;

            view = this.CreateNewView(ViewInfo.mxViewType.mxViewRightPane);
            this.m_DbgViews.Add(view);

            view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
            this.m_DbgViews.Add(view);

            view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
            this.m_DbgViews.Add(view);

            view = this.CreateNewView(ViewInfo.mxViewType.mxViewTop);
            view.ShowCaption = false;
            this.m_DbgViews.Add(view);

            if(!this.ActAsDlg)
            {
                view = this.CreateNewView(ViewInfo.mxViewType.mxViewLeftPane);
                this.m_DbgViews.Add(view);
            }

            view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
            this.m_DbgViews.Add(view);

            this.SetViews(this.m_DbgViews);
            
            // These options change after SetViews has placed the view, so they reach its pane
            // through the Can*Changed handlers rather than through AddView.
            view.CanClose = false;
            view.CanFloat = false;
            view.CanPin = false;

            this.BeginChanges(BeginChangeType.toolbar);
            // ItemClicked is hooked inside the change bracket; OnHandleDestroyed removes the
            // handler.
            this.ItemClicked += new ItemClickedHandler(this.ToolStrip_ItemClicked);
            ToolInfo tool;
            tool = new ToolInfo("Add View", "Tooltip for Add", false, 1, 1, 0, ToolType.button, true, false, "");
            this.ToolStrip.Add(tool);
            this.ToolStrip.Add(new ToolInfo("Add Left View", "Tooltip for Add",
                    false, 2, 2, 0, ToolType.button, true, false, ""));
            this.ToolStrip.Add(new ToolInfo("Add Container View", "Tooltip for Add",
                    false, 48, 48, 0, ToolType.button, true, false, ""));
            this.ToolStrip.Add(new ToolInfo("Add Floating View", "Tooltip for Add",
                   false, 52, 52, 0, ToolType.button, true, false, ""));
            this.ToolStrip.AddSeparator("", 0);
            this.ToolStrip.Add(new ToolInfo("Layout", "Tooltip for Add",
                    false, 4, 4, 0, ToolType.popupMenu, true, false, ""));
            this.ToolStrip.Add(new ToolInfo("Save Layout", "Tooltip for Add",
                    false, 5, 5, 0, ToolType.button, true, false, "4"));
            this.ToolStrip.Add(new ToolInfo("Load Layout", "Tooltip for Add",
                    false, 6, 6, 0, ToolType.button, true, false, "4"));
            this.ToolStrip.Add(new ToolInfo("Save Default Layout", "Tooltip for Add",
                    false, 27, 27, 0, ToolType.button, true, false, "4"));
            this.ToolStrip.Add(new ToolInfo("Load Default Layout", "Tooltip for Add",
                    false, 28, 28, 0, ToolType.button, true, false, "4"));
            this.ToolStrip.Add(new ToolInfo("ActAsDlg", "Tooltip for Add",
                    false, 26, 26, 0, ToolType.button, true, false, ""));
            this.ToolStrip.Add(new ToolInfo("Show Navigator", "Tooltip for Add",
                    false, 29, 29, 0, ToolType.button, true, false, ""));
            this.ToolStrip.Add(new ToolInfo("View: ", "Tooltip for Add",
                    false, 30, 30, 0, ToolType.comboBox, true, false, ""));
            this.ToolStrip.Add(new ToolInfo("Combo Option 1", "Tooltip for Add",
                    false, 31, 31, 0, ToolType.button, true, false, "30"));
            ToolInfo info;
            info = new ToolInfo("Combo Option 2", "Tooltip for Add",
                    false, 32, 32, 0, ToolType.button, true, false, "30");
            info.Selected = true;
            this.ToolStrip.Add(info);
            this.ToolStrip.Add(new ToolInfo("Close", "Tooltip for close",
                    false, 2, 41, 0, ToolType.button, true, false, ""));
            tool = new ToolInfo("OK", "", false, 24, 24, 0, ToolType.button, true, false, "");
            tool.DialogButton = true;
            this.ToolStrip.Add(tool);
            tool = new ToolInfo("Cancel", "Tooltip for Add",
                    false, 25, 25, 0, ToolType.button, true, false, "");
            tool.DialogButton = true;
            this.ToolStrip.Add(tool);

            this.MenuStrip.Add(new ToolInfo("File", "File tooltip", false, -1, 10, 0,
                ToolType.popupMenu, true, false, ""));
            tool = new ToolInfo("New Window\tCtrl+N", "win",
                    false, 18, 18, 0, ToolType.button, true, false, "10");
            this.MenuStrip.Add(tool);
            this.MenuStrip.Add(new ToolInfo("Remove View", "Tooltip for Remove",
                    false, 7, 7, 0, ToolType.button, true, false, "10"));
            this.MenuStrip.AddSeparator("10", 0);
            this.MenuStrip.Add(new ToolInfo("Hide View", "Tooltip for Hide",
                    false, 8, 8, 0, ToolType.button, true, false, "10"));
            this.MenuStrip.Add(new ToolInfo("Show View", "Tooltip for Hide",
                    false, 9, 9, 0, ToolType.button, true, false, "10"));
            this.MenuStrip.Add(new ToolInfo("Print Screen", "Tooltip for Hide",
                    false, 54, 54, 0, ToolType.button, true, false, "10"));
            this.MenuStrip.Add(new ToolInfo("Print tab", "Tooltip for Hide",
                    false, 55, 55, 0, ToolType.button, true, false, "10"));
            this.MenuStrip.Add(new ToolInfo("&File", "File tooltip", false, -1, 999, 0,
                ToolType.popupMenu, true, false, ""));
            this.MenuStrip.Add(new ToolInfo("Edit", "Edit tooltip", false, -1, 11, 0,
                ToolType.popupMenu, true, false, ""));
            this.MenuStrip.Add(new ToolInfo("Toolbar", "toolbar tooltip", false, -1, 20, -1,
                ToolType.popupMenu, true, false, "11"));
            this.MenuStrip.Add(new ToolInfo("Show Toolbar", "toolbar tooltip", false, -1, 21, 0,
                ToolType.button, true, false, "20"));
            this.MenuStrip.Add(new ToolInfo("Hide Toolbar", "toolbar tooltip", false, -1, 22, 0,
                ToolType.button, true, false, "20"));
            this.MenuStrip.Add(new ToolInfo("Operator", "", false, -1, 40, -1,
                ToolType.button, true, false, "11"));
            this.MenuStrip.Add(new ToolInfo("SetStatusbarText", "", false, -1, 50, -1,
                ToolType.button, true, false, "11"));
            this.MenuStrip.Add(new ToolInfo("ClearStatusbarText", "", false, -1, 51, -1,
                ToolType.button, true, false, "11"));
            this.EndChanges(BeginChangeType.toolbar);

            this.Text = "The test app";

            this.HoverViewChanged += new ViewEventHandler(MSWFrame_HoverViewChanged);
        }

        void MSWFrame_HoverViewChanged(object sender, EventArgsWithView args)
        {
        }

        internal void ViewWrapper_MouseActivate(object sender, EventArgs empty)
        {
            this.DoCloseMenus();
        }

        void MSWFrame_VisiblePanesChanged(object sender, EventArgs e)
        {
        }

        void MSWFrame_ViewDeactivating(object sender, CancelableEventArgsWithView args)
        {
        }

        /// <summary>
        /// Answers window requests for test views only: a text box is created, kept in m_Ctrls, and
        /// its handle stored as HWnd, which stops further requests for that view; container views
        /// also get a subview submenu on their own tool strip.
        /// </summary>
        private void ChildView_ViewRequested(object sender, EventArgsWithView args)
        {
            if (args.View.ViewID.viewID == m_Guid)
            {
                MyText ctrl = new MyText();
                ctrl.Text = args.View.Name;
                ctrl.BackColor = SystemColors.ControlDark;
                ctrl.Name = ctrl.Text;
                ctrl.Multiline = true;
                m_Ctrls.Add(ctrl);

                // Once HWnd is nonzero, CheckViewNeeded no longer raises ViewRequested for this
                // view.
                args.View.HWnd = (int)ctrl.Handle;

                if (args.View.IsContainer)
                {
                    args.View.WrappingView.BeginChanges(BeginChangeType.toolbar);
                    args.View.WrappingView.ToolStrip.Add(new ToolInfo("Add SubView", "",
                            false, -1, 41, -1, ToolType.popupMenu, true, false, ""));
                    args.View.WrappingView.ToolStrip.Add(new ToolInfo("Add Before", "",
                            false, -1, 42, -1, ToolType.button, true, false, "41"));
                    args.View.WrappingView.ToolStrip.Add(new ToolInfo("Add After", "",
                            false, -1, 43, -1, ToolType.button, true, false, "41"));
                    args.View.WrappingView.ToolStrip.Add(new ToolInfo("Add first", "",
                            false, -1, 44, -1, ToolType.button, true, false, "41"));
                    args.View.WrappingView.ToolStrip.Add(new ToolInfo("Add last", "",
                            false, -1, 45, -1, ToolType.button, true, false, "41"));
                    args.View.WrappingView.ToolStrip.Add(new ToolInfo("Add fixed", "",
                            false, -1, 46, -1, ToolType.button, true, false, "41"));
                    args.View.WrappingView.ToolStrip.Add(new ToolInfo("Add right", "",
                            false, -1, 47, -1, ToolType.button, true, false, "41"));
                    args.View.WrappingView.ToolStrip.Add(new ToolInfo("Replace selected", "",
                            false, -1, 49, -1, ToolType.button, true, false, "41"));
                    args.View.WrappingView.ToolStrip.Add(new ToolInfo("Test Focus", "",
                            false, -1, 53, -1, ToolType.button, true, false, ""));
                    args.View.WrappingView.EndChanges(BeginChangeType.toolbar);
                }
            }
        }

        /// <summary>
        /// Dispatches demo commands by number; numbers without a case fall through and do nothing.
        /// </summary>
        private void ToolStrip_ItemClicked(object sender, ItemClickedArgs args)
        {
            switch (args.Command)
            {
                case 1:		// toolbar->AddView
                    {
                        ViewInfo view;

                        // The view inserted at index 0 comes before every existing view in the
                        // list, so DoSetViews moves its tab to the front, while the one appended
                        // at the end stays last.
                        view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        this.m_DbgViews.Insert(0, view);

                        view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        this.m_DbgViews.Add(view);

                        this.SetViews(this.m_DbgViews);

                        break;
                    }
                case 2:		// toolbar->AddViewLeft
                    {
                        ViewInfo view = this.CreateNewView(ViewInfo.mxViewType.mxViewLeftPane);
                        this.m_DbgViews.Add(view);
                        this.SetViews(this.m_DbgViews);

                        break;
                    }
                // Disables the frame and both managers through the Enabled override before adding
                // two more tabs.
                case 3:
                    {
                        this.Enabled = false;
                        ViewInfo view;

                        view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        this.m_DbgViews.Add(view);

                        view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        this.m_DbgViews.Add(view);

                        this.SetViews(this.m_DbgViews);

                        break;
                    }
                // Save and load use one fixed file; command 28 loads that same file through
                // LoadDefaultLayout.
                case 5:
                    {
                        byte[] bytes;
                        this.Serialize(out bytes);

                        File.WriteAllBytes(@"C:\layout.tmp", bytes);
                        break;
                    }
                case 6:
                    {
                        byte[] bytes = File.ReadAllBytes(@"C:\layout.tmp");
                        this.Deserialize(bytes);
                        break;
                    }
                case 7:
                    {
                        // RemoveAt(0) throws ArgumentOutOfRangeException once the debug list is
                        // empty.
                        this.m_DbgViews.RemoveAt(0);
                        this.SetViews(this.m_DbgViews);
                        break;
                    }
                case 8:
                    {
                        this.HideView(this.m_DbgViews[0]);
                        break;
                    }
                case 9:
                    {
                        this.ShowView(this.m_DbgViews[0], true /*activate*/ );
                        break;
                    }
                case 12:
                    {
                        this.WindowState = FormWindowState.Maximized;
                        break;
                    }
                case 15:
                    {
                        m_ToolbarMgr.Toolbars["m_ToolStrip"].Visible = !m_ToolbarMgr.Toolbars["m_ToolStrip"].Visible;
                        break;
                    }
                case 16:
                    {
                        this.m_DbgViews[0].WrappingView.BeginChanges(BeginChangeType.toolbar);
                        this.m_DbgViews[0].WrappingView.ToolStrip.Add(new ToolInfo("Test", "Test tip",
                                false, 11, 17, 0, ToolType.button, true, false, ""));
                        this.m_DbgViews[0].WrappingView.EndChanges(BeginChangeType.toolbar);
                        break;
                    }
                case 18:	// [file]New Window
                    {
                        MSWFrame newFrame = new MSWFrame();
                        newFrame.DebugInit();
                        newFrame.Show();

                        break;
                    }
                case 21:	// Show Toolbar
                    {
                        this.ShowToolbar(true, new mxTypes.mxViewID());
                        break;
                    }
                case 22:
                    {
                        this.ShowToolbar(false, new mxTypes.mxViewID());
                        break;
                    }
                // ActAsDlg is set before DebugInit, so the switch happens while the new frame has
                // no MDI children, as the assertion in the setter requires.
                case 26:	// toolbar->ShowActAsDlg
                    {
                        MSWFrame dlg = new MSWFrame();
                        dlg.ActAsDlg = true;

                        dlg.DebugInit();

                        dlg.ShowDialog(this);

                        break;
                    }
                case 27:
                    {
                        this.SaveDefaultLayout("");
                        break;
                    }
                case 28:
                    {
                        this.LoadDefaultLayout(@"C:\layout.tmp");
                        break;
                    }
                case 29:
                    {
                        this.ShowWindowNavigator();
                        break;
                    }
                case 40:
                    {
                        this.m_DockMgr.DefaultPaneSettings.AllowClose = DefaultableBoolean.False;
                        break;
                    }
                case 41:
                    {
                        this.Close();
                        break;
                    }
                // Before, fixed, right and replace find the innermost active pane through
                // RecurseGetActivePane; after, first and last use the frame's active pane.
                case 42:
                    {
                        mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(this.RecurseGetActivePane());

                        ViewInfo view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        view.ShowCaption = true;

                        wrapper.AddSubView(view, wrapper.View, PaneHelpers.wPanePosition.Previous, -1, true, false);

                        break;
                    }
                case 43:
                    {
                        mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(this.m_DockMgr.ActivePane);

                        ViewInfo view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        view.ShowCaption = true;

                        wrapper.AddSubView(view, wrapper.View, PaneHelpers.wPanePosition.Next, -1, true, false);

                        break;
                    }
                case 44:
                    {
                        mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(this.m_DockMgr.ActivePane);

                        ViewInfo view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        view.ShowCaption = true;

                        wrapper.AddSubView(view, null, PaneHelpers.wPanePosition.First, -1, true, false);

                        break;
                    }
                case 45:
                    {
                        mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(this.m_DockMgr.ActivePane);
                        ViewInfo view;

                        view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        view.ShowCaption = true;

                        wrapper.AddSubView(view, null, PaneHelpers.wPanePosition.Last, -1, true, false);

                        break;
                    }
                case 46:
                    {
                        mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(this.RecurseGetActivePane());

                        ViewInfo view = this.CreateNewView(ViewInfo.mxViewType.mxViewBottom);
                        view.ShowCaption = false;

                        wrapper.AddSubView(view, null, PaneHelpers.wPanePosition.Last, 50, false, true);
                        break;
                    }
                case 47:
                    {
                        mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(this.RecurseGetActivePane());

                        ViewInfo view = this.CreateNewView(ViewInfo.mxViewType.mxViewRightPane);
                        view.ShowCaption = false;

                        wrapper.AddSubView(view, null, PaneHelpers.wPanePosition.Last, 30, true, false);

                        break;
                    }
                case 48:
                    {
                        ViewInfo view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);

                        ViewInfo view2 = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        view2.ShowCaption = true;

                        view.SubViews.Add(view2);

                        this.m_DbgViews.Add(view);
                        this.SetViews(this.m_DbgViews);
                        break;
                    }
                // The new view carries the innermost active view's ID in ReplaceViewID and is
                // inserted after the frame's active pane.
                case 49:
                    {
                        mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(this.RecurseGetActivePane());

                        ViewInfo view = this.CreateNewView(ViewInfo.mxViewType.mxViewDocPane);
                        view.ReplaceViewID = wrapper.View.ViewID;
                        view.ShowCaption = true;

                        PaneHelpers.ViewWrapperFromPane(this.m_DockMgr.ActivePane).AddSubView(view, null, PaneHelpers.wPanePosition.Next, -1, true, false);

                        break;
                    }
                case 50:
                    {
                        UltraStatusPanel panel = new UltraStatusPanel();
                        panel.Text = "hello there";
                        panel.SizingMode = PanelSizingMode.Spring;

                        m_StatusBar.Panels.Add(panel);
                        break;
                    }
                case 51:
                    {
                        // Only the third panel, index 2, changes; with fewer panels the loop
                        // changes nothing.
                        int index = 0;
                        foreach (UltraStatusPanel panel in m_StatusBar.Panels)
                        {
                            if (index == 2)
                            {
                                panel.Text = "good-bye";
                            }

                            index++;
                        }
                        break;
                    }
                case 52:
                    {
                        ViewInfo view;

                        view = this.CreateNewView(ViewInfo.mxViewType.mxViewDefaultFloating);
                        view.InitialFloatingRect = new Rectangle(Control.MousePosition, new Size(500, 800));
                        this.m_DbgViews.Add(view);

                        this.SetViews(this.m_DbgViews);

                        break;
                    }
                case 53:
                    {
                        ViewInfo activeView = GetFocusedView(null);
                        ViewInfo activeSubPane = null;

                        String message = "Active Pane: ";
                        if (activeView != null)
                        {
                            message += activeView.Name;
                            activeSubPane = GetFocusedView(activeView);
                            if (activeSubPane != null)
                            {
                                message += "\n\nSubactive Pane: " + activeSubPane.Name;
                            }
                        }

                        MessageBox.Show(message);

                        break;
                    }
                case 54:
                    {
                        this.SaveImage();
                        break;
                    }
                case 55:
                    {
                        this.SaveActiveTabImage();
                        break;
                    }
            }
        }

        /// <summary>
        /// CopyFromScreen copies whatever is on screen within the frame's bounds, so windows
        /// overlapping it are captured too; the bitmap and dialog are disposed after saving.
        /// </summary>
        private void SaveImage()
        {
            Bitmap captureBitmap = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppArgb);
            using (Graphics captureGraphics = Graphics.FromImage(captureBitmap))
            {
                captureGraphics.CopyFromScreen(this.Location, new Point(), this.Size, CopyPixelOperation.SourceCopy);
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = Properties.Resources.IDS_PNG_FILTER;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                captureBitmap.Save(dialog.FileName, ImageFormat.Png);
            }

            dialog.Dispose();
            captureBitmap.Dispose();
        }

        /// <summary>
        /// The active pane's control is captured from its screen origin at the pane's ActualSize;
        /// with no active pane or control nothing happens.
        /// </summary>
        private void SaveActiveTabImage()
        {
            if (m_DockMgr.ActivePane == null || m_DockMgr.ActivePane.Control == null)
            {
                return;
            }

            Control theControl = m_DockMgr.ActivePane.Control;

            Size actualSize = ((DockablePaneBase)m_DockMgr.ActivePane).ActualSize;
            Bitmap captureBitmap = new Bitmap(actualSize.Width, actualSize.Height, PixelFormat.Format32bppArgb);
            using (Graphics captureGraphics = Graphics.FromImage(captureBitmap))
            {
                captureGraphics.CopyFromScreen(theControl.PointToScreen(new Point()), new Point(), actualSize, CopyPixelOperation.SourceCopy);
            }

            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = Properties.Resources.IDS_PNG_FILTER;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                captureBitmap.Save(dialog.FileName, ImageFormat.Png);
            }

            dialog.Dispose();
            captureBitmap.Dispose();
        }

        /// <summary>
        /// Each call takes the current index and increments it. Example: with m_ViewIndex at 0 the
        /// view gets index 0 and name View:0, and the ViewInfo constructor receives 1, the
        /// incremented value.
        /// </summary>
        private ViewInfo CreateNewView(ViewInfo.mxViewType viewType)
        {
            mxTypes.mxViewID viewID = new mxTypes.mxViewID();
            viewID.viewID = m_Guid;
            viewID.index = m_ViewIndex++;

            ViewInfo view = new ViewInfo(viewID, 0L, "View:" + viewID.index.ToString(), (int)m_ViewIndex, viewType);
            view.Description = "Description for: " + view.Name;

            return view;
        }

        #endregion Testing

        /// <summary>
        /// Button row clicks reach ItemClicked like tool clicks do.
        /// </summary>
        void m_ButtonPanel_ButtonClicked(object sender, ItemClickedArgs args)
        {
            SendEvent(ItemClicked, this, args);
        }

        /// <summary>
        /// Navigator descriptions come from the view's Description; an MDI child is looked up
        /// before a pane.
        /// </summary>
        void m_DockMgr_InitializeNavigatorItemDescription(object sender, InitializeNavigatorItemDescriptionEventArgs e)
        {
            mswViewWrapper wrapper = null;

            if (e.MdiChild != null)
            {
                wrapper = PaneHelpers.ViewWrapperFromMDIChild(e.MdiChild);
            }
            else if (e.Pane != null)
            {
                wrapper = PaneHelpers.ViewWrapperFromPane(e.Pane);
            }

            if (wrapper != null)
            {
                e.BodyText = wrapper.View.Description;
            }
        }

        void m_DockMgr_BeforeNavigatorDisplayed(object sender, BeforeNavigatorDisplayedEventArgs e)
        {
        }

        /// <summary>
        /// The dock menu button is cancelled and replaced by ShowPanePopup; the close button raises
        /// ViewClosing and leaves e.Cancel unset, so the dock manager closes the pane itself.
        /// </summary>
        void m_DockMgr_BeforePaneButtonClick(object sender, CancelablePaneButtonEventArgs e)
        {
            if (e.Button == PaneButton.Menu)
            {
                e.Cancel = true;
                mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(e.Pane);
                this.ShowPanePopup(wrapper);
            }
            else if (e.Button == PaneButton.Close)
            {
                mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(e.Pane);

                this.SendEvent(this.ViewClosing, this, new CancelableEventArgsWithView(wrapper.View));
            }
        }

        void m_DockMgr_PaneDeactivate(object sender, ControlPaneEventArgs e)
        {
        }

        void m_DockMgr_PaneActivate(object sender, ControlPaneEventArgs e)
        {
        }

        void m_ToolbarMgr_AfterToolDeactivate(object sender, ToolEventArgs e)
        {
        }

        void m_ToolbarMgr_AfterToolActivate(object sender, ToolEventArgs e)
        {
        }

        /// <summary>
        /// A view that becomes displayed has its window requested before ViewActivated is raised;
        /// either way VisiblePanesChanged is queued for the end of the next poll.
        /// </summary>
        internal void view_DisplayedChanged(object sender, EventArgs e)
        {
            ViewInfo view = sender as ViewInfo;

            if (view.Displayed)
            {
                this.CheckViewNeeded(view);
                this.SendEvent(this.ViewActivated, this, new EventArgsWithView(view));
            }
            else
            {
                this.SendEvent(this.ViewDeactivated, this, new EventArgsWithView(view));
            }

            m_VisiblePanesChanged = true;
        }

        internal void view_ViewStateChanged(object sender, EventArgs e)
        {
            ViewInfo view = sender as ViewInfo;

            this.SendEvent(this.ViewStateChanged, this, new EventArgsWithView(view));

            m_VisiblePanesChanged = true;
        }

        /// <summary>
        /// The menu handlers push batchOperation so the Do* calls inside skip polling. Clearing
        /// LastSelectedTab makes GetLastSelectedTab return null, so when the pop leaves only the
        /// default, UpdateSelectedMDITab selects the first tab of the group.
        /// </summary>
        private void OnDockItem(object sender, EventArgs empty)
        {
            this.PushState(MSWFrameState.batchOperation);

            ViewInfo view = m_PanePopupMenu.Tag as ViewInfo;
            if (view == null)
            {
                MessageSink.Sink.DebugFail(this, "Must have valid view for menu handler.");
                return;
            }

            if (m_MDIMgr.ActiveTab != null && m_MDIMgr.ActiveTab.TabGroup != null && (m_MDIMgr.ActiveTab.TabGroup.Tag) is MDITabGroupInfo)
            {
                ((MDITabGroupInfo)m_MDIMgr.ActiveTab.TabGroup.Tag).LastSelectedTab = null;
            }

            this.DockView(view);
            this.PopState();
        }

        /// <summary>
        /// The wrapper floats the pane directly; the AfterDockChange refresh returns at once inside
        /// the batch, so view state catches up on a later poll.
        /// </summary>
        private void OnFloatItem(object sender, EventArgs empty)
        {
            this.PushState(MSWFrameState.batchOperation);

            ViewInfo view = m_PanePopupMenu.Tag as ViewInfo;
            if (view == null)
            {
                MessageSink.Sink.DebugFail(this, "Must have valid view for menu handler.");
                return;
            }
            if (m_MDIMgr.ActiveTab != null && m_MDIMgr.ActiveTab.TabGroup != null && (m_MDIMgr.ActiveTab.TabGroup.Tag) is MDITabGroupInfo)
            {
                ((MDITabGroupInfo)m_MDIMgr.ActiveTab.TabGroup.Tag).LastSelectedTab = null;
            }

            view.WrappingView.FloatPane();
            this.PopState();
        }

        /// <summary>
        /// A pinned pane is auto-hidden only if no ViewDeactivating handler cancels; an unpinned
        /// pane is pinned without asking.
        /// </summary>
        private void OnAutoHide(object sender, EventArgs empty)
        {
            this.PushState(MSWFrameState.batchOperation);

            ViewInfo view = m_PanePopupMenu.Tag as ViewInfo;
            if (view == null)
            {
                MessageSink.Sink.DebugFail(this, "Must have valid view for menu handler.");
                return;
            }

            if (view.WrappingView.Pane.Pinned)
            {
                CancelableEventArgsWithView args = new CancelableEventArgsWithView(view);
                this.SendEvent(this.ViewDeactivating, this, args);

                if (!args.Cancel)
                {
                    this.AutoHideView(view);
                }
            }
            else
            {
                this.PinView(view);
            }
            this.PopState();
        }

        /// <summary>
        /// Hiding depends only on the ViewDeactivating args; ViewClosing gets a separate args
        /// object that is not checked.
        /// </summary>
        private void OnCloseItem(object sender, EventArgs empty)
        {
            this.PushState(MSWFrameState.batchOperation);

            ViewInfo view = m_PanePopupMenu.Tag as ViewInfo;
            if (view == null)
            {
                MessageSink.Sink.DebugFail(this, "Must have valid view for menu handler.");
                return;
            }

            CancelableEventArgsWithView args = new CancelableEventArgsWithView(view);
            this.SendEvent(this.ViewDeactivating, this, args);
            this.SendEvent(this.ViewClosing, this, new CancelableEventArgsWithView(view));

            if (!args.Cancel)
            {
                this.HideView(view);
            }

            this.PopState();
        }

        #region Events

        /// <summary>
        /// Right-clicking a tab shows the shared pane menu for that tab's view instead of the MDI
        /// manager's menu, and the list-all-tabs menu is suppressed.
        /// </summary>
        void m_MDIMgr_InitializeContextMenu(object sender, MdiTabContextMenuEventArgs e)
        {
            if (e.ContextMenuType == MdiTabContextMenu.Tab)
            {
                mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromMDIChild(e.Tab.Form);

                e.Cancel = true;
                this.ShowPanePopup(wrapper);
            }
            else if (e.ContextMenuType == MdiTabContextMenu.ListAllTabs)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The strip that raised the event is passed on as sender, not the frame.
        /// </summary>
        internal void Toolbar_UpdateToolInfo(object sender, EventArgs e)
        {
            this.SendEvent(this.UpdateToolInfo, sender, e);
        }

        /// <summary>
        /// A state button is set back to unchecked on each click; open menus are closed, then the
        /// tool key is parsed as the integer command sent with ItemClicked.
        /// </summary>
        internal void ToolClicked(object sender, ToolClickEventArgs e)
        {
            StateButtonTool tool = e.Tool as StateButtonTool;

            if (tool != null)
            {
                tool.InitializeChecked(false);
            }

            this.DoCloseMenus();

            this.SendEvent(this.ItemClicked, this, new ItemClickedArgs(Int32.Parse(e.Tool.Key)));
        }

        /// <summary>
        /// A combo selection is reported as the command of the chosen ToolInfo, and no tool is left
        /// active afterwards.
        /// </summary>
        internal void ToolValueChanged(object sender, ToolEventArgs e)
        {
            ComboBoxTool comboBoxTool = e.Tool as ComboBoxTool;

            if (comboBoxTool != null)
            {
                ToolInfo info = comboBoxTool.Value as ToolInfo;

                this.SendEvent(this.ItemClicked, this, new ItemClickedArgs(info.Command));
                m_ToolbarMgr.ActiveTool = null;
            }
        }

        void m_ToolbarMgr_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            if (e.Tool is ComboBoxTool)
            {
                m_ToolbarMgr.ActiveTool = null;
            }
        }

        /// <summary>
        /// Each tab group gets its own MDITabGroupInfo, which GetLastSelectedTab and the selection
        /// handlers cast Tag to.
        /// </summary>
        void m_MDIMgr_InitializeTabGroup(object sender, MdiTabGroupEventArgs e)
        {
            e.TabGroup.Tag = new MDITabGroupInfo();
        }

        /// <summary>
        /// Moving a tab asks the selected tab's view whether it may be deactivated; a cancel stops
        /// the move.
        /// </summary>
        void m_MDIMgr_TabMoving(object sender, MdiTabMovingEventArgs e)
        {
            if (e.TabGroup.SelectedTab != null)
            {
                CancelableEventArgsWithView args = new CancelableEventArgsWithView(PaneHelpers.ViewWrapperFromMDIChild(e.TabGroup.SelectedTab.Form).View);
                this.SendEvent(this.ViewDeactivating, this, args);

                e.Cancel = args.Cancel;
            }
        }

        /// <summary>
        /// The MDI manager's own close is always cancelled; unless a handler cancels the shared
        /// args, which both events receive, the view is hidden instead, so its form and wrapper
        /// remain for later display.
        /// </summary>
        void m_MDIMgr_TabClosing(object sender, CancelableMdiTabEventArgs e)
        {
            this.PushState(MSWFrameState.batchOperation);

            e.Cancel = true;

            mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromMDIChild(e.Tab.Form);

            CancelableEventArgsWithView args = new CancelableEventArgsWithView(wrapper.View);
            this.SendEvent(this.ViewDeactivating, this, args);
            this.SendEvent(this.ViewClosing, this, args);

            if (!args.Cancel)
            {
                this.HideView(wrapper.View);
                wrapper.HidePane();
            }

            this.PopState();
        }

        void m_MDIMgr_InitializeTab(object sender, MdiTabEventArgs e)
        {
            e.Tab.Settings.AllowDrag = MdiTabDragStyle.TabsWithinSameAndOtherGroups;
        }

        /// <summary>
        /// m_TabSelecting is set even when the state check returns early, and TabSelected clears
        /// it. In the default state the previously selected tab's view may veto the switch through
        /// ViewDeactivating; otherwise the new tab's view has its window requested.
        /// </summary>
        void m_MDIMgr_TabSelecting(object sender, CancelableMdiTabEventArgs e)
        {
            m_TabSelecting = true;

            if (this.State != MSWFrameState.defaultState)
            {
                return;
            }

            ViewInfo wrapper = PaneHelpers.ViewWrapperFromMDIChild(e.Tab.Form).View;
            mswViewWrapper oldWrapper = null;
            MdiTab old = this.GetLastSelectedTab(e.Tab.TabGroup);
            if (old != null)
            {
                oldWrapper = PaneHelpers.ViewWrapperFromMDIChild(old.Form);
            }

            if (oldWrapper != null)
            {
                // The event names the previously selected tab's view.
                CancelableEventArgsWithView args = new CancelableEventArgsWithView(oldWrapper.View);
                this.SendEvent(ViewDeactivating, this, args);

                if (args.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            this.CheckViewNeeded(wrapper);
        }

        /// <summary>
        /// The selection is remembered only in the default state, so tab changes made during a
        /// batch are undone by UpdateSelectedMDITab when the last state pops.
        /// </summary>
        void m_MDIMgr_TabSelected(object sender, MdiTabEventArgs e)
        {
            m_TabSelecting = false;

            if (this.State != MSWFrameState.defaultState)
            {
                return;
            }

            if (e.Tab.TabGroup != null)
            {
                ((MDITabGroupInfo)e.Tab.TabGroup.Tag).LastSelectedTab = e.Tab;
            }
        }

        /// <summary>
        /// Dialog mode hides the captions of panes docked at the bottom; AddView does not set
        /// ShowCaption in that mode, so this setting stands.
        /// </summary>
        void m_DockMgr_InitializePane(object sender, InitializePaneEventArgs e)
        {
            DockableControlPane pane = e.Pane;

            pane.Settings.BorderStyleCaption = UIElementBorderStyle.Solid;

            if (this.ActAsDlg && pane.DockAreaPane.DockedLocation == DockedLocation.DockedBottom)
            {
                e.Pane.Settings.ShowCaption = DefaultableBoolean.False;
            }
        }

        void m_DockMgr_PropertyChanged(object sender, Infragistics.Win.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Toggling a docked pane is replaced by floating its whole dock area at the mouse;
        /// toggling a floating pane is left to the dock manager.
        /// </summary>
        void m_DockMgr_BeforeToggleDockState(object sender, CancelablePaneEventArgs e)
        {
            this.PushState(MSWFrameState.batchOperation);

            DockAreaPane area = e.Pane.Parent as DockAreaPane;
            if (area != null && area.DockedState == DockedState.Docked)
            {
                e.Cancel = true;
                area.Float(false, Control.MousePosition);
            }

            this.PopState();
        }

        void m_DockMgr_BeforeDockChange(object sender, BeforeDockChangeEventArgs e)
        {
            if (e.ChangeType == DockChangeType.Pinned)
            {
                DockedLocation location = e.NewDockedLocation;
            }
        }

        void m_DockMgr_BeforeDockChangeStart(object sender, CancelablePaneEventArgs e)
        {
        }

        /// <summary>
        /// Polls after every dock change; inside a batch the poll returns at once.
        /// </summary>
        void m_DockMgr_AfterDockChange(object sender, PaneEventArgs e)
        {
            this.UpdateAllViewsDisplayed();
        }

        void m_DockMgr_PaneHidden(object sender, PaneHiddenEventArgs e)
        {
        }

        /// <summary>
        /// A pane that appears in the default state has its view's window requested; panes without
        /// a wrapper are ignored.
        /// </summary>
        void m_DockMgr_PaneDisplayed(object sender, PaneDisplayedEventArgs e)
        {
            if (this.State != MSWFrameState.defaultState)
            {
                return;
            }

            mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(e.Pane);

            if (wrapper != null)
            {
                this.CheckViewNeeded(wrapper.View);
            }
        }

        /// <summary>
        /// The tick only flags work, and not while any state is pushed, so no poll is queued during
        /// batches.
        /// </summary>
        void m_Timer_Tick(object sender, EventArgs e)
        {
            if (this.State != MSWFrameState.defaultState)
            {
                return;
            }

            m_DoTick = true;
        }

        /// <summary>
        /// Idle is raised once the message queue is empty, so the poll waits for pending input and
        /// paint messages and runs at most once per flagged tick.
        /// </summary>
        void Application_Idle(object sender, EventArgs e)
        {
            if (m_DoTick)
            {
                this.DoTick();
                m_DoTick = false;
            }
        }

        /// <summary>
        /// One poll: refresh view state, check the keep-alive reply, update the hover view while
        /// this form is active, and keep displayed views and subviews sized to their hosts.
        /// </summary>
        private void DoTick()
        {
            this.UpdateAllViewsDisplayed();

            // The keep-alive message must be answered with 1; any other reply raises
            // KeepAliveFailed through Helpers.SendEvent, which the frame state does not filter.
            if (Win32Helpers.SendMessage(this.Handle, Win32Helpers.s_KeepAliveMsg, 0, 0) != 1)
            {
                Helpers.SendEvent(this.KeepAliveFailed, this, EventArgs.Empty);
            }

            if (Form.ActiveForm == this)
            {
                // A dock pane under the mouse wins; failing that, the active MDI child counts only
                // when the mouse is inside its client area, and otherwise HoverView keeps its last
                // value.
                DockablePaneBase panel = m_DockMgr.PaneFromPosition(Control.MousePosition, false);
                if (panel != null)
                {
                    mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(panel);
                    if (wrapper != null)
                    {
                        this.HoverView = wrapper.View;
                        wrapper.UpdateHoverView();
                    }
                }
                else if (this.ActiveMdiChild != null)
                {
                    if (this.ActiveMdiChild.RectangleToScreen(this.ActiveMdiChild.ClientRectangle).Contains(Control.MousePosition))
                    {
                        mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromMDIChild(this.ActiveMdiChild);
                        if (wrapper != null)
                        {
                            this.HoverView = wrapper.View;
                            wrapper.UpdateHoverView();
                        }
                    }
                }
            }

            foreach (ViewInfo view in this.Views)
            {
                if (view.Displayed)
                {
                    this.HackMaintainSize(view.WrappingView);

                    foreach (ViewInfo viewSP in view.SubViews)
                    {
                        if (viewSP.Displayed)
                        {
                            this.HackMaintainSize(viewSP.WrappingView);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attached to the frame's handle in OnHandleCreated; both overrides only forward to the
        /// base.
        /// </summary>
        internal class Subclasser : NativeWindow
        {
            internal Subclasser(Form parent)
            {
                this.AssignHandle(parent.Handle);
            }

            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);
            }

            protected override void OnHandleChange()
            {
                base.OnHandleChange();
            }
        }

        /// <summary>
        /// Test text box that answers the size-to-contents message by fixing its height at 200;
        /// Result is what the sender's SendMessage call returns.
        /// </summary>
        internal class MyText : TextBox
        {
            internal MyText()
            {
            }

            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);

                if (m.Msg == Win32Helpers.s_SizeToContentsMsg)
                {
                    this.Height = 200;
                    m.Result = new IntPtr(1);
                }
            }
        }
        #endregion Events

        /// <summary>
        /// Checks whether the given view is one of the views of this frame.
        /// </summary>
        /// <param name="view">The view to look for.</param>
        /// <returns>True if the view was found.</returns>
        private bool FindView(ViewInfo view)
        {
            // Membership is by view ID, so a different ViewInfo object carrying the same ID also
            // counts as found.
            ViewInfo foundView;
            return this.FindView(view.ViewID, out foundView);
        }

        private bool DoSelect(ViewInfo view)
        {
            return true;
        }

        /// <summary>
        /// Returns the innermost active pane.
        /// </summary>
        /// <returns>The pane that is closest, in Z-order, to the top.</returns>
        private DockableControlPane RecurseGetActivePane()
        {
            // A wrapper with nested panes reports its own innermost active pane; a pane without a
            // wrapper is returned as it is.
            mswViewWrapper activeWrapper = PaneHelpers.ViewWrapperFromPane(m_DockMgr.ActivePane);
            if (activeWrapper != null)
            {
                return activeWrapper.RecurseGetActivePane();
            }

            return m_DockMgr.ActivePane;
        }

        /// <summary>
        /// Function that walks the popup-menu information looking for one that is "popped up"
        /// and returns it, otherwise returns null.
        /// </summary>
        /// <returns>An open menu, if one exists, or null.</returns>
        private PopupMenuTool GetOpenMenu()
        {
            // Checks the mswPopup tool first, then the popup tools on the menu bar, then those on
            // the tool strip, returning the first one open.
            PopupMenuTool menu;

            if (m_ToolbarMgr.Tools.IndexOf("mswPopup") != -1)
            {
                menu = m_ToolbarMgr.Tools["mswPopup"] as PopupMenuTool;
                if (menu.IsOpen)
                {
                    return menu;
                }
            }

            foreach (ToolBase tool in m_ToolbarMgr.Toolbars["m_MenuStrip"].Tools)
            {
                menu = tool as PopupMenuTool;
                if (menu != null && menu.IsOpen)
                {
                    return menu;
                }
            }

            foreach (ToolBase tool in m_ToolbarMgr.Toolbars["m_ToolStrip"].Tools)
            {
                menu = tool as PopupMenuTool;
                if (menu != null && menu.IsOpen)
                {
                    return menu;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the tab of the first tab group whose view wrapper has the given name.
        /// </summary>
        /// <param name="id">The view ID as a string.</param>
        /// <returns>The matching tab, or null.</returns>
        private MdiTab MdiTabFromViewID(string id)
        {
            // Matches on the wrapper control's Name, which has to equal the view ID string; only
            // the first tab group is searched.
            MdiTab foundTab = null;
            if (m_MDIMgr.TabGroups.Count > 0)
            {
                foreach (MdiTab tab in m_MDIMgr.TabGroups[0].Tabs)
                {
                    if (PaneHelpers.ViewWrapperFromMDIChild(tab.Form).Name == id)
                    {
                        foundTab = tab;
                        break;
                    }
                }
            }

            return foundTab;
        }

        #region Debugging

        /// <summary>
        /// Reads the format written by DoSerialize and applies it in three guarded steps, each
        /// reporting its failure through a debug assertion and letting the next step run: parse and
        /// load the dock layout, then rebuild wrappers, tab order, active tab and pane keys, then
        /// reset every pane's allow flags from its view.
        /// </summary>
        private void InternalDeserialize(byte[] bytes)
        {
            Stopwatch stopWatch = Stopwatch.StartNew();

            // Called from DoDeserialize in the default state, the stack becomes [default,
            // serializing], so the closing pop sees two entries and reselects MDI tabs from the
            // tags rebuilt below.
            this.PushState(MSWFrameState.serializing);

            List<mxTypes.mxViewID> tabOrder = new List<mxTypes.mxViewID>();
            mxTypes.mxViewID activeViewID = new mxTypes.mxViewID();
            string strActiveWindowID = "";

            try
            {
                List<SerializedViewInfo> deserializedViews = new List<SerializedViewInfo>();

                MemoryStream masterStream = new MemoryStream(bytes);
                BinaryReader reader = new BinaryReader(masterStream);

                // Get the serialization version information.
                Helpers.mxwVersion version = Helpers.Deserialize(masterStream);

                int numViews = reader.ReadInt32();
                for (int ii = 0; ii < numViews; ++ii)
                {
                    SerializedViewInfo tmpView = new SerializedViewInfo();
                    tmpView.viewID = new Guid(reader.ReadString());
                    tmpView.viewIndex = reader.ReadUInt32();

                    // Fields added in later format versions are read only when the header is at
                    // least that version; older buffers leave wasMDIChild false and carry no
                    // nested layouts.
                    if (version.IsAtLeastVersion(6, 0, 1))
                    {
                        tmpView.wasMDIChild = reader.ReadBoolean();
                    }

                    if (version.IsAtLeastVersion(6, 5, 0))
                    {
                        tmpView.numSubViews = reader.ReadByte();
                        if (tmpView.numSubViews > 0)
                        {
                            // ReadBytes returns fewer bytes when the stream ends early, so a
                            // cut-off buffer yields a short layout stream here rather than an
                            // exception.
                            long length = reader.ReadInt64();
                            tmpView.subviewMemoryStream = new MemoryStream(reader.ReadBytes((int)length));
                        }
                    }

                    deserializedViews.Add(tmpView);
                }

                int numTabOrder = reader.ReadInt32();
                
                for (int ii = 0; ii < numTabOrder; ++ii)
                {
                    mxTypes.mxViewID tmpView = new mxTypes.mxViewID();
                    tmpView.viewID = new Guid(reader.ReadString());
                    tmpView.index = reader.ReadUInt32();

                    tabOrder.Add(tmpView);
                }

                activeViewID.viewID = new Guid(reader.ReadString());
                activeViewID.index = reader.ReadUInt32();
                Int64 length2 = reader.ReadInt64();
                MemoryStream dockStream = new MemoryStream(reader.ReadBytes((int)length2));

                List<mxTypes.mxViewID> viewIDRestore = new List<mxTypes.mxViewID>();
                List<bool> viewIDRestoreWasMDIChild = new List<bool>();
                // viewCopy holds the live views not yet matched; each match removes one, so no
                // live view is claimed twice.
                List<ViewInfo> viewCopy = m_Views.GetRange(0, m_Views.Count);

                Dictionary<ViewInfo, MemoryStream> subViewStreams = new Dictionary<ViewInfo, MemoryStream>();
                foreach (SerializedViewInfo view in deserializedViews)
                {
                    mxTypes.mxViewID tmp = new mxTypes.mxViewID();
                    tmp.viewID = view.viewID;
                    tmp.index = view.viewIndex;

                    ViewInfo foundView;
                    // An exact ID match takes the saved MDI flag directly.
                    if (ViewInfo.FindView(viewCopy, tmp, out foundView))
                    {
                        viewCopy.Remove(foundView);
                        foundView.WrappingView.WasMDIChild = view.wasMDIChild;
                    }
                    else
                    {
                        // Saved views without an exact match are kept for the similarity pass
                        // below, with their MDI flags at the same index.
                        viewIDRestore.Add(tmp);
                        viewIDRestoreWasMDIChild.Add(view.wasMDIChild);
                    }

                    // We identify views with multiple panes through having a number of subviews previously serialized.
                    if (view.subviewMemoryStream != null && foundView != null && foundView.WrappingView != null
                        && foundView.SubViews.Count > 1 && view.numSubViews == foundView.SubViews.Count)
                    {
                        // A nested layout is kept only when the live view has more than one
                        // subview and the same count as when saved, so a changed set of subviews
                        // keeps its current arrangement.
                        subViewStreams[foundView] = view.subviewMemoryStream;
                    }
                }

                int index = 0;
                foreach (mxTypes.mxViewID restoredViewID in viewIDRestore)
                {
                    ViewInfo foundView;
                    // A live view similar to a saved ID takes over that ID for the load: its pane
                    // key and control name become the saved ID string so LoadFromBinary can place
                    // it, and the rekeying loop further down gives them back the view's unique
                    // name.
                    if (ViewInfo.FindSimilarView(viewCopy, restoredViewID, out foundView))
                    {
                        foundView.WrappingView.WasMDIChild = viewIDRestoreWasMDIChild[index];
                        DockableControlPane pane;
                        if(this.TryGetPane(foundView.GetUniqueName(), out pane))
                        {
                            pane.Key = restoredViewID.ToString();
                            pane.Control.Name = restoredViewID.ToString();
                        }

                        viewCopy.Remove(foundView);
                    }

                    index++;
                }

                // LoadFromBinary can bring in the saved close-button setting, so the current
                // CanClosePanes value is applied again right after.
                bool canClose = this.CanClosePanes;

                m_DockMgr.LoadFromBinary(dockStream);

                this.CanClosePanes = canClose;

                foreach (KeyValuePair<ViewInfo, MemoryStream> pair in subViewStreams)
                {
                    // Nested layouts are read only after the main layout has placed the outer
                    // panes.
                    pair.Key.WrappingView.ReadLayout(pair.Value);
                }

                // The MDI child active after the load is remembered as a fallback for when the
                // saved active tab is not found.
                if(this.ActiveMdiChild != null)
                {
                    strActiveWindowID = PaneHelpers.ViewWrapperFromMDIChild(this.ActiveMdiChild).View.ViewID.ToString();
                }
            }
            catch (Exception)
            {
                MessageSink.Sink.DebugAssert(false, this, new Exception("Failed to deserialize layout for UI."));
            }

            try
            {
                List<mswViewWrapper> wrappersToRemove = new List<mswViewWrapper>();

                // Each wrapper found directly among the frame's controls goes through RemoveView,
                // AddView and HideView, which gives its view a new pane keyed by its unique name,
                // left hidden.
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl is mswViewWrapper)
                        wrappersToRemove.Add(ctrl as mswViewWrapper);
                }

                foreach (mswViewWrapper wrapper in wrappersToRemove)
                {
                    this.RemoveView(wrapper.View, true);
                    this.AddView(wrapper.View);
                    this.HideView(wrapper.View);
                }
                {
                    // Moving each saved tab to the left, in reverse order, rebuilds the saved
                    // order. Example: saved [A, B, C] is walked as C, B, A, and after the moves
                    // the tabs read A, B, C, with tabs not in the list after them.
                    tabOrder.Reverse();
                    MdiTab lastActive = null;
                    if (m_MDIMgr.TabGroups.Count > 0)
                    {
                        foreach (mxTypes.mxViewID tabID in tabOrder)
                        {
                            foreach (MdiTab tab in m_MDIMgr.TabGroups[0].Tabs)
                            {
                                if (PaneHelpers.ViewWrapperFromMDIChild(tab.Form).Name == tabID.ToString())
                                {
                                    if (tabID == activeViewID)
                                    {
                                        lastActive = tab;
                                    }

                                    tab.Reposition(tab, MdiTabPosition.Left);
                                    break;
                                }
                            }
                        }
                    }

                    // The saved active tab wins; otherwise the child active after the load is
                    // reactivated by matching its ID string.
                    if (lastActive != null)
                    {
                        lastActive.Activate();
                    }
                    else if (strActiveWindowID != "" && m_MDIMgr.TabGroups.Count > 0)
                    {
                        foreach (MdiTab tab in m_MDIMgr.TabGroups[0].Tabs)
                        {
                            mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromMDIChild(tab.Form);

                            if (wrapper.View.ViewID.ToString() == strActiveWindowID)
                            {
                                tab.Activate();
                            }
                        }
                    }

                    // Every pane and nested pane is rekeyed to its view's unique name and given
                    // the view's current name and image, replacing the temporary keys from the
                    // similarity pass.
                    foreach (DockableControlPane pane in m_DockMgr.ControlPanes)
                    {
                        mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(pane);

                        if (wrapper != null)
                        {
                            pane.Key = wrapper.View.GetUniqueName();
                            pane.Text = wrapper.View.Name;
                            wrapper.Name = wrapper.View.GetUniqueName();
                            pane.Settings.Appearance.Image = wrapper.View.ImageIndex;
                            foreach (DockableControlPane subPane in wrapper.DockMgr.ControlPanes)
                            {
                                mswViewWrapper subWrapper = PaneHelpers.ViewWrapperFromPane(subPane);

                                if (subWrapper != null)
                                {
                                    subPane.Key = subWrapper.View.GetUniqueName();
                                    subPane.Text = subWrapper.View.Name;
                                    subWrapper.Name = subWrapper.View.GetUniqueName();
                                    subPane.Settings.Appearance.Image = subWrapper.View.ImageIndex;
                                }
                            }
                        }
                    }

                    // New tags make each group remember its current selection, which the closing
                    // PopState then reselects.
                    foreach (MdiTabGroup group in m_MDIMgr.TabGroups)
                    {
                        MDITabGroupInfo info = new MDITabGroupInfo();
                        group.Tag = info;
                        info.LastSelectedTab = group.SelectedTab;
                    }
                }

            }
            catch (Exception)
            {
                MessageSink.Sink.DebugAssert(false, this, new Exception("Failed to finish deserialize layout for UI."));
            }

            try
            {
                foreach (ViewInfo view in m_Views)
                {
                    if (view.WrappingView.Pane != null)
                    {
                        // Previous releases had these as settings on every view, so we might still get some old serialized buffers.
                        // Go ahead and clobber this with good info.
                        view.WrappingView.Pane.Settings.AllowClose = mswUIHelpers.DefaultableBoolean(view.CanClose);
                        view.WrappingView.Pane.Settings.AllowFloating = mswUIHelpers.DefaultableBoolean(view.CanFloat);
                        view.WrappingView.Pane.Settings.AllowPin = mswUIHelpers.DefaultableBoolean(view.CanPin);
                    }
                }
            }
            catch (Exception)
            {
                MessageSink.Sink.DebugAssert(false, this, new Exception("Failed to finish re-setting of View options for views."));
            }

            this.PopState();
        }
        #endregion

        #region Designer

        /// <summary>
        /// Stops and unhooks the timer and the static Idle handler so no poll reaches a disposed
        /// form, and disposes the three strip wrappers before the designer container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Application.Idle -= new EventHandler(this.Application_Idle);
            m_Timer.Stop();
            m_Timer.Tick -= new EventHandler(this.m_Timer_Tick);
            m_Timer.Dispose();
            m_ToolStrip.Dispose();
            m_MenuStrip.Dispose();
            m_PopupStrip.Dispose();

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: the dock, MDI and toolbar managers, the unpinned-tab and toolbar
        /// dock areas, one adjustable status panel, and two toolbars keyed m_MenuStrip at row 0 as
        /// main menu and m_ToolStrip at row 1. Its this.SuspendLayout call reaches the frame's own
        /// SuspendLayout while the state is loading, and the closing base.ResumeLayout(false)
        /// resumes only the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSWFrame));
            UltraStatusPanel statusPanel = new UltraStatusPanel();
            UltraToolbar menuToolbar = new UltraToolbar("m_MenuStrip");
            UltraToolbar toolToolbar = new UltraToolbar("m_ToolStrip");
            this.m_DockMgr = new UltraDockManager(this.components);
            this._MSWDockClientAutoHideControl = new AutoHideControl();
            this.m_DebugImageList = new ImageList(this.components);
            this._MSWClientUnpinnedTabAreaLeft = new UnpinnedTabArea();
            this._MSWClientUnpinnedTabAreaRight = new UnpinnedTabArea();
            this._MSWClientUnpinnedTabAreaTop = new UnpinnedTabArea();
            this._MSWClientUnpinnedTabAreaBottom = new UnpinnedTabArea();
            this.m_MDIMgr = new UltraTabbedMdiManager(this.components);
            this.m_StatusBar = new UltraStatusBar();
            this._MSWClient_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this.m_ToolbarMgr = new UltraToolbarsManager(this.components);
            this._MSWClient_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._MSWClient_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._MSWClient_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.m_DockMgr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_MDIMgr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ToolbarMgr)).BeginInit();
            this.SuspendLayout();
            // 
            // m_DockMgr
            // 
            this.m_DockMgr.CompressUnpinnedTabs = false;
            this.m_DockMgr.DefaultGroupSettings.TabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005;
            this.m_DockMgr.DefaultPaneSettings.PaddingTop = 0;
            this.m_DockMgr.DragWindowStyle = DragWindowStyle.LayeredWindowWithIndicators;
            this.m_DockMgr.HostControl = this;
            this.m_DockMgr.SettingsKey = "MSWClient.m_DockMgr";
            this.m_DockMgr.WindowStyle = WindowStyle.Office2007;
            // 
            // _MSWDockClientAutoHideControl
            // 
            this._MSWDockClientAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MSWDockClientAutoHideControl.Location = new System.Drawing.Point(21, 0);
            this._MSWDockClientAutoHideControl.Name = "_MSWDockClientAutoHideControl";
            this._MSWDockClientAutoHideControl.Owner = this.m_DockMgr;
            this._MSWDockClientAutoHideControl.Size = new System.Drawing.Size(100, 412);
            this._MSWDockClientAutoHideControl.TabIndex = 4;
            // 
            // m_DebugImageList
            // 
            this.m_DebugImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_DebugImageList.ImageStream")));
            this.m_DebugImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_DebugImageList.Images.SetKeyName(0, "ExecuteAndPlay.ico");
            this.m_DebugImageList.Images.SetKeyName(1, "Abort.ico");
            this.m_DebugImageList.Images.SetKeyName(2, "About.ico");
            this.m_DebugImageList.Images.SetKeyName(3, "ADI.ico");
            this.m_DebugImageList.Images.SetKeyName(4, "AdvancedSmall.ico");
            this.m_DebugImageList.Images.SetKeyName(5, "alarm.ico");
            this.m_DebugImageList.Images.SetKeyName(6, "alarmOff.ico");
            this.m_DebugImageList.Images.SetKeyName(7, "AlignCenter.ico");
            this.m_DebugImageList.Images.SetKeyName(8, "AlignLeft.ico");
            this.m_DebugImageList.Images.SetKeyName(9, "AlignRight.ico");
            this.m_DebugImageList.Images.SetKeyName(10, "analyzer.ico");
            this.m_DebugImageList.Images.SetKeyName(11, "Apply.ico");
            this.m_DebugImageList.Images.SetKeyName(12, "AutoCollapse.ico");
            this.m_DebugImageList.Images.SetKeyName(13, "BigView.ico");
            this.m_DebugImageList.Images.SetKeyName(14, "BlockPalette.ico");
            this.m_DebugImageList.Images.SetKeyName(15, "BlockSets.bmp");
            this.m_DebugImageList.Images.SetKeyName(16, "bug.bmp");
            this.m_DebugImageList.Images.SetKeyName(17, "bug.ico");
            this.m_DebugImageList.Images.SetKeyName(18, "Channel View.ico");
            this.m_DebugImageList.Images.SetKeyName(19, "CheckMark.ico");
            this.m_DebugImageList.Images.SetKeyName(20, "ChunkyData.ico");
            this.m_DebugImageList.Images.SetKeyName(21, "Clear.ico");
            this.m_DebugImageList.Images.SetKeyName(22, "ClearLog.ico");
            this.m_DebugImageList.Images.SetKeyName(23, "Clipboard.ico");
            this.m_DebugImageList.Images.SetKeyName(24, "close.ico");
            this.m_DebugImageList.Images.SetKeyName(25, "CloseView.ico");
            this.m_DebugImageList.Images.SetKeyName(26, "CollapseData.ico");
            this.m_DebugImageList.Images.SetKeyName(27, "CollapseStrip.ico");
            this.m_DebugImageList.Images.SetKeyName(28, "ComboButton.ico");
            this.m_DebugImageList.Images.SetKeyName(29, "Computer.ico");
            this.m_DebugImageList.Images.SetKeyName(30, "ConfigError.ico");
            this.m_DebugImageList.Images.SetKeyName(31, "ConfigWarning.ico");
            this.m_DebugImageList.Images.SetKeyName(32, "CopyBlock.ico");
            this.m_DebugImageList.Images.SetKeyName(33, "CopyBlocklet.ico");
            this.m_DebugImageList.Images.SetKeyName(34, "CutBlock.ico");
            this.m_DebugImageList.Images.SetKeyName(35, "CutBloclet.ico");
            this.m_DebugImageList.Images.SetKeyName(36, "DataView.ico");
            this.m_DebugImageList.Images.SetKeyName(37, "DefaultRate.ico");
            this.m_DebugImageList.Images.SetKeyName(38, "DeleteBlock.ico");
            this.m_DebugImageList.Images.SetKeyName(39, "DeleteBlocklet.ico");
            this.m_DebugImageList.Images.SetKeyName(40, "Device.ico");
            this.m_DebugImageList.Images.SetKeyName(41, "DeviceMissing.ico");
            this.m_DebugImageList.Images.SetKeyName(42, "DockView.ico");
            this.m_DebugImageList.Images.SetKeyName(43, "DocumentationTool.ico");
            this.m_DebugImageList.Images.SetKeyName(44, "DropDown.ico");
            this.m_DebugImageList.Images.SetKeyName(45, "Execute.ico");
            // 
            // _MSWClientUnpinnedTabAreaLeft
            // 
            this._MSWClientUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this._MSWClientUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MSWClientUnpinnedTabAreaLeft.Location = new System.Drawing.Point(0, 40);
            this._MSWClientUnpinnedTabAreaLeft.Name = "_MSWClientUnpinnedTabAreaLeft";
            this._MSWClientUnpinnedTabAreaLeft.Owner = this.m_DockMgr;
            this._MSWClientUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 703);
            this._MSWClientUnpinnedTabAreaLeft.TabIndex = 19;
            // 
            // _MSWClientUnpinnedTabAreaRight
            // 
            this._MSWClientUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
            this._MSWClientUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MSWClientUnpinnedTabAreaRight.Location = new System.Drawing.Point(992, 40);
            this._MSWClientUnpinnedTabAreaRight.Name = "_MSWClientUnpinnedTabAreaRight";
            this._MSWClientUnpinnedTabAreaRight.Owner = this.m_DockMgr;
            this._MSWClientUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 703);
            this._MSWClientUnpinnedTabAreaRight.TabIndex = 20;
            // 
            // _MSWClientUnpinnedTabAreaTop
            // 
            this._MSWClientUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
            this._MSWClientUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MSWClientUnpinnedTabAreaTop.Location = new System.Drawing.Point(0, 40);
            this._MSWClientUnpinnedTabAreaTop.Name = "_MSWClientUnpinnedTabAreaTop";
            this._MSWClientUnpinnedTabAreaTop.Owner = this.m_DockMgr;
            this._MSWClientUnpinnedTabAreaTop.Size = new System.Drawing.Size(992, 0);
            this._MSWClientUnpinnedTabAreaTop.TabIndex = 21;
            // 
            // _MSWClientUnpinnedTabAreaBottom
            // 
            this._MSWClientUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._MSWClientUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._MSWClientUnpinnedTabAreaBottom.Location = new System.Drawing.Point(0, 743);
            this._MSWClientUnpinnedTabAreaBottom.Name = "_MSWClientUnpinnedTabAreaBottom";
            this._MSWClientUnpinnedTabAreaBottom.Owner = this.m_DockMgr;
            this._MSWClientUnpinnedTabAreaBottom.Size = new System.Drawing.Size(992, 0);
            this._MSWClientUnpinnedTabAreaBottom.TabIndex = 22;
            // 
            // m_MDIMgr
            // 
            this.m_MDIMgr.MdiParent = this;
            this.m_MDIMgr.TabGroupSettings.TabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005;
            this.m_MDIMgr.TabSettings.DisplayFormIcon = Infragistics.Win.DefaultableBoolean.True;
            this.m_MDIMgr.ViewStyle = Infragistics.Win.UltraWinTabbedMdi.ViewStyle.VisualStudio2005;
            // 
            // m_StatusBar
            // 
            this.m_StatusBar.BorderStylePanel = Infragistics.Win.UIElementBorderStyle.None;
            this.m_StatusBar.Location = new System.Drawing.Point(0, 743);
            this.m_StatusBar.Name = "m_StatusBar";
            statusPanel.SizingMode = PanelSizingMode.Adjustable;
            statusPanel.Style = PanelStyle.Text;
            this.m_StatusBar.Panels.AddRange(new UltraStatusPanel[] { statusPanel });
            this.m_StatusBar.Size = new System.Drawing.Size(992, 23);
            this.m_StatusBar.TabIndex = 27;
            this.m_StatusBar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.VisualStudio2005;
            this.m_StatusBar.WrapText = false;
            // 
            // _MSWClient_Toolbars_Dock_Area_Left
            // 
            this._MSWClient_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MSWClient_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._MSWClient_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._MSWClient_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MSWClient_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 40);
            this._MSWClient_Toolbars_Dock_Area_Left.Name = "_MSWClient_Toolbars_Dock_Area_Left";
            this._MSWClient_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 703);
            this._MSWClient_Toolbars_Dock_Area_Left.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // m_ToolbarMgr
            // 
            this.m_ToolbarMgr.DesignerFlags = 1;
            this.m_ToolbarMgr.DockWithinContainer = this;
            this.m_ToolbarMgr.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.m_ToolbarMgr.LockToolbars = true;
            this.m_ToolbarMgr.MdiMergeable = false;
            this.m_ToolbarMgr.RuntimeCustomizationOptions = RuntimeCustomizationOptions.None;
            menuToolbar.DockedColumn = 0;
            menuToolbar.DockedRow = 0;
            menuToolbar.IsMainMenuBar = true;
            menuToolbar.Text = "Menus";
            toolToolbar.DockedColumn = 0;
            toolToolbar.DockedRow = 1;
            toolToolbar.Text = "Toolbar";
            this.m_ToolbarMgr.Toolbars.AddRange(new UltraToolbar[] { menuToolbar, toolToolbar });
            this.m_ToolbarMgr.ToolbarSettings.ToolDisplayStyle = ToolDisplayStyle.ImageAndText;
            // 
            // _MSWClient_Toolbars_Dock_Area_Right
            // 
            this._MSWClient_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MSWClient_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._MSWClient_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._MSWClient_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MSWClient_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(992, 40);
            this._MSWClient_Toolbars_Dock_Area_Right.Name = "_MSWClient_Toolbars_Dock_Area_Right";
            this._MSWClient_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 703);
            this._MSWClient_Toolbars_Dock_Area_Right.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // _MSWClient_Toolbars_Dock_Area_Top
            // 
            this._MSWClient_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MSWClient_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._MSWClient_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._MSWClient_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MSWClient_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._MSWClient_Toolbars_Dock_Area_Top.Name = "_MSWClient_Toolbars_Dock_Area_Top";
            this._MSWClient_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(992, 40);
            this._MSWClient_Toolbars_Dock_Area_Top.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // _MSWClient_Toolbars_Dock_Area_Bottom
            // 
            this._MSWClient_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MSWClient_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._MSWClient_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._MSWClient_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MSWClient_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 743);
            this._MSWClient_Toolbars_Dock_Area_Bottom.Name = "_MSWClient_Toolbars_Dock_Area_Bottom";
            this._MSWClient_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(992, 0);
            this._MSWClient_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // MSWFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 766);
            this.Controls.Add(this._MSWDockClientAutoHideControl);
            this.Controls.Add(this._MSWClientUnpinnedTabAreaTop);
            this.Controls.Add(this._MSWClientUnpinnedTabAreaBottom);
            this.Controls.Add(this._MSWClientUnpinnedTabAreaLeft);
            this.Controls.Add(this._MSWClientUnpinnedTabAreaRight);
            this.Controls.Add(this._MSWClient_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._MSWClient_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._MSWClient_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._MSWClient_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.m_StatusBar);
            this.Name = "MSWFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.m_DockMgr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_MDIMgr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ToolbarMgr)).EndInit();
            base.ResumeLayout(false);
        }

        #endregion Designer
    }
}
