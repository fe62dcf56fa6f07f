/*
 * Checks that the frame's arrangement survives a round trip through its Serialize and Deserialize
 * byte form and through the layout commands. It also checks that a container's sub-view layout is
 * restored with the outer layout, and that hand-built streams in older minor formats still load. A
 * truncated stream must be reported through the fixture's Failures list while the frame stays
 * usable. Finally, bytes saved by one fixture must apply to a similar view in another fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using NationalInstruments.SignalExpress.UI;
using Xunit;

namespace MSWFrame.Tests
{
	public class LayoutTests
	{
		/// <summary>
		/// This is the fixed file that the Save Layout and Load Layout commands use, going by the
		/// asserts. Tests delete it before and after using it.
		/// </summary>
		private const string LayoutFile = @"C:\layout.tmp";

		[Fact]
		public void SaveLayoutAndLoadLayoutRestoreTheArrangement()
		{
			using (FrameFixture f = new FrameFixture())
			{
				// Each step changes one aspect: View:4 is floated, View:0 auto-hidden, View:2
				// hidden, View:5 moved to the front of its group, and View:1 selected.
				File.Delete(LayoutFile);
				f.Frame.FloatView(f.View("View:4"));
				f.Frame.AutoHideView(f.View("View:0"));
				f.Frame.HideView(f.View("View:2"));
				f.Tab("View:5").MoveToGroup(f.Tab("View:5").TabGroup, 0);
				f.SelectTab("View:1");
				FrameFixture.Click("Save Layout");
				Assert.True(File.Exists(LayoutFile));

				// Every change is undone so that the load has something to restore.
				f.Frame.DockView(f.View("View:4"));
				f.Frame.PinView(f.View("View:0"));
				f.Frame.ShowView(f.View("View:2"), false);
				f.SelectTab("View:2");
				f.Tab("View:1").MoveToGroup(f.Tab("View:1").TabGroup, 0);
				Assert.Equal(DockedState.Docked, f.Pane("View:4").DockedState);

				FrameFixture.Click("Load Layout");
				Assert.Equal(DockedState.Floating, f.Pane("View:4").DockedState);
				Assert.True(f.Pane("View:4").Control.FindForm().Visible);
				Assert.False(f.Pane("View:0").Pinned);
				Assert.True(f.Pane("View:2").Closed);
				// Loading restores tab order and the selected document as well as pane states.
				Assert.Equal(new string[] { "View:5", "View:1" }, f.Tabs());
				Assert.Equal("View:1", f.MdiMgr.ActiveTab.Form.Text);
				Assert.Empty(f.Failures);
				File.Delete(LayoutFile);
			}
		}

		[Fact]
		public void DefaultLayoutIsSavedWhereTheDialogSaysAndLoadedFromTheLayoutFile()
		{
			using (FrameFixture f = new FrameFixture())
			{
				string path = Path.Combine(Path.GetTempPath(), "default-layout.bin");
				File.Delete(path);
				// The save dialog is cancelled, so no file may appear at the dialog's default
				// path.
				FrameFixture.CloseNextDialog(delegate(Form dialog) { dialog.DialogResult = DialogResult.Cancel; dialog.Close(); });
				FrameFixture.Click("Save Default Layout");
				FrameFixture.Wait(300);
				Assert.False(File.Exists(path));

				// Load Default Layout reads the layout file, so bytes serialized with View:0
				// floating are written there first.
				f.Frame.FloatView(f.View("View:0"));
				byte[] bytes;
				f.Frame.Serialize(out bytes);
				File.WriteAllBytes(LayoutFile, bytes);
				f.Frame.DockView(f.View("View:0"));
				FrameFixture.Click("Load Default Layout");
				Assert.Equal(DockedState.Floating, f.Pane("View:0").DockedState);
				File.Delete(LayoutFile);
			}
		}

		[Fact]
		public void ContainerSubViewLayoutIsRestoredWithIt()
		{
			using (FrameFixture f = new FrameFixture())
			{
				FrameFixture.Click("Add Container View");
				f.SelectTab("View:6");
				FrameFixture.Click("Add last");
				DockableControlPane sub = f.Pane("View:8");
				sub.Unpin();
				byte[] bytes;
				// The sub-pane's unpinned state is captured inside the outer frame's bytes.
				f.Frame.Serialize(out bytes);

				sub.Pin();
				f.Pane("View:7").Close();
				f.Frame.Deserialize(bytes);
				Assert.False(sub.Pinned);
				Assert.False(f.Pane("View:7").Closed);
				Assert.Empty(f.Failures);
			}
		}

		[Fact]
		public void OlderLayoutsAreReadWithoutTheFieldsTheirVersionLacks()
		{
			using (FrameFixture f = new FrameFixture())
			{
				f.Frame.FloatView(f.View("View:4"));
				// The dock manager's binary save becomes the tail of each hand-built stream.
				MemoryStream dock = new MemoryStream();
				f.DockMgr.SaveAsBinary(dock);
				f.Frame.DockView(f.View("View:4"));

				foreach (int minor in new int[] { 0, 5 })
				{
					MemoryStream stream = new MemoryStream();
					BinaryWriter writer = new BinaryWriter(stream);
					// The stream is written in this order: 6, the minor number, an int that is 1
					// only for minor 0, and the view count. Each view then adds its id string, its
					// index and a bool, plus one extra byte at minor 5. Last come an int 0, a Guid
					// string, a uint 0, the dock length as a long, and the dock bytes.
					writer.Write(6);
					writer.Write(minor);
					writer.Write(minor == 0 ? 1 : 0);
					writer.Write(f.Frame.Views.Count);
					foreach (ViewInfo view in f.Frame.Views)
					{
						writer.Write(view.ViewID.viewID.ToString());
						writer.Write(view.ViewID.index);
						writer.Write(false);
						if (minor == 5)
						{
							writer.Write((byte)0);
						}
					}
					writer.Write(0);
					writer.Write(Guid.Empty.ToString());
					writer.Write(0u);
					writer.Write(dock.Length);
					dock.WriteTo(stream);

					f.Frame.Deserialize(stream.ToArray());
					Assert.Equal(DockedState.Floating, f.Pane("View:4").DockedState);
					// View:4 is re-docked so the next iteration starts from the docked state.
					f.Frame.DockView(f.View("View:4"));
				}
				Assert.Empty(f.Failures);
			}
		}

		[Fact]
		public void DamagedLayoutIsReportedAndTheFrameStaysUsable()
		{
			using (FrameFixture f = new FrameFixture())
			{
				byte[] bytes;
				f.Frame.Serialize(out bytes);
				// Cutting the bytes to 60 leaves the stream incomplete. Deserialize must record
				// the named failure and keep all six views.
				Array.Resize(ref bytes, 60);
				f.Frame.Deserialize(bytes);
				Assert.Contains(f.Failures, delegate(Exception e) { return e.Message == "Failed to deserialize layout for UI."; });
				Assert.Equal(6, f.Frame.Views.Count);
				Assert.True(f.Pane("View:0").IsInView);

				// The frame still accepts commands after the failed load.
				FrameFixture.Click("Add View");
				Assert.Equal(5, f.Tabs().Length);
			}
		}

		[Fact]
		public void LayoutOfOtherViewsLoadsOntoSimilarLiveViews()
		{
			byte[] bytes;
			using (FrameFixture saved = new FrameFixture())
			{
				saved.Frame.FloatView(saved.View("View:0"));
				saved.Frame.Serialize(out bytes);
			}
			using (FrameFixture f = new FrameFixture())
			{
				// Removing View:0 and adding a left view yields View:6. The saved floating state
				// lands on View:6, and its pane key becomes that view's unique name.
				FrameFixture.Click("Remove View");
				FrameFixture.Click("Add Left View");
				f.Frame.Deserialize(bytes);
				Assert.Equal(DockedState.Floating, f.Pane("View:6").DockedState);
				Assert.Equal(f.View("View:6").GetUniqueName(), f.Pane("View:6").Key);
				Assert.Empty(f.Failures);
			}
		}
	}
}
