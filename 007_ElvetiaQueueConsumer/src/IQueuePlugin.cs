/*
 * Contract that every queue plugin exposes to its host: connection and user settings, descriptive
 * metadata, a UI control, the Notify and SendMessage events, and start, stop and property calls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Beans;

namespace Elvetia.Queue.Consumer
{
	public interface IQueuePlugin
	{
		IPluginHost Host { get; set; }
		string Connection { get; set; }
		ACNUser User { get; set; }

		event NotifyEventHandler Notify;
		event SendMessageEventHandler SendMessage;

		string Name { get; }
		string Description { get; }
		string Author { get; }
		string Version { get; }

		UserControl MainInterface { get; }

		void Start();
		void Stop();
		void CheckDataOnDemand();
		void EnableService(bool bEnable);
		void property_set(string name, string value);
	}
}
