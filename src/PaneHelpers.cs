/*
 * Static helpers linking the Infragistics dock manager to the application's views. They walk from
 * an MDI child form or a dock pane to the hosted mswViewWrapper, look up control panes by key, and
 * pick a dock area for a view. GetPaneForView maps the view's type flags to a side through
 * GetDockLocation, then GetPane reuses or creates a DockAreaPane on that side. No state is kept
 * between calls.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;

namespace NationalInstruments.SignalExpress.UI
{
	public class PaneHelpers
	{
		// Pane positions
		public enum wPanePosition
		{
			Child,		//!< create a top-level pane
			First,		//!< insert pane at beginning of the top-level pane list
			Last,		//!< insert pane at end of the top-level pane list
			Next,		//!< insert pane after an existing pane in the top-level pane list, ignored if no pane specified
			Previous	//!< insert pane before an existing pane in the top-level pane list, ignored if no pane specified
		};

		/// <summary>
		/// Returns null for a null child or for a form that is not an MdiChildForm; otherwise
		/// ViewWrapperFromPane decides from the form's Pane.
		/// </summary>
		internal static mswViewWrapper ViewWrapperFromMDIChild(System.Windows.Forms.Form child)
		{
			if (child != null)
			{
				MdiChildForm mcf = child as MdiChildForm;
				if (mcf != null)
				{
					return ViewWrapperFromPane(mcf.Pane);
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null unless the pane is a DockableControlPane hosting an mswViewWrapper.
		/// </summary>
		internal static mswViewWrapper ViewWrapperFromPane(DockablePaneBase pane)
		{
			DockableControlPane dcp = pane as DockableControlPane;
			if (dcp != null && dcp.Control != null)
			{
				return dcp.Control as mswViewWrapper;
			}
			return null;
		}

		internal static bool TryGetPane(UltraDockManager mgr, string name, out DockableControlPane pane)
		{
			pane = null;
			// The key is checked before the indexer is used; on a miss, pane stays null and the
			// result is false.
			if (mgr.ControlPanes.IndexOf(name) != -1)
			{
				pane = mgr.ControlPanes[name];
				return true;
			}
			return false;
		}

		internal static DockAreaPane GetPane(UltraDockManager mgr, DockedLocation location, ChildPaneStyle childPaneStyle)
		{
			DockAreaPane match = null;
			foreach (DockAreaPane curPane in mgr.DockAreas)
			{
				if (curPane.DockedLocation == location)
				{
					// The first area on that side that passes the style filter (Default accepts
					// any) is kept; a later one replaces it only if IsOuterPane says it lies
					// further out.
					if (match == null || IsOuterPane(curPane, match))
					{
						if (childPaneStyle == ChildPaneStyle.Default || childPaneStyle == curPane.ChildPaneStyle)
						{
							match = curPane;
						}
					}
				}
			}
			if (match != null)
			{
				return match;
			}
			else
			{
				// With no suitable area, a new one is put at the front of DockAreas, sized 250 by
				// 250, with tabbed children.
				match = new DockAreaPane(location);
				mgr.DockAreas.Insert(match, 0);
				// Size is a struct, so a copy is edited and then assigned back.
				System.Drawing.Size size = match.Size;
				size.Width = 250;
				size.Height = 250;
				match.Size = size;
				match.ChildPaneStyle = ChildPaneStyle.TabGroup;
				return match;
			}
		}

		private static bool IsOuterPane(DockAreaPane check, DockAreaPane current)
		{
			if (check.DockedLocation != current.DockedLocation)
			{
				return false;
			}
			if (check.Element == null || current.Element == null || 
				check.Element.Control == null || current.Element.Control == null)
			{
				return false;
			}
			// Screen coordinates let areas hosted in different controls be compared.
			System.Drawing.Rectangle checkRect = check.Element.Control.RectangleToScreen(check.Element.Control.DisplayRectangle);
			System.Drawing.Rectangle currentRect = current.Element.Control.RectangleToScreen(current.Element.Control.DisplayRectangle);
			// Only bottom areas are ranked, by whose bottom edge is lower on screen.
			if (check.DockedLocation == DockedLocation.DockedBottom && checkRect.Bottom > currentRect.Bottom)
			{
				return true;
			}
			return false;
		}

		internal static DockAreaPane GetPaneForView(UltraDockManager mgr, ViewInfo view)
		{
			return GetPane(mgr, GetDockLocation(view), ChildPaneStyle.Default);
		}

		internal static DockAreaPane GetPaneForView(UltraDockManager m_DockMgr, ViewInfo view, ChildPaneStyle childPaneStyle)
		{
			return GetPane(m_DockMgr, GetDockLocation(view), childPaneStyle);
		}

		internal static DockedLocation GetDockLocation(ViewInfo view)
		{
			// The first flag that matches wins, with top as the default; LeftPane|Bottom gives
			// DockedLeft, and DocPane|LeftPane gives DockedBottom.
			DockedLocation loc = DockedLocation.DockedTop;
			if (((ViewInfo.mxViewType.mxViewDocPane & view.ViewType) == ViewInfo.mxViewType.mxViewDocPane))
			{
				loc = DockedLocation.DockedBottom;
			}
			else if (((ViewInfo.mxViewType.mxViewLeftPane & view.ViewType) == ViewInfo.mxViewType.mxViewLeftPane))
			{
				loc = DockedLocation.DockedLeft;
			}
			else if (((ViewInfo.mxViewType.mxViewRightPane & view.ViewType) == ViewInfo.mxViewType.mxViewRightPane))
			{
				loc = DockedLocation.DockedRight;
			}
			else if (((ViewInfo.mxViewType.mxViewTop & view.ViewType) == ViewInfo.mxViewType.mxViewTop))
			{
				loc = DockedLocation.DockedTop;
			}
			else if (((ViewInfo.mxViewType.mxViewBottom & view.ViewType) == ViewInfo.mxViewType.mxViewBottom))
			{
				loc = DockedLocation.DockedBottom;
			}
			return loc;
		}

		internal static bool CalculateVisible(DockableControlPane pane)
		{
			if (pane == null)
			{
				return false;
			}
			if (pane.Closed)
			{
				return false;
			}
			if (pane.Manager == null || !pane.Manager.Visible)
			{
				return false;
			}
			DockableGroupPane panegroup = pane.Parent;
			if (panegroup != null)
			{
				// Split groups show every child along with the group; tab and sliding groups show
				// only the selected tab. Other styles, or no parent, use the pane's own IsVisible.
				switch (panegroup.ChildPaneStyle)
				{
					case ChildPaneStyle.HorizontalSplit:
					case ChildPaneStyle.VerticalSplit:
						return panegroup.IsVisible;
					case ChildPaneStyle.TabGroup:
					case ChildPaneStyle.SlidingGroup:
						return panegroup.IsVisible && pane == panegroup.Panes[panegroup.SelectedTabIndex];
				}
			}
			return pane.IsVisible;
		}


	}
}
