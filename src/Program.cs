/*
 * Starts the UI: initializes the helper layer, subscribes to debug-failure reports, enables visual
 * styles, builds the main frame, runs its debug setup and enters the message loop on it.
 */
using System;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.UI
{
	static class Program
	{
		/// <summary>
		/// Point d'entrée principal de l'application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			mswUIHelpers.Initialize(9);
            MessageSink.Sink.mxwDebugFail += new MessageSink.DebugFailHandler (Sink_mxwDebugFail);
			Application.EnableVisualStyles();
			MSWFrame mainFrame = new MSWFrame();
			mainFrame.DebugInit();
			Application.Run(mainFrame);
		}

        static void Sink_mxwDebugFail(object sender, ExceptionEventArgs args)
        {
        }
	}
}
