/*
 * Immutable event data for Notify: a NotifyType, a title and a message, set once through the
 * constructor and exposed only through getters.
 */
using System;

namespace Elvetia.Queue.Consumer
{
	public class NotifyArgs : EventArgs
	{
		#region Properties

		private NotifyType _notifyType;
		public NotifyType NotifyType
		{
			get	{return _notifyType;}
		}

		private string _title;
		public string Title
		{
			get	{return _title;}
		}

		private string _message;
		public string Message
		{
			get	{return _message;}
		}

		#endregion

		#region Constructors

		public NotifyArgs(NotifyType NotifyType, string Title, string Message)
		{
			_notifyType = NotifyType;
			_title = Title;
			_message = Message;
		}

		#endregion
	}
}
