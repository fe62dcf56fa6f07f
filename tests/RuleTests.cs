/*
 * Tests PaneHelpers and ViewInfo rules without a frame: dock location from view-type flags,
 * choosing or creating a dock area, pane visibility, field merging, and searches over views and
 * sub-views. Views come from NewView, and all of them share one Guid so that their ids differ only
 * by index. Dock managers are built on a bare Form host and disposed with it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using NationalInstruments.SignalExpress.UI;
using Xunit;
using mxViewID = NationalInstruments.SignalExpress.SEWrapper.mxTypes.mxViewID;
using ViewType = NationalInstruments.SignalExpress.UI.ViewInfo.mxViewType;

namespace MSWFrame.Tests
{
	public class RuleTests
	{
		/// <summary>
		/// Every view built here shares this Guid, so two views have the same id exactly when their
		/// indexes match.
		/// </summary>
		private static readonly Guid Kind = new Guid("{11111111-2222-3333-4444-555555555555}");

		/// <summary>
		/// Builds a view with the shared Guid and the given index, named "V" followed by the index.
		/// </summary>
		private static ViewInfo NewView(uint index, ViewType type)
		{
			mxViewID id = new mxViewID();
			id.viewID = Kind;
			id.index = index;
			return new ViewInfo(id, 0, "V" + index, (int)index, type);
		}

		[Fact]
		public void DockLocationFollowsTheFlagsInTheirOrder()
		{
			// Flags are checked in a fixed precedence: DocPane beats Left and gives Bottom, Left
			// beats Right, Right beats Top, and Top beats Bottom. DefaultFloating alone gives Top.
			Assert.Equal(DockedLocation.DockedBottom, PaneHelpers.GetDockLocation(NewView(0, ViewType.mxViewDocPane | ViewType.mxViewLeftPane)));
			Assert.Equal(DockedLocation.DockedLeft, PaneHelpers.GetDockLocation(NewView(0, ViewType.mxViewLeftPane | ViewType.mxViewRightPane)));
			Assert.Equal(DockedLocation.DockedRight, PaneHelpers.GetDockLocation(NewView(0, ViewType.mxViewRightPane | ViewType.mxViewTop)));
			Assert.Equal(DockedLocation.DockedTop, PaneHelpers.GetDockLocation(NewView(0, ViewType.mxViewTop | ViewType.mxViewBottom)));
			Assert.Equal(DockedLocation.DockedBottom, PaneHelpers.GetDockLocation(NewView(0, ViewType.mxViewBottom)));
			Assert.Equal(DockedLocation.DockedTop, PaneHelpers.GetDockLocation(NewView(0, ViewType.mxViewDefaultFloating)));
		}

		[Fact]
		public void GetPaneReusesAFittingAreaAndOtherwiseInsertsATabGroupFirst()
		{
			using (Form host = new Form())
			using (UltraDockManager manager = new UltraDockManager())
			{
				manager.HostControl = host;
				// An existing left vertical split is reused for a Default style or a matching
				// style. A HorizontalSplit request instead creates a new area, inserted first in
				// DockAreas as a 250 by 250 TabGroup. The original split is still returned for
				// later VerticalSplit requests.
				DockAreaPane split = manager.DockControls(new Control[] { new Panel() }, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit);
				Assert.Same(split, PaneHelpers.GetPane(manager, DockedLocation.DockedLeft, ChildPaneStyle.Default));
				Assert.Same(split, PaneHelpers.GetPane(manager, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit));

				DockAreaPane created = PaneHelpers.GetPane(manager, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit);
				Assert.NotSame(split, created);
				Assert.Same(created, manager.DockAreas[0]);
				Assert.Equal(ChildPaneStyle.TabGroup, created.ChildPaneStyle);
				Assert.Equal(new System.Drawing.Size(250, 250), created.Size);
				Assert.Same(split, PaneHelpers.GetPane(manager, DockedLocation.DockedLeft, ChildPaneStyle.VerticalSplit));
			}
		}

		[Fact]
		public void APaneIsVisibleWhenOpenAndTheSelectedTabOfAVisibleGroup()
		{
			using (Form host = new Form())
			using (UltraDockManager manager = new UltraDockManager())
			{
				manager.HostControl = host;
				DockAreaPane tabs = manager.DockControls(new Control[] { new Panel(), new Panel() }, DockedLocation.DockedRight, ChildPaneStyle.TabGroup);
				DockableControlPane first = (DockableControlPane)tabs.Panes[0];
				DockableControlPane second = (DockableControlPane)tabs.Panes[1];
				// In a tab group only the selected, open tab counts as visible, so closing the
				// first tab makes the second visible. Split panes are visible individually. A
				// hidden manager or a null pane yields false.
				Assert.True(PaneHelpers.CalculateVisible(first));
				Assert.False(PaneHelpers.CalculateVisible(second));
				first.Close();
				Assert.False(PaneHelpers.CalculateVisible(first));
				Assert.True(PaneHelpers.CalculateVisible(second));

				DockAreaPane split = manager.DockControls(new Control[] { new Panel(), new Panel() }, DockedLocation.DockedTop, ChildPaneStyle.VerticalSplit);
				Assert.True(PaneHelpers.CalculateVisible((DockableControlPane)split.Panes[1]));
				manager.Visible = false;
				Assert.False(PaneHelpers.CalculateVisible((DockableControlPane)split.Panes[1]));
				Assert.False(PaneHelpers.CalculateVisible(null));
			}
		}

		[Fact]
		public void UpdateViewTakesTheFieldsOfTheSameIdAndMergesSubViews()
		{
			ViewInfo view = NewView(1, ViewType.mxViewLeftPane);
			view.HWnd = 42;
			ViewInfo other = NewView(1, ViewType.mxViewRightPane);
			other.Name = "Renamed";
			other.CanClose = false;
			other.SubViews.Add(NewView(2, ViewType.mxViewDocPane));
			// For the same id, UpdateView copies name, type and CanClose but keeps the existing
			// HWnd of 42, and merges in the sub-views.
			view.UpdateView(other);
			Assert.Equal("Renamed", view.Name);
			Assert.Equal(ViewType.mxViewRightPane, view.ViewType);
			Assert.False(view.CanClose);
			Assert.Equal(42, view.HWnd);
			Assert.True(view.ContainsSubView(other.SubViews[0]));

			ViewInfo stranger = NewView(3, ViewType.mxViewTop);
			stranger.CanPin = false;
			// A view with a different id leaves the name unchanged, yet its CanPin value is still
			// copied.
			view.UpdateView(stranger);
			Assert.Equal("Renamed", view.Name);
			Assert.False(view.CanPin);
		}

		[Fact]
		public void FindViewSearchesEachLevelBeforeSubViewsAndFindSimilarViewOnlyTheLevel()
		{
			ViewInfo top = NewView(1, ViewType.mxViewDocPane);
			ViewInfo nested = NewView(2, ViewType.mxViewDocPane);
			ViewInfo sibling = NewView(2, ViewType.mxViewLeftPane);
			top.AddSubView(nested);
			List<ViewInfo> views = new List<ViewInfo>(new ViewInfo[] { top, sibling });

			ViewInfo match;
			// FindView scans the whole top level before any sub-views, so a top-level sibling with
			// the same id wins over the nested view. An empty list returns false and sets the
			// result to null.
			Assert.True(ViewInfo.FindView(views, nested.ViewID, out match));
			Assert.Same(sibling, match);
			views.Remove(sibling);
			Assert.True(ViewInfo.FindView(views, nested.ViewID, out match));
			Assert.Same(nested, match);
			Assert.False(ViewInfo.FindView(new List<ViewInfo>(), nested.ViewID, out match));
			Assert.Null(match);

			mxViewID unknown = nested.ViewID;
			unknown.index = 99;
			// FindSimilarView matches only on the Guid at the top level, so index 99 still finds
			// top. A fresh Guid finds nothing.
			Assert.True(ViewInfo.FindSimilarView(views, unknown, out match));
			Assert.Same(top, match);
			unknown.viewID = Guid.NewGuid();
			Assert.False(ViewInfo.FindSimilarView(views, unknown, out match));
		}

		[Fact]
		public void AddSubViewKeepsTheViewAlreadyListedWithThatId()
		{
			ViewInfo parent = NewView(1, ViewType.mxViewDocPane);
			ViewInfo child = NewView(2, ViewType.mxViewDocPane);
			// Adding a view whose id is already listed returns the listed view and keeps the list
			// at one entry. Removing by a view with the same id removes that entry.
			Assert.Same(child, parent.AddSubView(child));
			ViewInfo twin = NewView(2, ViewType.mxViewTop);
			Assert.Same(child, parent.AddSubView(twin));
			Assert.Single(parent.SubViews);
			Assert.True(parent.IsContainer);
			parent.RemoveSubView(twin);
			Assert.Empty(parent.SubViews);
		}
	}
}
