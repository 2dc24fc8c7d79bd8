/*
 * Runs a subclass's work on a repeating timer. The constructor calls Init; Start checks the
 * license, cleans data, sets a 30000 ms interval and starts the timer only if InitializeEnviroment
 * succeeds; each tick then calls DoWork. The _envReady flag is shared by Start, Stop and the tick
 * handler, and it gates all work. The timer is paused around DoWork and ScheduleNow, and
 * exceptions from the abstract hooks are swallowed.
 */
using System;
using System.Windows.Forms;
using Utility;

namespace Elvetia.Queue.Consumer
{
	public abstract class MainQueuePlugin : BaseQueuePlugin
	{
		public const int DEFAULT_INTERVAL = 30000;

		#region Constructors

		public MainQueuePlugin()
		{
			// Init runs from the base constructor, so a subclass's field initializers have already
			// run but its constructor body has not.
			this.Init();
		}

		#endregion

		#region Properties

		protected abstract void Init();
		protected abstract void DoWork();
		protected abstract bool CheckLicense();
		protected abstract bool InitializeEnviroment();
		protected abstract void UnInitializeEnviroment();
		protected abstract void CleanupData();
		protected abstract void ScheduleNow(string value);

		private Timer _timer = new Timer();

		protected IPluginHost _host = null;
		protected string _connection = null;
		protected Beans.ACNUser _user = null;
		protected string _name = null;
		protected string _description = null;
		protected string _author = null;
		protected string _version = null;
		protected UserControl _mainInterface = null;

		protected bool _envReady = false;

		public override IPluginHost Host
		{
			get { return _host; }
			set { _host = value; }
		}

		public override string Connection
		{
			get { return _connection; }
			set { _connection = value; }
		}

		public override Beans.ACNUser User
		{
			get { return _user; }
			set { _user = value; }
		}

		public override string Name
		{
			get { return _name; }
		}

		public override string Description
		{
			get { return _description; }
		}

		public override string Author
		{
			get { return _author; }
		}

		public override string Version
		{
			get { return _version; }
		}

		public override UserControl MainInterface
		{
			get { return _mainInterface; }
		}

		#endregion

		#region Methods

		public override void Start()
		{
			try
			{
				_envReady = false;

				if (!this.CheckLicense())
				{
					return;
				}

				this.CleanupData();

				// Setup interval
				this.SetTimerInterval(DEFAULT_INTERVAL);

				_timer.Tick += new EventHandler(this.OnTimerEvent);

				// This runs after the default interval is set, so InitializeEnviroment may call
				// SetTimerInterval to override it. A false result leaves the timer stopped.
				_envReady = this.InitializeEnviroment();

				if (_envReady)
					_timer.Start();
			}
			catch
			{
			}
		}

		private void OnTimerEvent(object sender, EventArgs e)
		{
			if (! _envReady) return;

			// The timer is disabled while DoWork runs, so no further tick fires until DoWork
			// returns. It is re-enabled afterwards even if DoWork threw.
			_timer.Enabled = false;

			try
			{
				this.DoWork();
			}
			catch
			{
			}

			_timer.Enabled = true;
		}

		protected void SetTimerInterval(int interval)
		{
			_timer.Interval = interval;
		}

		public override void Stop()
		{
			_timer.Enabled = false;
			_timer.Dispose();
			_envReady = false;

			try
			{
				this.UnInitializeEnviroment();
			}
			catch
			{
			}
		}

		public override void property_set(string name, string value)
		{
			switch (name)
			{
				case "Schedule_Now" :

					// The timer is paused around ScheduleNow and then re-enabled whatever the
					// outcome. Ticks still do nothing while _envReady is false.
					_timer.Enabled = false;

					try
					{
						this.ScheduleNow(value);
					}
					catch
					{
					}

					_timer.Enabled = true;

					return;
			}

			try
			{
				this.PropertySet(name, value);
			}
			catch
			{
			}
		}

		protected virtual void PropertySet(string name, string value)
		{
		}

		#endregion
	}
}
