using System;

namespace NationalInstruments.SignalExpress.Shared
{
	/// <summary>
	/// Carries the exception of a debug failure; a plain message arrives wrapped in an exception.
	/// </summary>
	public class ExceptionEventArgs : EventArgs
	{
		private Exception m_Exception;

		public ExceptionEventArgs(Exception exception)
		{
			m_Exception = exception;
		}

		public Exception Exception
		{
			get { return m_Exception; }
		}
	}

	/// <summary>
	/// The one place debug failures and failed asserts are reported to; whoever handles
	/// mxwDebugFail decides what to do with them.
	/// </summary>
	public class MessageSink
	{
		public delegate void DebugFailHandler(object sender, ExceptionEventArgs args);

		public event DebugFailHandler mxwDebugFail;

		private static MessageSink s_Sink = new MessageSink();

		public static MessageSink Sink
		{
			get { return s_Sink; }
		}

		public void DebugFail(object sender, string message)
		{
			DebugFail(sender, new Exception(message));
		}

		public void DebugFail(object sender, Exception exception)
		{
			DebugFailHandler handler = mxwDebugFail;
			if (handler != null)
			{
				handler(sender, new ExceptionEventArgs(exception));
			}
		}

		public void DebugAssert(bool condition, object sender, string message)
		{
			if (!condition)
			{
				DebugFail(sender, message);
			}
		}

		public void DebugAssert(bool condition, object sender, Exception exception)
		{
			if (!condition)
			{
				DebugFail(sender, exception);
			}
		}
	}
}
