/*
 * Immutable event data for SendMessage, carrying one message string set by the constructor.
 */
using System;

namespace Elvetia.Queue.Consumer
{
	public class SendMessageArgs : EventArgs
	{
		#region Properties

		private string _message;
		public string Message
		{
			get	{return _message;}
		}

		#endregion

		#region Constructors

		public SendMessageArgs(string Message)
		{
			_message = Message;
		}

		#endregion
	}
}
