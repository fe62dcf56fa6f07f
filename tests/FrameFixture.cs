/*
 * Builds and shows one frame for a test, and records every debug failure, thread exception and
 * command it reports. Tests then reach the frame's private fields and methods by reflection, and
 * find tool items by caption across open windows, pane menus and document tabs. No message loop
 * runs during a test, so Pump and Wait dispatch messages by hand, and each click helper pumps
 * afterwards so the frame has reacted before the test checks it. Both handlers and
 * Application.OpenForms are process-wide, which is why the assembly runs its tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.UI;
using Xunit;
using Frame = NationalInstruments.SignalExpress.UI.MSWFrame;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MSWFrame.Tests
{
	/// <summary>
	/// Starts the frame as Program.Main does (version, sink handler, DebugInit), shows it, and
	/// finds what a user would click.
	/// </summary>
	public sealed class FrameFixture : IDisposable
	{
		public readonly Frame Frame;
		public readonly List<Exception> Failures = new List<Exception>();
		public readonly List<int> Commands = new List<int>();
		/// <summary>
		/// Kept so that Dispose can unhook this same delegate; a second anonymous delegate with the
		/// same body would not match it and would stay attached.
		/// </summary>
		private MessageSink.DebugFailHandler m_Handler;
		private System.Threading.ThreadExceptionEventHandler m_ThreadHandler;

		public FrameFixture()
			: this(false)
		{
		}

		public FrameFixture(bool actAsDlg)
		{
			mswUIHelpers.Initialize(9);
			// Both handlers are hooked before the frame is built, so failures raised by the
			// constructor and by DebugInit are recorded too.
			m_Handler = delegate(object sender, ExceptionEventArgs args) { Failures.Add(args.Exception); };
			MessageSink.Sink.mxwDebugFail += m_Handler;
			m_ThreadHandler = delegate(object sender, System.Threading.ThreadExceptionEventArgs args) { Failures.Add(args.Exception); };
			Application.ThreadException += m_ThreadHandler;
			Frame = new Frame();
			Frame.ActAsDlg = actAsDlg;
			Frame.DebugInit();
			// Hooked after DebugInit, so commands raised during initialization are not recorded.
			Frame.ItemClicked += delegate(object sender, ItemClickedArgs args) { Commands.Add(args.Command); };
			Frame.Show();
			Pump();
			// The pointer starts at the centre of the client area: a 600 by 400 client puts it at
			// client point (300, 200), which is then turned into screen coordinates.
			Cursor.Position = Frame.PointToScreen(new System.Drawing.Point(Frame.ClientSize.Width / 2, Frame.ClientSize.Height / 2));
		}

		/// <summary>
		/// Lets the frame's timer and idle work run for a while.
		/// </summary>
		public static void Wait(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				// After each batch of messages, RaiseIdle runs the Application.Idle handlers
				// explicitly.
				Application.DoEvents();
				Application.RaiseIdle(EventArgs.Empty);
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>
		/// The items of the pane menu, shown through the caption's menu button of the view's pane.
		/// </summary>
		public ToolStripItemCollection PaneMenu(string name)
		{
			DockableControlPane pane = Pane(name);
			pane.Manager.OnPaneButton(pane, PaneButton.Menu);
			Pump();
			// Reads the stub context menu's strip, which only exists once the menu button has
			// shown the menu; each Show builds a new strip.
			return Field<ContextMenuStrip>(Field<ContextMenu>("m_PanePopupMenu"), "m_Strip").Items;
		}

		public Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager MdiMgr
		{
			get { return Field<Infragistics.Win.UltraWinTabbedMdi.UltraTabbedMdiManager>("m_MDIMgr"); }
		}

		/// <summary>
		/// The views of the document tabs, left to right.
		/// </summary>
		public string[] Tabs()
		{
			List<string> names = new List<string>();
			// Only the first tab group is read, so tabs in any other group are left out.
			foreach (Infragistics.Win.UltraWinTabbedMdi.MdiTab tab in MdiMgr.TabGroups[0].Tabs)
			{
				names.Add(tab.Form.Text);
			}
			return names.ToArray();
		}

		public Infragistics.Win.UltraWinTabbedMdi.MdiTab Tab(string name)
		{
			foreach (Infragistics.Win.UltraWinTabbedMdi.MdiTab tab in MdiMgr.TabGroups[0].Tabs)
			{
				if (tab.Form.Text == name)
				{
					return tab;
				}
			}
			return null;
		}

		/// <summary>
		/// Closes the next message box or dialog that opens, after reading its text.
		/// </summary>
		public static List<string> CloseNextDialog(Action<Form> act)
		{
			List<string> seen = new List<string>();
			// The returned list is empty at first and is filled by the timer once a modal form
			// appears, so the dialog must be started after this call; its modal loop then runs the
			// 200 ms ticks. The timer stops before act runs, so a dialog opened by act is left
			// alone.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				foreach (Form form in OpenForms())
				{
					if (form.Modal)
					{
						timer.Stop();
						foreach (Control control in All(form))
						{
							seen.Add(control.Text);
						}
						FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
						if (message != null)
						{
							seen.Add((string)message.GetValue(form));
						}
						act(form);
						return;
					}
				}
			};
			timer.Start();
			return seen;
		}

		public static void Pump()
		{
			// Five rounds also run messages that are posted while earlier ones are handled; longer
			// chains need Wait.
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
			}
		}

		public T Field<T>(string name)
		{
			return Field<T>(Frame, name);
		}

		public static T Field<T>(object target, string name)
		{
			// Finds only fields that the runtime type itself declares, not private fields of its
			// base classes; a name that is not found ends in a NullReferenceException.
			return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
		}

		public static object Call(object target, string name, params object[] args)
		{
			// An overloaded name makes GetMethod throw AmbiguousMatchException.
			return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
		}

		public UltraDockManager DockMgr
		{
			get { return Field<UltraDockManager>("m_DockMgr"); }
		}

		public ViewInfo View(string name)
		{
			foreach (ViewInfo view in ViewInfo.FlattenViewList(Frame.Views))
			{
				if (view.Name == name)
				{
					return view;
				}
			}
			return null;
		}

		public DockableControlPane Pane(string name)
		{
			return View(name).WrappingView.Pane;
		}

		/// <summary>
		/// The tool item with this text on any strip, menu or open popup of any open window.
		/// </summary>
		public static ToolStripItem Item(string text)
		{
			foreach (Form form in OpenForms())
			{
				UltraToolbarsManager manager = form is Frame ? ((Frame)form).ToolbarMgr : null;
				// The manager's context popup is not a control inside the form, so All would never
				// reach it and it is searched first.
				ContextMenuStrip popup = manager != null ? Field<ContextMenuStrip>(manager, "m_Popup") : null;
				ToolStripItem inPopup = popup != null ? Find(popup.Items, text) : null;
				if (inPopup != null)
				{
					return inPopup;
				}
				foreach (Control control in All(form))
				{
					ToolStripItem item = control is ToolStrip ? Find(((ToolStrip)control).Items, text) : null;
					if (item != null)
					{
						return item;
					}
				}
			}
			return null;
		}

		private static ToolStripItem Find(ToolStripItemCollection items, string text)
		{
			// The search is depth-first and returns the first match; closed drop-downs are
			// searched too, because their DropDownItems exist whether or not they are shown.
			foreach (ToolStripItem item in items)
			{
				if (item.Text == text)
				{
					return item;
				}
				ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
				ToolStripItem found = dropDown != null ? Find(dropDown.DropDownItems, text) : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Clicks the document tab of the view.
		/// </summary>
		public void SelectTab(string name)
		{
			Find<Button>(Frame, delegate(Button b) { return b.Name == name && b.Parent.GetType().Name == "MdiTabStrip"; }).PerformClick();
			Pump();
		}

		public static void Click(string text)
		{
			ToolStripItem item = Item(text);
			Assert.True(item != null, "no tool " + text);
			item.PerformClick();
			Pump();
		}

		public static T Find<T>(Control root, Predicate<T> match) where T : Control
		{
			foreach (Control control in All(root))
			{
				if (control is T && match((T)control))
				{
					return (T)control;
				}
			}
			return null;
		}

		public static IEnumerable<Control> All(Control root)
		{
			yield return root;
			foreach (Control child in root.Controls)
			{
				foreach (Control control in All(child))
				{
					yield return control;
				}
			}
		}

		public void Dispose()
		{
			MessageSink.Sink.mxwDebugFail -= m_Handler;
			Application.ThreadException -= m_ThreadHandler;
			foreach (Form form in OpenForms())
			{
				// Owned forms and MDI children are disposed along with their owner or parent, so
				// only top-level forms are disposed here.
				if (form.Owner == null && !form.IsMdiChild)
				{
					form.Dispose();
				}
			}
			Pump();
		}

		public static List<Form> OpenForms()
		{
			// A copy is returned so that callers may close or dispose forms while they loop over
			// it.
			List<Form> forms = new List<Form>();
			foreach (Form form in Application.OpenForms)
			{
				forms.Add(form);
			}
			return forms;
		}
	}
}
