/*
 * Abstract base class that implements the two events of IQueuePlugin and leaves every property and
 * control method abstract. Subclasses raise Notify and SendMessage through the protected OnNotify
 * and OnSendMessage helpers instead of invoking the events directly.
 */
using System;
using System.Windows.Forms;
using Beans;

namespace Elvetia.Queue.Consumer
{
	public abstract class BaseQueuePlugin : IQueuePlugin
	{
		#region Events

		public event NotifyEventHandler Notify;
		public event SendMessageEventHandler SendMessage;

		#endregion

		#region Properties

		public abstract IPluginHost Host { get; set; }
		public abstract string Connection { get; set; }
		public abstract ACNUser User { get; set; }
		public abstract string Name { get; }
		public abstract string Description { get; }
		public abstract string Author { get; }
		public abstract string Version { get; }
		public abstract UserControl MainInterface { get; }

		#endregion

		#region Methods

		public abstract void Start();
		public abstract void Stop();
		public abstract void CheckDataOnDemand();
		public abstract void EnableService(bool bEnable);
		public abstract void property_set(string name, string value);

		protected virtual void OnNotify(NotifyArgs na)
		{
			// The null check makes raising the event with no subscribers do nothing instead of
			// throwing NullReferenceException.
			if (Notify != null) Notify(this, na);
		}

		protected virtual void OnSendMessage(SendMessageArgs sma)
		{
			// Uses the same null check as OnNotify, so a missing subscriber is not an error.
			if (SendMessage != null) SendMessage(this, sma);
		}

		#endregion
	}
}
