/*
 * Exercises frame services through a FrameFixture, built either in the normal layout or, when
 * constructed with true, as a dialog with no toolbar or status bar. Each test drives the frame by
 * clicking named commands, calling its public methods or raising protected handlers, and reads
 * private controls by field name to check the result. The tests cover docking, status text,
 * screenshots, tooltips, sizing to content, enabling from another thread, keep-alive replies and
 * message filtering. Several tests pump the message loop or wait before asserting, and every test
 * disposes its fixture when it ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolTip;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.UI;
using Xunit;
using Frame = NationalInstruments.SignalExpress.UI.MSWFrame;

namespace MSWFrame.Tests
{
	public class FrameServicesTests
	{
		[Fact]
		public void DialogModeShowsDocumentsDockedAndTheDialogButtons()
		{
			// In dialog mode no document is an MDI child: View:4 is docked at the bottom and
			// View:0 on the right.
			using (FrameFixture d = new FrameFixture(true))
			{
				Assert.False(d.Frame.MenuStrip.Toolbar.Visible);
				Assert.False(d.Field<UltraStatusBar>("m_StatusBar").Visible);
				Assert.Null(d.Frame.ActiveMdiChild);
				Assert.Equal(DockedLocation.DockedBottom, d.Pane("View:4").DockAreaPane.DockedLocation);
				Assert.False(d.Pane("View:4").IsMdiChild);
				Assert.Equal(DockedLocation.DockedRight, d.Pane("View:0").DockAreaPane.DockedLocation);

				// The button panel right-aligns its buttons. Cancel touches the client edge, OK
				// ends 10 pixels left of Cancel, and OK sits 22 pixels above the bottom. For
				// example, with a 400-pixel panel and Cancel starting at 320, OK must end at 310.
				ButtonPanel panel = FrameFixture.Find<ButtonPanel>(d.Frame, delegate(ButtonPanel b) { return true; });
				Button ok = FrameFixture.Find<Button>(panel, delegate(Button b) { return b.Text == "OK"; });
				Button cancel = FrameFixture.Find<Button>(panel, delegate(Button b) { return b.Text == "Cancel"; });
				Assert.Equal(panel.ClientRectangle.Right, cancel.Right);
				Assert.Equal(cancel.Left - 10, ok.Right);
				Assert.Equal(panel.ClientRectangle.Bottom - 22, ok.Top);

				// The order matters: OK then Cancel must record commands 24 and 25, in that
				// sequence.
				ok.PerformClick();
				cancel.PerformClick();
				Assert.Equal(new int[] { 24, 25 }, d.Commands.ToArray());
			}
		}

		[Fact]
		public void StatusBarTextCommandsAndCallsFillThePanels()
		{
			using (FrameFixture f = new FrameFixture())
			{
				UltraStatusBar bar = f.Field<UltraStatusBar>("m_StatusBar");
				// The clear command does not touch panel 1. After a second set and clear, panel 0
				// stays empty and panel 2 holds "good-bye".
				FrameFixture.Click("SetStatusbarText");
				Assert.Equal("hello there", bar.Panels[1].Text);
				FrameFixture.Click("ClearStatusbarText");
				Assert.Equal("hello there", bar.Panels[1].Text);
				FrameFixture.Click("SetStatusbarText");
				FrameFixture.Click("ClearStatusbarText");
				Assert.Equal(new string[] { "", "hello there", "good-bye" }, new string[] { bar.Panels[0].Text, bar.Panels[1].Text, bar.Panels[2].Text });

				// Writing to index 5 grows the collection to six panels so that the index exists.
				// The text must appear through both Panels and Items.
				f.Frame.SetStatusbarText(5, "ready");
				Assert.Equal(6, bar.Panels.Count);
				Assert.Equal("ready", bar.Panels[5].Text);
				Assert.Equal("ready", bar.Items[5].Text);
			}
		}

		[Fact]
		public void PrintScreenAndPrintTabSavePicturesOfTheWindow()
		{
			using (FrameFixture f = new FrameFixture())
			{
				// Both target files are deleted first, so loading each Bitmap proves the save
				// happened during this run.
				string screen = Path.Combine(Path.GetTempPath(), "frame-shot.png");
				string tab = Path.Combine(Path.GetTempPath(), "tab-shot.png");
				File.Delete(screen);
				File.Delete(tab);
				// The delegate answers the next dialog that opens, and the returned list holds
				// texts collected from that dialog. The PNG filter entry is expected among them.
				List<string> seen = FrameFixture.CloseNextDialog(delegate(Form dialog) { Save(dialog, screen); });
				FrameFixture.Click("Print Screen");
				Assert.Contains("PNG images (*.png)", seen);
				using (Bitmap shot = new Bitmap(screen))
				{
					Assert.Equal(f.Frame.Size, shot.Size);
					// A corner pixel differing from the centre pixel shows the capture is not one
					// flat colour.
					Assert.NotEqual(shot.GetPixel(5, 5), shot.GetPixel(shot.Width / 2, shot.Height / 2));
				}

				// Print tab captures the active pane, so View:0 is activated first. The image size
				// must equal that pane's ActualSize.
				f.Pane("View:0").Activate();
				FrameFixture.CloseNextDialog(delegate(Form dialog) { Save(dialog, tab); });
				FrameFixture.Click("Print tab");
				using (Bitmap shot = new Bitmap(tab))
				{
					Assert.Equal(f.Pane("View:0").ActualSize, shot.Size);
				}
			}
		}

		/// <summary>
		/// Fills the dialog's combo box whose text is still empty with the target path, then clicks
		/// its Save button.
		/// </summary>
		private static void Save(Form dialog, string path)
		{
			FrameFixture.Find<ComboBox>(dialog, delegate(ComboBox c) { return c.Text == ""; }).Text = path;
			FrameFixture.Find<Button>(dialog, delegate(Button b) { return b.Text == "Save"; }).PerformClick();
		}

		[Fact]
		public void ToolTipShowsTitleTextAndImageAtThePointUntilHidden()
		{
			using (FrameFixture f = new FrameFixture())
			{
				UltraToolTipManager tips = f.Field<UltraToolTipManager>("m_ToolTipMgr");
				// The tooltip is requested at screen point (200, 150) with a custom image at index
				// 3. The window may land up to 4 pixels right of or below that point.
				f.Frame.ShowToolTip(200, 150, "Title", "Some text", (int)ToolTipImage.Custom, 3);
				FrameFixture.Pump();
				Form window = tips.Window;
				Assert.True(window.Visible);
				Assert.InRange(window.Location.X, 200, 204);
				Assert.InRange(window.Location.Y, 150, 154);
				Assert.NotNull(FrameFixture.Find<Label>(window, delegate(Label l) { return l.Text == "Title" && l.Image != null; }));
				Assert.NotNull(FrameFixture.Find<Label>(window, delegate(Label l) { return l.Text == "Some text"; }));
				// Hiding disposes the tooltip window and clears the manager's Window reference.
				f.Frame.HideToolTip();
				Assert.Null(tips.Window);
				Assert.True(window.IsDisposed);
			}
		}

		[Fact]
		public void SizeToContentAddsTheFillPanesContentToTheBaseSize()
		{
			using (FrameFixture d = new FrameFixture(true))
			{
				Assert.True(d.Pane("View:0").DockAreaPane.IsFillPane);
				Rectangle content;
				// The fill pane's view reports 1 and its content rectangle. The frame then becomes
				// 300 plus the content width, by 50 plus the button panel height plus 200. For
				// example, 500-wide content and a 40-high panel give 800 by 290.
				Assert.Equal(1, d.View("View:0").WrappingView.SizeToContent(out content));
				d.Frame.SizeToContent();
				ButtonPanel panel = FrameFixture.Find<ButtonPanel>(d.Frame, delegate(ButtonPanel b) { return true; });
				Assert.Equal(new Size(300 + content.Width, 50 + panel.Height + 200), d.Frame.Size);
			}
		}

		[Fact]
		public void EnabledFromAnotherThreadDisablesTheFrameAndItsManagers()
		{
			using (FrameFixture f = new FrameFixture())
			{
				// The test loops on DoEvents rather than Join, so the UI thread keeps handling
				// messages until the worker finishes.
				Thread worker = new Thread(delegate() { f.Frame.Enabled = false; });
				worker.Start();
				while (worker.IsAlive)
				{
					Application.DoEvents();
				}
				Assert.False(f.Frame.Enabled);
				// Disabling reaches the dock manager, the toolbar manager and each dock area
				// control. GetFrame must still map the handle back to the same frame.
				Assert.False(f.DockMgr.Enabled);
				Assert.False(f.Frame.ToolbarMgr.Enabled);
				Assert.False(f.Pane("View:0").DockAreaPane.Element.Control.Enabled);
				Assert.Same(f.Frame, Frame.GetFrame(f.Frame.Handle));

				f.Frame.Enabled = true;
				// After a wheel event, the toggle command disables the frame again, and all five
				// document tabs remain.
				FrameFixture.Call(f.Frame, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 100, 100, 120));
				FrameFixture.Click("Disable/Enable Frame");
				Assert.False(f.Frame.Enabled);
				Assert.Equal(5, f.Tabs().Length);
			}
		}

		[Fact]
		public void LiveFrameAnswersTheKeepAliveMessage()
		{
			using (FrameFixture f = new FrameFixture())
			{
				int failed = 0;
				f.Frame.KeepAliveFailed += delegate { failed++; };
				// After 700 ms a live frame must not have raised KeepAliveFailed, and it answers
				// the keep-alive message with 1.
				FrameFixture.Wait(700);
				Assert.Equal(0, failed);
				Assert.Equal(1, Win32Helpers.SendMessage(f.Frame.Handle, Win32Helpers.s_KeepAliveMsg, 0, 0));

				// A handle whose window has been disposed yields 0 for the same message.
				Form gone = new Form();
				IntPtr handle = gone.Handle;
				gone.Dispose();
				Assert.Equal(0, Win32Helpers.SendMessage(handle, Win32Helpers.s_KeepAliveMsg, 0, 0));
			}
		}

		[Fact]
		public void MessageFilterSeesMessagesAndDropsThoseItReturns()
		{
			using (FrameFixture f = new FrameFixture())
			{
				Control target = f.View("View:0").WrappingView.InnerView;
				int paints = 0;
				target.Paint += delegate { paints++; };
				int seen = 0;
				// Setting Return to true drops the message. Here only message 0x000F on the
				// target's handle is dropped, so the Paint handler never runs while other messages
				// still reach the filter.
				BaseMessageFilter filter = BaseMessageFilter.AddFilter();
				filter.FilterMessage += delegate(object sender, MessageHandler m)
				{
					seen++;
					m.Return = filter.CurrentMsg.HWnd == target.Handle && filter.CurrentMsg.Msg == 0x000F;
				};
				target.Invalidate();
				FrameFixture.Pump();
				Assert.True(seen > 0);
				Assert.Equal(0, paints);

				// Once removed, the filter's handler is no longer called for any message.
				BaseMessageFilter.RemoveFilter(filter);
				seen = 0;
				target.Invalidate();
				FrameFixture.Pump();
				Assert.Equal(0, seen);
			}
		}
	}
}
