using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win;

using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.UI
{
    /// <summary>
    /// This class serves as a convenient way of hosting a view in a pane.
    /// It presents a View (<see cref="ViewInfo"/> containing a window (HWND), a toolbar, and optionally a set
    /// of subviews into a single unit.The user of the class manipulates
    /// instances of <see cref="ViewInfo"/> as a whole. <see cref="mswViewWrapper" /> provides functionality for handling the toolbar and subpanes.
    /// </summary>
    public class mswViewWrapper : UserControl
    {
        private ViewInfo m_ViewInfo;
        private List<ViewInfo> m_Views = new List<ViewInfo>();
        private mswToolStrip m_ToolStrip;
        private MSWFrame m_Frame;
        private bool m_WasMDIChild = false;
        private ViewWrapper m_View;

        private bool m_Activating = false;
        private UltraDockManager m_OwningDockMgr;
        /// <summary>
        /// For LabVIEW ActiveX control hosting support.
        /// </summary>
        public EventHandler MouseActivate;

        private ViewInfo m_HoverView;

        private DockableControlPane m_LastActiveSubPane;

        private System.ComponentModel.IContainer components;
        private UltraToolbarsManager m_ToolbarMgr;
        private UltraToolbarsDockArea _ViewWrapper_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _ViewWrapper_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _ViewWrapper_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _ViewWrapper_Toolbars_Dock_Area_Bottom;
        private AutoHideControl _mswViewWrapperAutoHideControl;
        private UltraDockManager m_DockMgr;
        private UnpinnedTabArea _mswViewWrapperUnpinnedTabAreaTop;
        private UnpinnedTabArea _mswViewWrapperUnpinnedTabAreaBottom;
        private UnpinnedTabArea _mswViewWrapperUnpinnedTabAreaLeft;
        private UnpinnedTabArea _mswViewWrapperUnpinnedTabAreaRight;

        /// <summary>
        /// For use from the side panel to check to see which view a mouse is currently hovering over.
        /// </summary>
        public event ViewEventHandler HoverViewChanged;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="frame">Frame that this view lives in.</param>
        /// <param name="owningMgr">Dock manager where this view's pane is expected to live.</param>
        /// <param name="view">Initial view that the wrapper will represent.</param>
        internal mswViewWrapper(MSWFrame frame, UltraDockManager owningMgr, ViewInfo view)
        {
            InitializeComponent();
            this.Text = "mswViewWrapper:" + view.Name + " ID:" + view.GetUniqueName();

            m_View = new ViewWrapper();
            m_View.Dock = DockStyle.Fill;
            m_OwningDockMgr = owningMgr;
            m_Frame = frame;
            m_ToolbarMgr.Style = frame.ToolbarMgr.Style;
            m_ToolbarMgr.ToolbarSettings.Appearance = frame.ToolbarMgr.ToolbarSettings.Appearance;
            m_ToolStrip = new mswToolStrip(frame, m_ToolbarMgr.Toolbars["m_ToolStrip"]);
            m_ToolStrip.AutoUpdate = true;
            m_ToolStrip.AutoVisible = true;
            m_ToolbarMgr.ImageListSmall = SharedImageList.GlobalImageList;
            m_ToolbarMgr.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            m_ToolbarMgr.RuntimeCustomizationOptions = RuntimeCustomizationOptions.None;
            m_ToolbarMgr.LockToolbars = true;
            m_ToolbarMgr.ToolClick += new ToolClickEventHandler(m_ToolbarMgr_ToolClick);
            m_ToolbarMgr.ToolValueChanged += new ToolEventHandler(m_ToolbarMgr_ToolValueChanged);
            m_ToolbarMgr.AfterToolCloseup += new ToolDropdownEventHandler(m_ToolbarMgr_AfterToolCloseup);
            m_ToolStrip.UpdateToolInfo += new EventHandler(m_ToolStrip_UpdateToolInfo);
            m_DockMgr.PaneActivate += new ControlPaneEventHandler(m_DockMgr_PaneActivate);
            this.View = view;
            m_DockMgr.ImageList = owningMgr.ImageList;

            // The inner view becomes the first control pane of this wrapper's own dock manager.
            // OnLoad depends on it being at index 0 of ControlPanes.
            m_DockMgr.DockControls(new Control[] { m_View }, DockedLocation.DockedTop, ChildPaneStyle.VerticalSplit);
            m_DockMgr.BeforePaneButtonClick += new CancelablePaneButtonEventHandler(m_DockMgr_BeforePaneButtonClick);
            // For LabVIEW ActiveX control hosting and OnMouseActivate / OnActivate workarounds
            this.MouseActivate += new EventHandler(m_Frame.ViewWrapper_MouseActivate);
            // Disable the context menus provided by the docking manager because they are inconsistent with Pane menus and are completely useless.
            m_DockMgr.UseDefaultContextMenus = false;
        }

        private void m_DockMgr_BeforePaneButtonClick(object sender, CancelablePaneButtonEventArgs e)
        {
            if (e.Button == PaneButton.Close)
            {
                mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(e.Pane);
                m_Frame.SendViewClosed(wrapper.View);
            }
        }

        internal ViewWrapper InnerView { get { return m_View; } }
        internal UltraDockManager OwningDockMgr { get { return m_OwningDockMgr; } }
        /// <summary>
        /// Gets whether the pane for this view was previously an MDI child.
        /// </summary>
        public bool WasMDIChild
        {
            get { return m_WasMDIChild; }
            internal set { m_WasMDIChild = value; }
        }
        /// <summary>
        /// Gets the docking pane that this wrapper lives in from the dock manager that was passed to the constructor.
        /// </summary>
        internal DockableControlPane Pane
        {
            get
            {
                DockableControlPane pane = null;

                // Returns null when the owning dock manager has no pane keyed by this view's
                // unique name.
                PaneHelpers.TryGetPane(m_OwningDockMgr, View.GetUniqueName(), out pane);

                return pane;
            }
        }

        /// <summary>
        /// Gets this view's toolbar.
        /// </summary>
        public mswToolStrip ToolStrip { get { return m_ToolStrip; } }
        /// <summary>
        /// Gets the current view this wrapper contains.
        /// </summary>
        public ViewInfo View
        {
            get { return m_ViewInfo; }
            private set
            {
                // Assigning the same view again does nothing. Otherwise the handlers move from the
                // old view to the new one, so events from the old view stop reaching this wrapper.
                if (m_ViewInfo != value)
                {
                    if (m_ViewInfo != null)
                    {
                        m_ViewInfo.NameChanged -= new EventHandler(view_NameChanged);
                        m_ViewInfo.ImageChanged -= new EventHandler(view_ImageChanged);
                        m_ViewInfo.HWndChanged -= new EventHandler(view_HWndChanged);
                    }
                    m_ViewInfo = value;
                    // The control name equals the unique view name, which is also the key of the
                    // pane that holds it.
                    Name = m_ViewInfo.GetUniqueName();
                    m_ViewInfo.WrappingView = this;
                    m_ViewInfo.NameChanged += new EventHandler(view_NameChanged);
                    m_ViewInfo.ImageChanged += new EventHandler(view_ImageChanged);
                    m_ViewInfo.HWndChanged += new EventHandler(view_HWndChanged);
                    SwitchTo(m_ViewInfo.HWnd);
                }
            }
        }
        /// <summary>
        /// The dock manager that is used to manage the layout of subviews.
        /// </summary>
        internal UltraDockManager DockMgr { get { return m_DockMgr; } }

        /// <summary>
        /// Gets the view that the mouse is currently hovering over.
        /// </summary>
        public ViewInfo HoverView
        {
            get { return m_HoverView; }
            private set
            {
                if (HoverView != value)
                {
                    m_HoverView = value;
                    // The HoverViewChanged event fires only when the value actually changes.
                    Helpers.SendEvent( HoverViewChanged, this, new EventArgsWithView( m_HoverView ) );
                }
            }
        }

        /// <summary>
        /// Adds a sub view to this view wrapper.
        /// </summary>
        /// <param name="view">The view to add as a subview.</param>
        /// <param name="relativeView">The view that <paramref name="view"/> should be positioned relative to.</param>
        /// <param name="pos">The position relative to <paramref name="relativeView"/> that <paramref name="view"/> should be placed.</param>
        /// <param name="size">The initial size of the pane that <paramref name="view"/> will live in. Use -1 for auto sizing.</param>
        /// <param name="sizeIsPercent">Whether the value in <paramref name="size"/> should be used as an absolute size, or as
        /// a percentage of the total width/height of this wrapper.</param>
        /// <param name="fixedSize">Whether the pane that <paramref name="view"/> will live in should be resizable at runtime.</param>
        public void AddSubView(ViewInfo view, ViewInfo relativeView, PaneHelpers.wPanePosition pos, int size, bool sizeIsPercent, bool fixedSize)
        {
            ViewInfo subView;
            // A view already listed as a sub-view is ignored, so adding it twice has no effect.
            if (ViewInfo.FindView(m_Views, view.ViewID, out subView))
            {
                return;
            }
            int index = m_DockMgr.ControlPanes.IndexOf(view.GetUniqueName());

            // A pane with this key already exists in the sub-dock manager. Its wrapper's view is
            // recorded and shown instead of creating a second pane.
            if (index != -1) //does the view already exist?
            {
                mswViewWrapper mswView = PaneHelpers.ViewWrapperFromPane(m_DockMgr.ControlPanes[index]);
                m_Views.Add(mswView.View);
                m_Frame.ShowView(mswView.View, false);
                return;
            }

            DockableControlPane pane = null;
            mswViewWrapper mswViewWrapper = null;
            bool createNewPane = true;

            // A view that replaces another reuses the old pane. The pane is re-keyed to the new
            // unique name so that later lookups by name find it. The old view is dropped from both
            // sub-view lists before its wrapper switches to the new view.
            if (!view.ReplaceViewID.IsEmpty())
            {
                int replaceIndex = m_DockMgr.ControlPanes.IndexOf(view.ReplaceViewID.ToString());
                if (replaceIndex != -1)
                {
                    createNewPane = false;
                    pane = m_DockMgr.ControlPanes[replaceIndex];
                    pane.Text = view.Name;
                    pane.Key = view.GetUniqueName();
                    mswViewWrapper = PaneHelpers.ViewWrapperFromPane(pane);
                    View.RemoveSubView(mswViewWrapper.View);
                    m_Views.Remove(mswViewWrapper.View);

                    mswViewWrapper.ReplaceWith(view);
                }
            }
            // createNewPane is still true when no replacement ID was given, or when no pane
            // carried that ID.
            if (createNewPane)
            {
                pane = new DockableControlPane(view.GetUniqueName(), view.Name);
                mswViewWrapper = new mswViewWrapper(m_Frame, m_DockMgr, view);
                pane.Control = mswViewWrapper;
                // Get the pane we'll add this view into based on its DockLocation
                DockablePanesCollection owningPanes = PaneHelpers.GetPaneForView(m_DockMgr, view, ChildPaneStyle.VerticalSplit).Panes;
                // Add the view
                int newIndex = owningPanes.Add(pane);
                // Decide which pane it should be docked relative to
                if (relativeView != null && object.ReferenceEquals(relativeView.WrappingView.OwningDockMgr, m_DockMgr))
                    owningPanes[newIndex].RepositionToPane(relativeView.WrappingView.Pane, pos);
                // If the user provided a specific pane size we'll apply that after adding the pane to get it correct the first time.
                if (size != -1)
                {
                    // A size of -1 leaves sizing to the dock manager.
                    int nSize = size;
                    // sizeIsPercent is used to determine if size is an absolute size value
                    // or a percentage of the size of this wrapper
                    if (sizeIsPercent)
                    {
                        // A percentage is taken of the height for top or bottom docking and of the
                        // width otherwise, using integer division. For example, height 590 with
                        // size 25 gives 590*25/100 = 147.
                        DockedLocation location = PaneHelpers.GetDockLocation(view);

                        if (location == DockedLocation.DockedTop || location == DockedLocation.DockedBottom)
                            nSize = (this.Size.Height * size) / 100;
                        else
                            nSize = (this.Size.Width * size) / 100;
                    }
                    // the `Pane` refers to the actual DockablePane object that represents this view.
                    // This is a crazy API here, its really too hard to get to.
                    owningPanes[newIndex].Parent.Size = new Size(nSize, nSize);
                }
                // if this view is separate, then unpin it from the top level
                if ((view.ViewType & ViewInfo.mxViewType.mxViewUnpinned) ==
                    ViewInfo.mxViewType.mxViewUnpinned)
                    pane.Unpin();
            }
            // Appearance, resize, caption and close/pin settings apply on both the new-pane path
            // and the replace path.
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            appearance.Image = view.ImageIndex;
            pane.Settings.Appearance = appearance;

            if (fixedSize)
                pane.Settings.AllowResize = DefaultableBoolean.False;

            pane.Settings.ShowCaption = mswUIHelpers.DefaultableBoolean(view.ShowCaption);

            View.AddSubView(view);
            m_Views.Add(view);
            
            m_Frame.CheckViewNeeded(view);

            // The Pane property looks up the pane by unique name in the wrapper's owning dock
            // manager. It is null when no pane has that key.
            if (mswViewWrapper.Pane != null)
            {
                mswViewWrapper.Pane.Settings.AllowClose = mswUIHelpers.DefaultableBoolean(view.CanClose);
                mswViewWrapper.Pane.Settings.AllowPin = mswUIHelpers.DefaultableBoolean(view.CanPin);
            }

            // These handlers are removed again in Dispose. Any handler added here needs a matching
            // removal there.
            view.DisplayedChanged += new EventHandler(m_Frame.view_DisplayedChanged);
            view.ViewStateChanged += new EventHandler(m_Frame.view_ViewStateChanged);
            view.CanCloseChanged += new EventHandler(m_Frame.view_CanCloseChanged);
            view.CanPinChanged += new EventHandler(m_Frame.view_CanPinChanged);
            
        }

        /// <summary>
        /// Replaces this view's inner window with the window of another view.
        /// </summary>
        /// <param name="view">View that will replace this wrapper's inner view.</param>
        public void ReplaceWith(ViewInfo view)
        {
            View = view;
        }

        internal void UpdateViews()
        {
        }

        internal void SwitchTo(ViewInfo view)
        {
            SwitchTo(view.HWnd);
        }

        internal void SwitchTo(int hwnd)
        {
            m_View.SwitchTo(hwnd);
        }

        /// <summary>
        /// Begins making any of a number of changes to this view.
        /// </summary>
        /// <param name="type">Whacht type of change to begin.</param>
        public void BeginChanges(BeginChangeType type)
        {
            // Both BeginChanges and EndChanges check the calling thread, so toolbar rebuilds
            // happen only on the frame's thread.
            m_Frame.CheckThread();
            if ((type & BeginChangeType.toolbar) == BeginChangeType.toolbar)
            {
                m_ToolbarMgr.BeginUpdate();
                // Toolbar events stay off and all tools are cleared while the toolbar is rebuilt.
                // EndChanges must be called with the same flag to turn the events back on and end
                // the update.
                m_ToolbarMgr.EventManager.AllEventsEnabled = false;
                m_ToolbarMgr.Tools.Clear();
                ToolStrip.BeginChanges();
            }
        }

        /// <summary>
        /// Ends a set of changes that were initiated by a call to <see cref="BeginChanges"/>.
        /// </summary>
        /// <param name="type">What type of change should be ended. It is an error to end a change
        /// that was never started.</param>
        public void EndChanges(BeginChangeType type)
        {
            m_Frame.CheckThread();
            if ((type & BeginChangeType.toolbar) == BeginChangeType.toolbar)
            {
                ToolStrip.BeforeEndChanges();
                // After the rebuild, a leftover separator tool is removed if one exists.
                int index = m_ToolbarMgr.Tools.IndexOf(mswToolStrip.SeparatorKey);
                if (index != -1)
                    m_ToolbarMgr.Tools.Remove(m_ToolbarMgr.Tools[index]);

                ToolStrip.AfterEndChanges();
                m_ToolbarMgr.EventManager.AllEventsEnabled = true;
                m_ToolbarMgr.EndUpdate();
            }
        }

        /// <summary>
        /// Sizes the pane that this view lives in to this view's content.
        /// </summary>
        /// <param name="rect">Rectangle that is the size of the content.</param>
        /// <returns>Number of pixels used to expand or shrink the container surrounding the content.</returns>
        /// <remarks>The result is necessarily inexact. The design time UI expands this view until it 
        /// is the ideal size based upon an estimate.</remarks>
        internal int SizeToContent(out Rectangle rect)
        {
            return m_View.SizeToContent(out rect);
        }

        /// <summary>
        /// Hides and deactivates this wrapper's pane. The pane can then be moved or repositioned.
        /// </summary>
        /// <remarks>Hidden windows are not part of the tab order!</remarks>
        internal void AutoHidePane()
        {
            // only if we are docked
            if (Pane.DockedState == DockedState.Docked)
            {
                m_WasMDIChild = false;
                Pane.IsMdiChild = false;
                Pane.Unpin();
            }
        }

        /// <summary>
        /// Makes this wrapper's pane the child of the main window.
        /// </summary>
        /// <remarks>This is used to take an AutoHidden pane and make it permanent</remarks>
        internal void PinPane()
        {
            // Only an unpinned pane has anything to pin back
            if (!Pane.Pinned)
            {
                m_WasMDIChild = false;
                Pane.IsMdiChild = false;
                Pane.Pin();
            }
        }

        /// <summary>
        /// Makes this wrapper's pane invisible and completely inactive.
        /// </summary>
        internal void HidePane()
        {
            if (Pane == null) return;
            if (!Pane.Closed)
            {
                // The MDI-child state is remembered before closing, so that ShowPane can restore
                // it.
                m_WasMDIChild = Pane.IsMdiChild;
                Pane.IsMdiChild = false;
                Pane.Close();
            }
        }


        /// <summary>
        /// Makes this wrapper's pane visible.
        /// </summary>
        /// <param name="activate">True to make the pane active as well, otherwise false.</param>
        internal void ShowPane(bool activate)
        {
            // A pane that is already an MDI child stays one. Otherwise it takes back the state
            // saved by HidePane.
            if ( ! Pane.IsMdiChild )
                Pane.IsMdiChild = m_WasMDIChild;
            Pane.Show();

            if (activate)
                Pane.Activate();
        }

        /// <summary>
        /// Make this view float in its own window.
        /// </summary>
        internal void FloatPane()
        {
            Rectangle rect = RectangleToScreen(DisplayRectangle);
            Rectangle sizeRect;
            // the size of this wrapper's content might be bigger than the actual size
            // of the wrapper used for design, compensate for this.
            if (SizeToContent(out sizeRect) == 0)
                sizeRect = rect;
            else
            {
                // Make sure the location is the same but the size is at least as big as the initial size.
                // note that we don't want the sizing rect to change to the size of the screen
                sizeRect.Location = this.RectangleToScreen(this.DisplayRectangle).Location;
                // Inflate grows each side. A 300x200 content rectangle becomes 340x270.
                sizeRect.Inflate(20, 35);    // account for border window
            }
            // The 20,20 offset moves the floating window down and to the right of where the pane
            // was.
            sizeRect.Offset(20, 20);
            FloatPane(sizeRect);
        }

        /// <summary>
        /// Make this view float in its own window.
        /// </summary>
        /// <param name="rect">Rectangle describing the initial size and position of the pane.</param>
        internal void FloatPane(Rectangle rect)
        {
            // An unpinned floating pane is pinned before floating, so that Float acts on a real
            // window.
            if (!Pane.Pinned && Pane.DockedState == DockedState.Floating)
                Pane.Pin();
            Helpers.NIConstrainRectToMonitor(ref rect);
            Pane.Float(true, rect);
            // Do not move windows offscreen
            Rectangle paneRectangle = RectangleToScreen(DisplayRectangle);
            // If the floated window ends up outside the working area of its monitor, it is
            // constrained and floated again at the corrected rectangle.
            if (!Screen.GetWorkingArea(paneRectangle).Contains(paneRectangle))
            {
                Helpers.NIConstrainRectToMonitor(ref paneRectangle);
                Pane.Float(false, paneRectangle);
            }
            m_WasMDIChild = false;
        }

        /// <summary>
        /// Dock this view in its parent window.
        /// </summary>
        internal void DockPane()
        {
            // Leaving MDI gives the docked pane half of this wrapper's width and height. For
            // example, 590x590 becomes 295x295.
            if (Pane.IsMdiChild)
                Pane.ParentDocked.Size = new Size(Size.Width / 2, Size.Height / 2);
            Pane.IsMdiChild = false;
            m_WasMDIChild = false;
            Pane.Dock(true);
        }

        /// <summary>
        /// Recursively gets the pane from this view wrapper or any it's sub view wrappers.
        /// </summary>
        /// <returns>The pane for this wrapper, or for any of it's sub view wrappers.</returns>
        internal DockableControlPane RecurseGetActivePane()
        {
            // The search descends while the active sub-pane holds a wrapper. The innermost wrapper
            // returns its own pane.
            mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(m_DockMgr.ActivePane);
            if (wrapper != null)
                return wrapper.RecurseGetActivePane();
            return Pane;
        }

        private void m_DockMgr_PaneActivate(object sender, ControlPaneEventArgs e)
        {
            m_LastActiveSubPane = e.Pane;
        }

        private void view_ImageChanged(object sender, EventArgs e)
        {
            // These handlers dereference Pane, which assumes the pane is still in the owning dock
            // manager.
            Pane.Settings.Appearance.Image = View.ImageIndex;
        }

        private void view_NameChanged(object sender, EventArgs e)
        {
            Pane.Text = View.Name;
        }

        void m_ToolStrip_UpdateToolInfo(object sender, EventArgs e)
        {
            m_Frame.Toolbar_UpdateToolInfo(sender, e);
        }

        void m_ToolbarMgr_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Clicking a tool first activates the last active sub-pane, or this pane, so the frame
            // handles the click in the right context.
            DoActivate();
            m_Frame.ToolClicked(sender, e);
        }

        void m_ToolbarMgr_ToolValueChanged(object sender, ToolEventArgs e)
        {
            m_Frame.ToolValueChanged(sender, e);
            // Clearing ActiveTool takes focus away from the tool after its value is handled. After
            // a dropdown closes, the same is done only for combo boxes.
            m_ToolbarMgr.ActiveTool = null;
        }

        void m_ToolbarMgr_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            if (e.Tool is ComboBoxTool)
                m_ToolbarMgr.ActiveTool = null;
        }

        private void view_HWndChanged(object sender, EventArgs e)
        {
            SwitchTo(View.HWnd);
            SidePanel sidePanel = this.Parent as SidePanel;
            Rectangle rect;
            // Inside a side panel, the panel is resized to the new window's content. A result of 0
            // leaves it alone.
            if (sidePanel != null && SizeToContent(out rect) != 0)
                sidePanel.Size = rect.Size;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (View.IsContainer)
            {
                // Index 0 is the inner view pane docked in the constructor. A container shows only
                // its sub-views, so that pane is closed after the sub-views are added.
                DockableControlPane pane = m_DockMgr.ControlPanes[0];
                foreach (ViewInfo subView in View.SubViews)
                    AddSubView(subView, null, PaneHelpers.wPanePosition.Last, -1, true, false);
                // Make this one inactive and invisible...
                pane.Close();
            }
        }

        //     WM_MOUSEACTIVATE enables us to work around the lack of OnMouseActivate and OnActivate for this View
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first so that normal message processing finishes before the
            // activation workaround starts. The workaround only adds to it; it never replaces it.
            base.WndProc(ref m);
            //     WM_MOUSEACTIVATE or WM_SETFOCUS enables us to work around the lack of OnMouseActivate and OnActivate for this View
            if ((m.Msg == (int)windowMessages.WM_MOUSEACTIVATE || m.Msg == (int)windowMessages.WM_SETFOCUS)
                && !m_Frame.IsLoading
                && !m_Frame.IsSerializing
                && !m_Activating
                && !this.Disposing)
            {
                if (MouseActivate != null)
                    MouseActivate(this, EventArgs.Empty);
                // Pane.Activate can send WM_SETFOCUS back to this window. m_Activating stops that
                // message from starting another activation, so the nested call returns without
                // doing anything.
                if (Pane != null && !Pane.IsActive)
                {
                    m_Activating = true;
                    Pane.Activate();
                    m_Activating = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            this.MouseActivate -= new EventHandler(m_Frame.ViewWrapper_MouseActivate);
            // Each sub-view is removed from the dock manager, marked Removed, has its wrapper
            // disposed and its frame handlers detached, in that order.
            foreach (ViewInfo view in View.SubViews)
            {
                DockableControlPane dockedPane;
                if (PaneHelpers.TryGetPane(m_DockMgr, view.GetUniqueName(), out dockedPane))
                {
                    view.WrappingView.Visible = false;
                    m_DockMgr.ControlPanes.Remove(dockedPane);
                }

                //first, set the state to removed so that any future call to display the view will fail.
                view.ViewState = ViewInfo.State.Removed;
                if (view.WrappingView != null)
                {
                    this.Controls.Remove(view.WrappingView);
                    view.WrappingView.Dispose();
                }
                
                view.DisplayedChanged -= new EventHandler(m_Frame.view_DisplayedChanged);
                view.ViewStateChanged -= new EventHandler(m_Frame.view_ViewStateChanged);
                view.CanCloseChanged -= new EventHandler(m_Frame.view_CanCloseChanged);
                view.CanPinChanged -= new EventHandler(m_Frame.view_CanPinChanged);

                m_Views.Remove(view);
            }

            // The link from the view back to this wrapper is cleared once every sub-view has been
            // torn down.
            View.WrappingView = null;

            m_ToolbarMgr.ToolClick -= new ToolClickEventHandler(m_ToolbarMgr_ToolClick);
            m_ToolbarMgr.ToolValueChanged -= new ToolEventHandler(m_ToolbarMgr_ToolValueChanged);
            m_ToolbarMgr.AfterToolCloseup -= new ToolDropdownEventHandler(m_ToolbarMgr_AfterToolCloseup);

            m_ToolStrip.UpdateToolInfo -= new EventHandler(m_ToolStrip_UpdateToolInfo);
            m_ViewInfo.NameChanged -= new EventHandler(view_NameChanged);
            m_ViewInfo.ImageChanged -= new EventHandler(view_ImageChanged);
            m_ViewInfo.HWndChanged -= new EventHandler(view_HWndChanged);

            // Tools are cleared from each toolbar before the manager's own tool and toolbar
            // collections are cleared.
            using (ToolbarsCollection.ToolbarEnumerator enumerator = m_ToolbarMgr.Toolbars.GetEnumerator())
            {
                while (enumerator.MoveNext())
                    enumerator.Current.Tools.Clear();
            }
            m_ToolbarMgr.Tools.Clear();
            m_ToolbarMgr.Toolbars.Clear();

            m_ToolStrip.Dispose();

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void DoActivate()
        {
            // The remembered sub-pane may since have been removed from the dock manager. The
            // Contains check falls back to this wrapper's pane in that case.
            if( m_LastActiveSubPane != null
                && m_DockMgr.ControlPanes.Contains( m_LastActiveSubPane ) )
                m_LastActiveSubPane.Activate();
            else if (Pane != null)
                Pane.Activate();
        }

        internal void ReadLayout(System.IO.Stream stream)
        {
            try
            {
                // A layout stream that cannot be read is reported and ignored. The current layout
                // stays in place.
                m_DockMgr.LoadFromBinary(stream);
            }
            catch (Exception ex)
            {
                MessageSink.Sink.DebugFail(this, ex);
            }
        }

        internal void DoCloseMenus()
        {
            // Only the first open popup menu is closed.
            foreach (ToolBase tool in m_ToolbarMgr.Toolbars["m_ToolStrip"].Tools)
            {
                PopupMenuTool menu = tool as PopupMenuTool;
                if (menu != null && menu.IsOpen)
                {
                    menu.ClosePopup();
                    return;
                }
            }
        }

        internal void UpdateHoverView()
        {
            // Without sub-views the hover view is never changed.
            if (View.SubViews.Count == 0)
                return;
            
            DockablePaneBase paneOver = m_DockMgr.PaneFromPosition(Control.MousePosition, false);
            if (paneOver != null)
            {
                mswViewWrapper wrapper = PaneHelpers.ViewWrapperFromPane(paneOver);

                if (wrapper != null)
                    HoverView = wrapper.View;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            UltraToolbar ultraToolbar1 = new UltraToolbar("m_ToolStrip");
            this.m_DockMgr = new UltraDockManager(this.components);
            this._mswViewWrapperUnpinnedTabAreaLeft = new UnpinnedTabArea();
            this._mswViewWrapperUnpinnedTabAreaRight = new UnpinnedTabArea();
            this._mswViewWrapperUnpinnedTabAreaTop = new UnpinnedTabArea();
            this._mswViewWrapperUnpinnedTabAreaBottom = new UnpinnedTabArea();
            this._mswViewWrapperAutoHideControl = new AutoHideControl();
            this._ViewWrapper_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this.m_ToolbarMgr = new UltraToolbarsManager(this.components);
            this._ViewWrapper_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._ViewWrapper_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._ViewWrapper_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.m_DockMgr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ToolbarMgr)).BeginInit();
            this.SuspendLayout();
            // 
            // m_DockMgr
            // 
            this.m_DockMgr.CompressUnpinnedTabs = false;
            this.m_DockMgr.DefaultGroupSettings.TabStyle = Infragistics.Win.UltraWinTabs.TabStyle.VisualStudio2005;
            this.m_DockMgr.DefaultPaneSettings.AllowFloating = DefaultableBoolean.False;
            this.m_DockMgr.ShowMenuButton = DefaultableBoolean.False;
            this.m_DockMgr.DefaultPaneSettings.PaddingTop = 0;
            this.m_DockMgr.DefaultPaneSettings.ShowCaption = DefaultableBoolean.False;
            this.m_DockMgr.DragWindowStyle = DragWindowStyle.LayeredWindowWithIndicators;
            this.m_DockMgr.HostControl = this;
            this.m_DockMgr.LayoutStyle = DockAreaLayoutStyle.FillContainer;
            this.m_DockMgr.WindowStyle = WindowStyle.VisualStudio2005;
            // 
            // _mswViewWrapperUnpinnedTabAreaLeft
            // 
            this._mswViewWrapperUnpinnedTabAreaLeft.Dock = DockStyle.Left;
            this._mswViewWrapperUnpinnedTabAreaLeft.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._mswViewWrapperUnpinnedTabAreaLeft.Location = new Point(0, 23);
            this._mswViewWrapperUnpinnedTabAreaLeft.Name = "_mswViewWrapperUnpinnedTabAreaLeft";
            this._mswViewWrapperUnpinnedTabAreaLeft.Owner = this.m_DockMgr;
            this._mswViewWrapperUnpinnedTabAreaLeft.Size = new Size(0, 567);
            this._mswViewWrapperUnpinnedTabAreaLeft.TabIndex = 5;
            // 
            // _mswViewWrapperUnpinnedTabAreaRight
            // 
            this._mswViewWrapperUnpinnedTabAreaRight.Dock = DockStyle.Right;
            this._mswViewWrapperUnpinnedTabAreaRight.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._mswViewWrapperUnpinnedTabAreaRight.Location = new Point(590, 23);
            this._mswViewWrapperUnpinnedTabAreaRight.Name = "_mswViewWrapperUnpinnedTabAreaRight";
            this._mswViewWrapperUnpinnedTabAreaRight.Owner = this.m_DockMgr;
            this._mswViewWrapperUnpinnedTabAreaRight.Size = new Size(0, 567);
            this._mswViewWrapperUnpinnedTabAreaRight.TabIndex = 6;
            // 
            // _mswViewWrapperUnpinnedTabAreaTop
            // 
            this._mswViewWrapperUnpinnedTabAreaTop.Dock = DockStyle.Top;
            this._mswViewWrapperUnpinnedTabAreaTop.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._mswViewWrapperUnpinnedTabAreaTop.Location = new Point(0, 23);
            this._mswViewWrapperUnpinnedTabAreaTop.Name = "_mswViewWrapperUnpinnedTabAreaTop";
            this._mswViewWrapperUnpinnedTabAreaTop.Owner = this.m_DockMgr;
            this._mswViewWrapperUnpinnedTabAreaTop.Size = new Size(590, 0);
            this._mswViewWrapperUnpinnedTabAreaTop.TabIndex = 7;
            // 
            // _mswViewWrapperUnpinnedTabAreaBottom
            // 
            this._mswViewWrapperUnpinnedTabAreaBottom.Dock = DockStyle.Bottom;
            this._mswViewWrapperUnpinnedTabAreaBottom.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._mswViewWrapperUnpinnedTabAreaBottom.Location = new Point(0, 590);
            this._mswViewWrapperUnpinnedTabAreaBottom.Name = "_mswViewWrapperUnpinnedTabAreaBottom";
            this._mswViewWrapperUnpinnedTabAreaBottom.Owner = this.m_DockMgr;
            this._mswViewWrapperUnpinnedTabAreaBottom.Size = new Size(590, 0);
            this._mswViewWrapperUnpinnedTabAreaBottom.TabIndex = 8;
            // 
            // _mswViewWrapperAutoHideControl
            // 
            this._mswViewWrapperAutoHideControl.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._mswViewWrapperAutoHideControl.Location = new Point(0, 0);
            this._mswViewWrapperAutoHideControl.Name = "_mswViewWrapperAutoHideControl";
            this._mswViewWrapperAutoHideControl.Owner = this.m_DockMgr;
            this._mswViewWrapperAutoHideControl.Size = new Size(0, 0);
            this._mswViewWrapperAutoHideControl.TabIndex = 9;
            // 
            // _ViewWrapper_Toolbars_Dock_Area_Left
            // 
            this._ViewWrapper_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._ViewWrapper_Toolbars_Dock_Area_Left.BackColor = SystemColors.Control;
            this._ViewWrapper_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._ViewWrapper_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
            this._ViewWrapper_Toolbars_Dock_Area_Left.Location = new Point(0, 23);
            this._ViewWrapper_Toolbars_Dock_Area_Left.Name = "_ViewWrapper_Toolbars_Dock_Area_Left";
            this._ViewWrapper_Toolbars_Dock_Area_Left.Size = new Size(0, 567);
            this._ViewWrapper_Toolbars_Dock_Area_Left.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // m_ToolbarMgr
            // 
            this.m_ToolbarMgr.DesignerFlags = 1;
            this.m_ToolbarMgr.DockWithinContainer = this;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.Text = "m_ToolStrip";
            this.m_ToolbarMgr.Toolbars.AddRange(new UltraToolbar[] { ultraToolbar1 });
            // 
            // _ViewWrapper_Toolbars_Dock_Area_Right
            // 
            this._ViewWrapper_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._ViewWrapper_Toolbars_Dock_Area_Right.BackColor = SystemColors.Control;
            this._ViewWrapper_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._ViewWrapper_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
            this._ViewWrapper_Toolbars_Dock_Area_Right.Location = new Point(590, 23);
            this._ViewWrapper_Toolbars_Dock_Area_Right.Name = "_ViewWrapper_Toolbars_Dock_Area_Right";
            this._ViewWrapper_Toolbars_Dock_Area_Right.Size = new Size(0, 567);
            this._ViewWrapper_Toolbars_Dock_Area_Right.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // _ViewWrapper_Toolbars_Dock_Area_Top
            // 
            this._ViewWrapper_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._ViewWrapper_Toolbars_Dock_Area_Top.BackColor = SystemColors.Control;
            this._ViewWrapper_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._ViewWrapper_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
            this._ViewWrapper_Toolbars_Dock_Area_Top.Location = new Point(0, 0);
            this._ViewWrapper_Toolbars_Dock_Area_Top.Name = "_ViewWrapper_Toolbars_Dock_Area_Top";
            this._ViewWrapper_Toolbars_Dock_Area_Top.Size = new Size(590, 23);
            this._ViewWrapper_Toolbars_Dock_Area_Top.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // _ViewWrapper_Toolbars_Dock_Area_Bottom
            // 
            this._ViewWrapper_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._ViewWrapper_Toolbars_Dock_Area_Bottom.BackColor = SystemColors.Control;
            this._ViewWrapper_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._ViewWrapper_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
            this._ViewWrapper_Toolbars_Dock_Area_Bottom.Location = new Point(0, 590);
            this._ViewWrapper_Toolbars_Dock_Area_Bottom.Name = "_ViewWrapper_Toolbars_Dock_Area_Bottom";
            this._ViewWrapper_Toolbars_Dock_Area_Bottom.Size = new Size(590, 0);
            this._ViewWrapper_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.m_ToolbarMgr;
            // 
            // mswViewWrapper
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._mswViewWrapperAutoHideControl);
            this.Controls.Add(this._mswViewWrapperUnpinnedTabAreaTop);
            this.Controls.Add(this._mswViewWrapperUnpinnedTabAreaBottom);
            this.Controls.Add(this._mswViewWrapperUnpinnedTabAreaLeft);
            this.Controls.Add(this._mswViewWrapperUnpinnedTabAreaRight);
            this.Controls.Add(this._ViewWrapper_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._ViewWrapper_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._ViewWrapper_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._ViewWrapper_Toolbars_Dock_Area_Bottom);
            this.Name = "mswViewWrapper";
            this.Size = new Size(590, 590);
            ((System.ComponentModel.ISupportInitialize)(this.m_DockMgr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ToolbarMgr)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
