/*
 * Drives the test frame through its toolbars, menu bar, combo box, keyboard and mouse-wheel popup.
 * It checks that each tool has the expected text, layout and visibility, and that using a tool
 * records the expected command numbers in the fixture's Commands list. Each test opens its own
 * FrameFixture in a using block, so the frame is disposed when the test ends. The last test checks
 * how the text after a tab in a tool name is turned into a Shortcut, including text with an
 * unknown key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.UI;
using Xunit;

namespace MSWFrame.Tests
{
	public class ToolbarTests
	{
		[Fact]
		public void ToolbarToolsRunTheirCommands()
		{
			using (FrameFixture f = new FrameFixture())
			{
				ToolStripItem add = FrameFixture.Item("Add View");
				Assert.Equal("Tooltip for Add", add.ToolTipText);
				Assert.Equal(1, add.ImageIndex);
				ToolStrip strip = add.Owner;
				int layout = strip.Items.IndexOf(FrameFixture.Item("Layout"));
				// The tool just before Layout must be a separator, so the item at Layout's index
				// minus one is checked.
				Assert.IsType<ToolStripSeparator>(strip.Items[layout - 1]);
				Assert.Equal(4, ((ToolStripDropDownItem)FrameFixture.Item("Layout")).DropDownItems.Count);
				// OK is not found as a strip item, yet the frame's button list still names OK and
				// Cancel in that order.
				Assert.Null(FrameFixture.Item("OK"));
				Assert.Equal(new string[] { "OK", "Cancel" }, f.Frame.ToolStrip.Buttons.ConvertAll(delegate(ToolInfo t) { return t.Name; }).ToArray());

				// Adding a left view creates View:6 in the same dock area as the existing left
				// view View:4, and records only command 2.
				FrameFixture.Click("Add Left View");
				Assert.Equal(new int[] { 2 }, f.Commands.ToArray());
				Assert.Equal(f.Pane("View:4").DockAreaPane, f.Pane("View:6").DockAreaPane);
				Assert.Equal(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, f.Pane("View:6").DockAreaPane.DockedLocation);

				FrameFixture.Click("Close");
				Assert.False(f.Frame.Visible);
			}
		}

		[Fact]
		public void ComboBoxListsItsOptionsAndEachPickRaisesItsCommand()
		{
			using (FrameFixture f = new FrameFixture())
			{
				// The combo box is the item right after the "View: " label, so its index is the
				// label's index plus one. Its Tag holds the ComboBoxTool used below.
				ToolStripComboBox combo = (ToolStripComboBox)f.Frame.ToolStrip.Toolbar.Strip.Items[f.Frame.ToolStrip.Toolbar.Strip.Items.IndexOf(FrameFixture.Item("View: ")) + 1];
				Assert.Equal(new object[] { "Combo Option 1", "Combo Option 2" }, new List<object>(new string[] { combo.Items[0].ToString(), combo.Items[1].ToString() }).ToArray());
				Assert.Equal("Combo Option 2", combo.Text);

				ComboBoxTool tool = (ComboBoxTool)combo.Tag;
				// Picking the same value twice records the command twice. Afterwards no tool is
				// left active.
				f.Frame.ToolbarMgr.PickValue(tool, tool.ValueList[0].DataValue);
				f.Frame.ToolbarMgr.PickValue(tool, tool.ValueList[0].DataValue);
				Assert.Equal(new int[] { 31, 31 }, f.Commands.ToArray());
				Assert.Null(f.Frame.ToolbarMgr.ActiveTool);
			}
		}

		[Fact]
		public void MenuBarHoldsTheMenusAndCtrlNOpensANewFrame()
		{
			using (FrameFixture f = new FrameFixture())
			{
				ToolStripMenuItem file = (ToolStripMenuItem)FrameFixture.Item("File");
				Assert.IsType<MenuStrip>(file.Owner);
				List<string> items = new List<string>();
				foreach (ToolStripItem item in file.DropDownItems)
				{
					// Separators are recorded as "-" so the expected list shows where they sit.
					items.Add(item is ToolStripSeparator ? "-" : item.Text);
				}
				Assert.Equal(new string[] { "New Window", "Remove View", "-", "Hide View", "Show View", "Print Screen", "Print tab" }, items.ToArray());
				Assert.Equal("Ctrl+N", ((ToolStripMenuItem)file.DropDownItems[0]).ShortcutKeyDisplayString);
				// The "&File" lookup finds an item with no drop-down entries, separate from the
				// filled File menu.
				Assert.Empty(((ToolStripMenuItem)FrameFixture.Item("&File")).DropDownItems);
				Assert.NotNull(FrameFixture.Item("ClearStatusbarText"));

				// Open frames are counted before Ctrl+N, so the new window shows up as exactly one
				// more frame.
				int frames = FrameFixture.OpenForms().FindAll(delegate(Form x) { return x is NationalInstruments.SignalExpress.UI.MSWFrame; }).Count;
				// OnKeyDown is invoked directly with Ctrl+N, and the fixture pumps before the
				// recount.
				FrameFixture.Call(f.Frame, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.N));
				FrameFixture.Pump();
				Assert.Equal(new int[] { 18 }, f.Commands.ToArray());
				Assert.Equal(frames + 1, FrameFixture.OpenForms().FindAll(delegate(Form x) { return x is NationalInstruments.SignalExpress.UI.MSWFrame; }).Count);
			}
		}

		[Fact]
		public void HideAndShowToolbarCommandsHideAndShowTheToolbarRow()
		{
			using (FrameFixture f = new FrameFixture())
			{
				FrameFixture.Click("Hide Toolbar");
				Assert.False(f.Frame.ToolStrip.Toolbar.Strip.Visible);
				FrameFixture.Click("Show Toolbar");
				Assert.True(f.Frame.ToolStrip.Toolbar.Strip.Visible);
			}
		}

		[Fact]
		public void MouseWheelOpensTheSelfTestPopup()
		{
			using (FrameFixture f = new FrameFixture())
			{
				// A wheel event with a delta of 120 at point 100,100 opens the popup menu checked
				// below.
				FrameFixture.Call(f.Frame, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
				FrameFixture.Pump();
				Assert.True(f.Frame.IsMenuShown());
				ToolStripDropDownItem pull = (ToolStripDropDownItem)FrameFixture.Item("Pull Right");
				Assert.Equal("Toolbar.Visible", pull.DropDownItems[0].Text);
				Assert.Equal(new string[] { "Embed button", "Empty" }, new string[] { ((ToolStripDropDownItem)FrameFixture.Item("Second pull")).DropDownItems[0].Text, ((ToolStripDropDownItem)FrameFixture.Item("Second pull")).DropDownItems[1].Text });

				FrameFixture.Click("Toolbar.Visible");
				Assert.False(f.Frame.ToolStrip.Toolbar.Visible);
				Assert.False(f.Frame.IsMenuShown());

				ViewInfo first = f.View("View:0");
				// The first view's own toolbar starts hidden. Choosing Embed button from a
				// reopened popup shows it, with Test as its first item.
				Assert.False(first.WrappingView.ToolStrip.Toolbar.Visible);
				FrameFixture.Call(f.Frame, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
				FrameFixture.Click("Embed button");
				Assert.True(first.WrappingView.ToolStrip.Toolbar.Visible);
				Assert.Equal("Test", first.WrappingView.ToolStrip.Toolbar.Strip.Items[0].Text);

				FrameFixture.Call(f.Frame, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
				// Commands is cleared so that only the Maximize command is compared.
				f.Commands.Clear();
				FrameFixture.Click("Maximize");
				Assert.Equal(new int[] { 12 }, f.Commands.ToArray());
			}
		}

		[Fact]
		public void ContainerViewShowsItsOwnToolbarWhoseToolsReachTheFrame()
		{
			using (FrameFixture f = new FrameFixture())
			{
				FrameFixture.Click("Add Container View");
				// The new container view is View:6, and selecting its tab shows its toolbar.
				f.SelectTab("View:6");
				ToolStrip strip = f.View("View:6").WrappingView.ToolStrip.Toolbar.Strip;
				Assert.True(f.View("View:6").WrappingView.ToolStrip.Toolbar.Visible);
				ToolStripDropDownItem add = (ToolStripDropDownItem)strip.Items[0];
				Assert.Equal("Add SubView", add.Text);
				List<string> items = new List<string>();
				foreach (ToolStripItem item in add.DropDownItems)
				{
					items.Add(item.Text);
				}
				Assert.Equal(new string[] { "Add Before", "Add After", "Add first", "Add last", "Add fixed", "Add right", "Replace selected" }, items.ToArray());
				Assert.Equal("Test Focus", strip.Items[1].Text);

				f.Commands.Clear();
				// Item 3 is Add last; after pumping, it has recorded only command 45.
				add.DropDownItems[3].PerformClick();
				FrameFixture.Pump();
				Assert.Equal(new int[] { 45 }, f.Commands.ToArray());
			}
		}

		[Fact]
		public void CloseMenusClosesTheOpenPopupAndReportsMinusOne()
		{
			using (FrameFixture f = new FrameFixture())
			{
				int updates = 0;
				// UpdateToolInfo raises are counted, so opening the Edit menu can be shown to
				// raise it at least once.
				f.Frame.UpdateToolInfo += delegate { updates++; };
				FrameFixture.Call(f.Frame, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
				Assert.True(f.Frame.IsMenuShown());
				f.Frame.CloseMenus();
				FrameFixture.Pump();
				Assert.False(f.Frame.IsMenuShown());
				// Closing the popup through CloseMenus records -1 as the only command.
				Assert.Equal(new int[] { -1 }, f.Commands.ToArray());

				((ToolStripDropDownItem)FrameFixture.Item("Edit")).ShowDropDown();
				FrameFixture.Pump();
				Assert.True(updates > 0);
				Assert.True(f.Frame.IsMenuShown());
				FrameFixture.Click("Operator");
				Assert.False(f.Frame.IsMenuShown());
			}
		}

		[Fact]
		public void ShortcutTextIsParsedIntoKeys()
		{
			Assert.Equal(Shortcut.CtrlShiftF5, Parse("Ctrl+Shift+F5"));
			// Key names in other languages are mapped too; for example, Strg+Entf gives Control
			// plus Delete.
			Assert.Equal((Shortcut)(Keys.Control | Keys.Delete), Parse("Strg+Entf"));
			Assert.Equal((Shortcut)(Keys.Shift | Keys.Insert), Parse("Maj+Ins"));
			Assert.Equal((Shortcut)(Keys.Alt | Keys.F12), Parse("Alt+F12"));
			Assert.Equal((Shortcut)(Keys.Alt | Keys.Left), Parse("Ctrl+Flèche gauche"));
			Assert.Equal((Shortcut)(Keys.Alt | Keys.Right), Parse("Shift+Pfeil nach rechts"));
			Assert.Equal((Shortcut)(Keys.Control | Keys.Down), Parse("Ctrl+Down Arrow"));
			Assert.Equal(Shortcut.CtrlC, Parse("Ctrl+C"));

			List<Exception> failures = new List<Exception>();
			// Debug failures from MessageSink are collected for the bad shortcut below. The
			// handler is removed in finally so that later code does not add to this list.
			MessageSink.DebugFailHandler handler = delegate(object sender, ExceptionEventArgs args) { failures.Add(args.Exception); };
			MessageSink.Sink.mxwDebugFail += handler;
			try
			{
				// Foo is not a key, so the name is still Copy, the shortcut keeps only Control,
				// and exactly one failure naming Ctrl+Foo is raised.
				ToolInfo info = new ToolInfo("Copy\tCtrl+Foo", "", false, 0, 0, 0, ToolType.button, true, false, "");
				Assert.Equal("Copy", info.Name);
				Assert.Equal((Shortcut)Keys.Control, info.Shortcut);
				Assert.Single(failures);
				Assert.Contains("Ctrl+Foo", failures[0].Message);
			}
			finally
			{
				MessageSink.Sink.mxwDebugFail -= handler;
			}
		}

		private static Shortcut Parse(string keys)
		{
			// The tool name is x and the text after the tab is the shortcut; only the parsed
			// Shortcut is returned.
			return new ToolInfo("x\t" + keys, "", false, 0, 0, 0, ToolType.button, true, false, "").Shortcut;
		}
	}
}
