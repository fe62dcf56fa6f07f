using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;
using NationalInstruments.SignalExpress.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MSWFrame.Tests
{
	/// <summary>
	/// Starts the frame as Program.Main does (version, sink handler, DebugInit) and shows it.
	/// </summary>
	public sealed class FrameFixture : IDisposable
	{
		public readonly NationalInstruments.SignalExpress.UI.MSWFrame Frame;
		public readonly List<Exception> Failures = new List<Exception>();
		private MessageSink.DebugFailHandler m_Handler;

		public FrameFixture()
		{
			mswUIHelpers.Initialize(9);
			m_Handler = delegate(object sender, ExceptionEventArgs args) { Failures.Add(args.Exception); };
			MessageSink.Sink.mxwDebugFail += m_Handler;
			Frame = new NationalInstruments.SignalExpress.UI.MSWFrame();
			Frame.DebugInit();
			Frame.Show();
			Pump();
		}

		public static void Pump()
		{
			for (int i = 0; i < 5; i++)
			{
				Application.DoEvents();
			}
		}

		public T Field<T>(string name)
		{
			return (T)typeof(NationalInstruments.SignalExpress.UI.MSWFrame).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Frame);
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

		public void Dispose()
		{
			MessageSink.Sink.mxwDebugFail -= m_Handler;
			foreach (Form form in new List<Form>(OpenForms()))
			{
				form.Dispose();
			}
			Pump();
		}

		public static List<Form> OpenForms()
		{
			List<Form> forms = new List<Form>();
			foreach (Form form in Application.OpenForms)
			{
				forms.Add(form);
			}
			return forms;
		}
	}
}
