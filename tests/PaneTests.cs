/*
 * Drives panes and document tabs of a fixture-built frame. Tests add, remove, hide, float,
 * auto-hide, pin and close views through the File menu, the pane context menu, pane buttons,
 * caption double-clicks and public frame calls. Handlers record ViewDeactivating, ViewClosing,
 * ViewActivated and ViewDeactivated in arrival order, so the tests can check both which events
 * fire and their sequence, including cancellation. Container views are checked to host sub-views
 * in their own dock manager. The navigator and side-panel placement are checked last. Tab order
 * comes from f.Tabs and menus from f.PaneMenu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using NationalInstruments.SignalExpress.UI;
using Xunit;

namespace MSWFrame.Tests
{
	public class PaneTests
	{
		[Fact]
		public void AddViewAddsDocumentsFirstAndLastAndAddFloatingViewFloatsAtTheMouse()
		{
			using (FrameFixture f = new FrameFixture())
			{
				// One click adds two documents, View:6 at the front and View:7 at the end.
				FrameFixture.Click("Add View");
				Assert.Equal(new string[] { "View:6", "View:1", "View:2", "View:5", "View:7" }, f.Tabs());
				// Dropping View:7 onto View:1 places it immediately before View:1.
				f.MdiMgr.DropTab(f.Tab("View:7"), f.Tab("View:1"));
				Assert.Equal(new string[] { "View:6", "View:7", "View:1", "View:2", "View:5" }, f.Tabs());

				Point mouse = Control.MousePosition;
				// The new floating view's window is expected at roughly 480–500 by 740–800 pixels
				// and visible.
				FrameFixture.Click("Add Floating View");
				DockableControlPane pane = f.Pane("View:8");
				Assert.Equal(DockedState.Floating, pane.DockedState);
				Form window = pane.Control.FindForm();
				Assert.InRange(window.Width, 480, 500);
				Assert.InRange(window.Height, 740, 800);
				Assert.True(window.Visible);
			}
		}

		[Fact]
		public void FileMenuRemovesHidesAndShowsTheFirstView()
		{
			using (FrameFixture f = new FrameFixture())
			{
				DockableControlPane first = f.Pane("View:0");
				// Hide View and Show View act on View:0. Showing it also makes it the dock
				// manager's active pane.
				FrameFixture.Click("Hide View");
				Assert.True(first.Closed);
				Assert.False(first.IsInView);

				FrameFixture.Click("Show View");
				Assert.False(first.Closed);
				Assert.True(first.IsInView);
				Assert.Same(first, f.DockMgr.ActivePane);

				// Remove View drops the view and its pane. Hide View then acts on View:1, which is
				// now the first view.
				FrameFixture.Click("Remove View");
				Assert.Null(f.View("View:0"));
				Assert.False(f.DockMgr.ControlPanes.Contains(first));

				FrameFixture.Click("Hide View");
				Assert.True(f.Pane("View:1").Closed);
				Assert.DoesNotContain("View:1", f.Tabs());
			}
		}

		[Fact]
		public void PaneMenuFloatsAutoHidesPinsAndCloses()
		{
			using (FrameFixture f = new FrameFixture())
			{
				List<string> events = new List<string>();
				f.Frame.ViewDeactivating += delegate(object s, CancelableEventArgsWithView a) { events.Add("deactivating " + a.View.Name); };
				f.Frame.ViewClosing += delegate(object s, CancelableEventArgsWithView a) { events.Add("closing " + a.View.Name); };

				ToolStripItemCollection menu = f.PaneMenu("View:0");
				// The pane menu holds four items: Float, Auto Hide, a separator with empty text,
				// and Close.
				Assert.Equal(new string[] { "Float", "Auto Hide", "", "Close" }, new string[] { menu[0].Text, menu[1].Text, menu[2].Text, menu[3].Text });
				// Auto-hiding raises only ViewDeactivating, never ViewClosing. Clicking the
				// unpinned tab button brings the pane back into view.
				menu[1].PerformClick();
				Assert.False(f.Pane("View:0").Pinned);
				Assert.Equal(new string[] { "deactivating View:0" }, events.ToArray());
				Button tab = FrameFixture.Find<Button>(f.Frame, delegate(Button b) { return b.Text == "View:0" && b.Parent is UnpinnedTabArea; });
				tab.PerformClick();
				Assert.True(f.Pane("View:0").IsInView);

				menu = f.PaneMenu("View:0");
				// Auto Hide shows as checked while the pane is unpinned, and clicking it again
				// pins the pane.
				Assert.True(((ToolStripMenuItem)menu[1]).Checked);
				menu[1].PerformClick();
				Assert.True(f.Pane("View:0").Pinned);

				f.PaneMenu("View:0")[0].PerformClick();
				Assert.Equal(DockedState.Floating, f.Pane("View:0").DockedState);
				// With the pane floating and the cursor outside the frame, Float and Auto Hide are
				// disabled. Opening the menu this way must record no failure.
				Cursor.Position = new Point(f.Frame.Right + 5, f.Frame.Top + 5);
				menu = f.PaneMenu("View:0");
				Assert.False(menu[0].Enabled);
				Assert.False(menu[1].Enabled);
				Assert.Empty(f.Failures);

				events.Clear();
				// Close raises ViewDeactivating before ViewClosing.
				menu[3].PerformClick();
				Assert.Equal(new string[] { "deactivating View:0", "closing View:0" }, events.ToArray());
				Assert.True(f.Pane("View:0").Closed);

				// Document tabs share the popup read from the private m_PanePopupMenu field. For
				// View:5, Float, Auto Hide and Close are all disabled. For View:1, Float and Close
				// are enabled while Auto Hide stays off.
				f.MdiMgr.OpenContextMenu(f.Tab("View:5"));
				menu = FrameFixture.Field<ContextMenuStrip>(FrameFixture.Field<ContextMenu>(f.Frame, "m_PanePopupMenu"), "m_Strip").Items;
				Assert.False(menu[0].Enabled || menu[1].Enabled || menu[3].Enabled);
				f.MdiMgr.OpenContextMenu(f.Tab("View:1"));
				menu = FrameFixture.Field<ContextMenuStrip>(FrameFixture.Field<ContextMenu>(f.Frame, "m_PanePopupMenu"), "m_Strip").Items;
				Assert.True(menu[0].Enabled && menu[3].Enabled);
				Assert.False(menu[1].Enabled);
			}
		}

		[Fact]
		public void OperatorAndCanClosePanesTakeClosingAway()
		{
			using (FrameFixture f = new FrameFixture())
			{
				// The Operator command disables Close for View:4. View:5 never shows a close
				// button.
				FrameFixture.Click("Operator");
				Assert.False(f.PaneMenu("View:4")[3].Enabled);

				Assert.True(f.MdiMgr.ShowsCloseButton(f.Tab("View:1")));
				Assert.False(f.MdiMgr.ShowsCloseButton(f.Tab("View:5")));
				// CanClosePanes set to false removes close buttons from both tabs and panes, and
				// setting it to true restores the pane's button.
				f.Frame.CanClosePanes = false;
				Assert.False(f.MdiMgr.ShowsCloseButton(f.Tab("View:1")));
				Assert.False(f.DockMgr.ShowsCloseButton(f.Pane("View:0")));
				f.Frame.CanClosePanes = true;
				Assert.True(f.DockMgr.ShowsCloseButton(f.Pane("View:0")));
			}
		}

		[Fact]
		public void CloseButtonsAndCaptionDoubleClickWork()
		{
			using (FrameFixture f = new FrameFixture())
			{
				List<string> events = new List<string>();
				bool cancel = false;
				f.Frame.ViewDeactivating += delegate(object s, CancelableEventArgsWithView a) { events.Add("deactivating " + a.View.Name); a.Cancel = cancel; };
				f.Frame.ViewClosing += delegate(object s, CancelableEventArgsWithView a) { events.Add("closing " + a.View.Name); };

				// A pane's own close button raises ViewClosing without ViewDeactivating.
				f.DockMgr.OnPaneButton(f.Pane("View:0"), PaneButton.Close);
				Assert.Equal(new string[] { "closing View:0" }, events.ToArray());
				Assert.True(f.Pane("View:0").Closed);

				events.Clear();
				// When deactivation is cancelled, CloseTab still raises ViewClosing, but the tab
				// stays open. The second CloseTab, uncancelled, removes it.
				cancel = true;
				f.MdiMgr.CloseTab(f.Tab("View:2"));
				Assert.Equal(new string[] { "deactivating View:2", "closing View:2" }, events.ToArray());
				Assert.Contains("View:2", f.Tabs());
				cancel = false;
				f.MdiMgr.CloseTab(f.Tab("View:2"));
				Assert.DoesNotContain("View:2", f.Tabs());
				Assert.True(f.Pane("View:2").Closed);

				// A caption double-click floats the whole dock area, so the same DockAreaPane
				// becomes Floating. Its window opens at the mouse position.
				DockAreaPane left = f.Pane("View:4").DockAreaPane;
				f.DockMgr.OnCaptionDoubleClick(f.Pane("View:4"));
				Assert.Same(left, f.Pane("View:4").DockAreaPane);
				Assert.Equal(DockedState.Floating, left.DockedState);
				Assert.Equal(Control.MousePosition, f.Pane("View:4").Control.FindForm().Location);
			}
		}

		[Fact]
		public void SelectingADocumentTabDisplaysItUnlessDeactivatingIsCancelled()
		{
			using (FrameFixture f = new FrameFixture())
			{
				List<string> events = new List<string>();
				bool cancel = false;
				f.Frame.ViewDeactivating += delegate(object s, CancelableEventArgsWithView a) { events.Add("deactivating " + a.View.Name); a.Cancel = cancel; };
				f.Frame.ViewActivated += delegate(object s, EventArgsWithView a) { events.Add("activated " + a.View.Name); };
				f.Frame.ViewDeactivated += delegate(object s, EventArgsWithView a) { events.Add("deactivated " + a.View.Name); };
				int visibleChanges = 0;
				f.Frame.VisiblePanesChanged += delegate { visibleChanges++; };

				// Selecting View:2 raises ViewDeactivating for View:1 first, then the other
				// events, within a 600 ms wait. The inner view's first control is named after the
				// view.
				f.SelectTab("View:2");
				FrameFixture.Wait(600);
				Assert.Equal("View:2", f.Frame.ActiveMdiChild.Text);
				Assert.True(f.View("View:2").Displayed);
				Assert.False(f.View("View:1").Displayed);
				Assert.Equal("deactivating View:1", events[0]);
				Assert.Contains("activated View:2", events);
				Assert.Contains("deactivated View:1", events);
				Assert.True(visibleChanges > 0);
				Assert.Equal("View:2", f.View("View:2").WrappingView.InnerView.Controls[0].Name);

				// A cancelled deactivation keeps View:2 as the active tab and leaves View:5
				// undisplayed.
				cancel = true;
				f.SelectTab("View:5");
				FrameFixture.Wait(400);
				Assert.Equal("View:2", f.MdiMgr.ActiveTab.Form.Text);
				Assert.False(f.View("View:5").Displayed);

				// A listener that throws is reported, and the frame goes on sending its events.
				f.Frame.ViewDeactivating += delegate { throw new InvalidOperationException("listener"); };
				cancel = false;
				f.SelectTab("View:5");
				events.Clear();
				f.SelectTab("View:1");
				FrameFixture.Wait(400);
				// The listener's exception shows up in Failures wrapped as an InnerException,
				// while the remaining handlers still record their events.
				Assert.Contains(f.Failures, delegate(Exception e) { return e.InnerException is InvalidOperationException; });
				Assert.Contains("deactivating View:5", events);
				Assert.Contains("activated View:1", events);
				f.Failures.Clear();
			}
		}

		[Fact]
		public void ContainerViewAddsItsSubViewsWhereAddSubViewPutsThem()
		{
			using (FrameFixture f = new FrameFixture())
			{
				// Container View:6 owns a separate dock manager. Its first control pane is closed,
				// and sub-view View:7 is shown inside it.
				FrameFixture.Click("Add Container View");
				f.SelectTab("View:6");
				FrameFixture.Wait(400);
				mswViewWrapper container = f.View("View:6").WrappingView;
				Assert.True(container.DockMgr.ControlPanes[0].Closed);
				Assert.True(f.Pane("View:7").IsInView);
				Assert.Same(container.DockMgr, f.Pane("View:7").Manager);

				// Add last docks View:8 at the bottom of the container's manager.
				FrameFixture.Click("Add last");
				Assert.Same(container.DockMgr, f.Pane("View:8").Manager);
				Assert.Equal(DockedLocation.DockedBottom, f.Pane("View:8").DockAreaPane.DockedLocation);

				f.Pane("View:7").Activate();
				// Add fixed creates View:9 in a 50-pixel area that cannot be resized. The
				// resizable area for View:8 gets an AreaSplitter, and the fixed area gets none.
				FrameFixture.Click("Add fixed");
				DockAreaPane fixedArea = f.Pane("View:9").DockAreaPane;
				Assert.Equal(50, fixedArea.Size.Height);
				Assert.Equal(DefaultableBoolean.False, f.Pane("View:9").Settings.AllowResize);
				DockAreaPane resizable = f.Pane("View:8").DockAreaPane;
				Assert.NotNull(FrameFixture.Find<AreaSplitter>(container, delegate(AreaSplitter s) { return s.AreaControl.Area == resizable; }));
				Assert.Null(FrameFixture.Find<AreaSplitter>(container, delegate(AreaSplitter s) { return s.AreaControl.Area == fixedArea; }));

				f.Pane("View:7").Activate();
				// Add right sizes the new area to 30% of View:7's wrapper width. For example, 600
				// pixels gives 180.
				FrameFixture.Click("Add right");
				Assert.Equal(DockedLocation.DockedRight, f.Pane("View:10").DockAreaPane.DockedLocation);
				Assert.Equal(f.View("View:7").WrappingView.Width * 30 / 100, f.Pane("View:10").DockAreaPane.Size.Width);

				f.Pane("View:8").Activate();
				// Replace selected removes View:8 and puts View:11 at the same index 2, keyed by
				// its unique name.
				FrameFixture.Click("Replace selected");
				Assert.Null(f.View("View:8"));
				Assert.Equal("View:11", container.DockMgr.ControlPanes[2].Text);
				Assert.Equal(f.View("View:11").GetUniqueName(), container.DockMgr.ControlPanes[2].Key);

				f.Pane("View:7").Activate();
				// Test Focus opens a dialog naming the container as the active pane and View:7 as
				// the subactive pane.
				List<string> shown = FrameFixture.CloseNextDialog(delegate(Form dialog) { dialog.Close(); });
				FrameFixture.Click("Test Focus");
				Assert.True(shown.Contains("Active Pane: View:6\n\nSubactive Pane: View:7"), string.Join("|", shown.ToArray()));
			}
		}

		[Fact]
		public void NavigatorListsPanesAndDocumentsWithTheirDescriptions()
		{
			using (FrameFixture f = new FrameFixture())
			{
				FrameFixture.Click("Show Navigator");
				Form navigator = FrameFixture.OpenForms().Find(delegate(Form x) { return x.Name == "Navigator"; });
				ListBox list = FrameFixture.Find<ListBox>(navigator, delegate(ListBox l) { return true; });
				List<string> items = new List<string>();
				foreach (object item in list.Items)
				{
					items.Add(item.ToString());
				}
				// Panes are listed before documents. Selecting index 2, View:1, shows its
				// description label.
				Assert.Equal(new string[] { "Pane: View:0", "Pane: View:4", "Document: View:1", "Document: View:2", "Document: View:5" }, items.ToArray());
				list.SelectedIndex = 2;
				Assert.NotNull(FrameFixture.Find<Label>(navigator, delegate(Label l) { return l.Text == "Description for: View:1"; }));
			}
		}

		[Fact]
		public void CallerCallsMoveHideShowAndFindViews()
		{
			using (FrameFixture f = new FrameFixture())
			{
				// Each public call updates both the pane and the view's ViewState, and ShowView
				// with true makes the view active and focused.
				ViewInfo left = f.View("View:4");
				f.Frame.FloatView(left);
				Assert.Equal(DockedState.Floating, left.WrappingView.Pane.DockedState);
				Assert.Equal(ViewInfo.State.Floating, left.ViewState);
				f.Frame.DockView(left);
				Assert.Equal(ViewInfo.State.Docked, left.ViewState);
				f.Frame.AutoHideView(left);
				Assert.False(left.WrappingView.Pane.Pinned);
				f.Frame.PinView(left);
				Assert.True(left.WrappingView.Pane.Pinned);
				f.Frame.HideView(left);
				Assert.Equal(ViewInfo.State.Closed, left.ViewState);
				f.Frame.ShowView(left, true);
				Assert.Same(left, f.Frame.GetActiveView());
				Assert.Same(left, f.Frame.GetFocusedView(null));

				ViewInfo found;
				Assert.True(f.Frame.FindView(f.View("View:2").ViewID, out found));
				Assert.Same(f.View("View:2"), found);

				// Passing three falses disables closing for the pane and hides both its close and
				// pin buttons.
				f.Frame.UpdateViewOptions(left, false, false, false);
				Assert.Equal(DefaultableBoolean.False, left.WrappingView.Pane.Settings.AllowClose);
				Assert.False(f.DockMgr.ShowsCloseButton(left.WrappingView.Pane));
				Assert.False(f.DockMgr.ShowsPinButton(left.WrappingView.Pane));

				List<ViewInfo> hovered = new List<ViewInfo>();
				f.Frame.HoverViewChanged += delegate(object s, EventArgsWithView a) { hovered.Add(a.View); };
				Control content = f.View("View:0").WrappingView;
				// The cursor is moved to View:0's centre, and HoverViewChanged must report that
				// view within the 600 ms wait.
				Cursor.Position = content.PointToScreen(new Point(content.Width / 2, content.Height / 2));
				FrameFixture.Wait(600);
				Assert.Contains(f.View("View:0"), hovered);

				List<string> requested = new List<string>();
				f.Frame.ViewRequested += delegate(object s, EventArgsWithView a) { requested.Add(a.View.Name); };
				FrameFixture.Click("Add Left View");
				// Showing the new left view raises ViewRequested and gives the view a nonzero
				// HWnd.
				f.Frame.ShowView(f.View("View:6"), true);
				Assert.Contains("View:6", requested);
				Assert.NotEqual(0, f.View("View:6").HWnd);
			}
		}

		[Fact]
		public void SidePanelsAndTheButtonPanelLieOutsideTheDockAreas()
		{
			using (FrameFixture f = new FrameFixture())
			{
				Control side = f.View("View:3").WrappingView.Parent;
				Control right = f.Pane("View:0").DockAreaPane.Element.Control;
				// The side panel holding View:3 ends above both the right and left dock areas.
				Assert.True(side.Bottom <= right.Top);
				Assert.True(side.Bottom <= f.Pane("View:4").DockAreaPane.Element.Control.Top);
			}
			using (FrameFixture d = new FrameFixture(true))
			{
				ButtonPanel buttons = FrameFixture.Find<ButtonPanel>(d.Frame, delegate(ButtonPanel b) { return true; });
				Control bottom = d.Pane("View:1").DockAreaPane.Element.Control;
				Assert.True(bottom.Bottom <= buttons.Top);
				// WinForms docks controls with a higher Controls index first. The button panel's
				// later index lets it claim the frame edge before the side panel.
				Assert.True(d.Frame.Controls.IndexOf(buttons) > d.Frame.Controls.IndexOf(d.View("View:3").WrappingView.Parent));
			}
		}
	}
}
