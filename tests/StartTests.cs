/*
 * Builds the test frame and checks its starting layout. It checks which views dock right or left,
 * which one sits in a top side panel, which open as MDI children, which child is active, and that
 * startup recorded no failures.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using NationalInstruments.SignalExpress.UI;
using Xunit;

namespace MSWFrame.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsEveryViewInItsPlace()
		{
			using (FrameFixture f = new FrameFixture())
			{
				Assert.Equal("The test app", f.Frame.Text);
				Assert.Equal(DockedLocation.DockedRight, f.View("View:0").WrappingView.Pane.DockAreaPane.DockedLocation);
				Assert.Equal(DockedLocation.DockedLeft, f.View("View:4").WrappingView.Pane.DockAreaPane.DockedLocation);
				Assert.IsType<SidePanel>(f.View("View:3").WrappingView.Parent);
				Assert.Equal(DockStyle.Top, f.View("View:3").WrappingView.Parent.Dock);
				// The view name is passed as the assertion message, so a failing check reports
				// which view it was.
				foreach (string name in new string[] { "View:1", "View:2", "View:5" })
				{
					Assert.True(f.View(name).WrappingView.Pane.IsMdiChild, name);
				}
				Assert.Equal("View:1", f.Frame.ActiveMdiChild.Text);
				Assert.Equal("View:1", f.View("View:1").WrappingView.InnerView.Controls[0].Name);
				Assert.True(f.View("View:0").Displayed);
				Assert.Empty(f.Failures);
			}
		}
	}
}
