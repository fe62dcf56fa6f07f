using System;
using System.Windows.Forms;
 
namespace NationalInstruments.SignalExpress.UI
{
#region Message Filter Infrastructure
	/// <summary>
	/// Provides a message filter for a <see cref="Form"/> or <see cref="Control"/>.
	/// </summary>
	/// <remarks><p>
	/// Message filters are useful in situations where you do not
	/// have access to a the <see cref="Control.WndProc"/> for
	/// overriding. Sinking messages is as simple as hooking the
	/// event(s) of interest when your form or usercontrol loads
	/// and return true to sink a message like:
	/// </p>
	/// <code>
	/// public bool PreFilterMessage(ref Message m)
	/// {
	///		switch(m.Msg)
	///		{
	///			case api.WM_LBUTTONDBLCLK:
	///				return true;
	///		}
	/// }
	/// </code>
	/// </remarks>
	/// <seealso cref="IMessageFilter"/>
	public class BaseMessageFilter : IMessageFilter
	{
		#region Event Handling

		/// <summary>
		/// Occurs when a message is about to be dispatched.
		/// </summary>
		public event System.EventHandler<MessageHandler> FilterMessage;

		#endregion Event Handling

		#region Static Methods
		
		/// <summary>
		/// Creates a new instance of <see cref="BaseMessageFilter"/> and 
		/// registers it with the application.
		/// </summary>
		/// <seealso cref="RemoveFilter"/>
		public static BaseMessageFilter AddFilter()
		{
			// The filter is registered at once, so it sees messages from the next pump onward even
			// before any handler is attached.
			BaseMessageFilter filter = new BaseMessageFilter();
			Application.AddMessageFilter( filter );
			return filter;
		}

		/// <summary>
		/// Unhooks and removes a message filter that was
		/// registered with the <i>AddFilter</i> static 
		/// method.
		/// </summary>
		/// <param name="filter">A <see cref="BaseMessageFilter"/> 
		/// returned by a pevious call to <i>AddFilter</i>.
		/// </param>
		/// <seealso cref="AddFilter"/>
		public static void RemoveFilter( BaseMessageFilter filter )
		{
			// Pass the same instance that AddFilter returned; removal matches by reference, and
			// until then the application keeps the filter and its handlers alive.
			Application.RemoveMessageFilter( filter );
		}

		#endregion Static Methods

		#region Constructor/Destructor

		/// <summary>
		/// Creates a new instance of <see cref="BaseMessageFilter"/> 
		/// </summary>
		public BaseMessageFilter()
		{
		}

		#endregion Constructor/Destructor

		#region IMessageFilter Implementation

		/// <summary>
		/// Gets the current message.
		/// </summary>
		public Message CurrentMsg
		{
			get { return m_CurrentMsg; }
		}

		/// <summary>
		/// Filters out a message before it is dispatched.
		/// </summary>
		/// <param name="m">The message to be dispatched. You cannot modify this message.</param>
		/// <returns>true to filter the message and stop it from being dispatched; false to 
		/// allow the message to continue to the next filter or control.</returns>
		public bool PreFilterMessage( ref Message m )
		{
			// Every message is recorded here, even when no handler is attached, so CurrentMsg
			// always reflects the last message seen.
			m_CurrentMsg = m;

			// With no subscribers the message always passes through unfiltered.
			if(null != this.FilterMessage)
			{
				// create the delegate hookers
				MessageHandler args = new MessageHandler(ref m);

				// raise the event
				this.FilterMessage(this, args);			

				// When several handlers are attached they share one args object, so the last value
				// any of them sets for Return decides whether the message is dropped.
				return args.Return;
			}

			return false;
		}

		#endregion IMessageFilter Implementation

		#region Private/Internal Methods And Properties

		private Message m_CurrentMsg = new Message();

		#endregion Private/Internal Methods And Properties
	}
	#region MessageHandler Class

	/// <summary>
	/// Provides necessary information for <see cref="BaseMessageFilter.FilterMessage"/> events.
	/// </summary>
	/// <seealso cref="MessageHandler"/>
	public class MessageHandler : System.EventArgs
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageHandler"/> class. 
		/// </summary>
		/// <remarks>
		/// This constructor is called internally and should not be called directly.
		/// </remarks>
		public MessageHandler(ref Message m)
		{
			// This is a copy of the message, so changes made through it never reach the message
			// being dispatched.
			m_Msg = m;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets/Sets whether the message should be 
		/// filtered.
		/// </summary>
		/// <remarks>
		/// Set this to true you want the message to 
		/// be filtered from the queue.
		/// </remarks>
		public bool Return
		{ 
			get{ return m_Return; }
			set{ m_Return = value; }
		}

		#endregion Properties

		#region Private Methods And Properties

		private Message m_Msg;
		/// <summary>
		/// Defaults to false so that handlers which do not set Return let the message through.
		/// </summary>
		private bool m_Return = false;

		#endregion
	}
	#endregion MessageHandler Class
#endregion Message Filter Infrastructure
}
