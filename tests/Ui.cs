using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DEMAT_REPORT;

namespace DematReport.Tests
{
    /// <summary>
    /// Drives the program's forms in this process, as a user at the display would: every message
    /// box that opens is recorded and closed, and each other dialog is handed to the next handler.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly Queue<Action<Form>> Handlers = new Queue<Action<Form>>();
        private readonly Timer timer = new Timer { Interval = 30 };

        public Ui()
        {
            timer.Tick += Tick;
            timer.Start();
        }

        private bool handling;

        /// <summary>
        /// A handler runs from the message loop, not inside the tick, so that message boxes it
        /// opens are answered too; the next one waits until it has returned.
        /// </summary>
        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)Get(form, "msgbox_text"));
                    form.Close();
                }
                else if (form.Modal && Handlers.Count > 0 && !handling)
                {
                    Action<Form> handler = Handlers.Dequeue();
                    handling = true;
                    form.BeginInvoke((Action)(() => { handler(form); handling = false; }));
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        /// <summary>
        /// The report form as the program builds it, started with the given argument (null: none).
        /// </summary>
        public static frmReport Report(string argument)
        {
            var form = new frmReport();
            if (argument != null)
                Set(form, "_connectionParam", argument);
            return form;
        }

        public static string Hex(string user, string password)
        {
            return Beans.Utils.ConvertToHex(user) + "|" + Beans.Utils.ConvertToHex(password);
        }

        public static void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Delivers a WM_DEVICECHANGE volume removal or arrival to the window, as the system does.
        /// </summary>
        public static void DeviceChange(IntPtr window, bool removal, int unitMask)
        {
            IntPtr volume = Marshal.AllocHGlobal(20);
            try
            {
                Marshal.WriteInt32(volume, 0, 18);
                Marshal.WriteInt32(volume, 4, 2);
                Marshal.WriteInt32(volume, 8, 0);
                Marshal.WriteInt32(volume, 12, unitMask);
                Marshal.WriteInt16(volume, 16, 0);
                Assembly forms = typeof(Form).Assembly;
                Type msg = forms.GetType("System.Windows.Forms.Msg");
                forms.GetType("System.Windows.Forms.XplatUI")
                     .GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
                                new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                     .Invoke(null, new object[] { window, Enum.ToObject(msg, 0x0219), (IntPtr)(removal ? 0x8004 : 0x8000), volume });
            }
            finally
            {
                Marshal.FreeHGlobal(volume);
            }
        }

        /// <summary>
        /// Ends this thread's message loop. Mono posts the quit message to the main form's window, so
        /// once that window is gone the loop only ends when the main form is cleared first.
        /// </summary>
        public static void EndLoop()
        {
            object thread = typeof(Application).GetNestedType("MWFThread", BindingFlags.NonPublic).GetProperty("Current").GetValue(null);
            ((ApplicationContext)thread.GetType().GetProperty("Context").GetValue(thread)).MainForm = null;
            Application.ExitThread();
        }

        /// <summary>
        /// Whether the host connection still holds the host's automation server.
        /// </summary>
        public static bool Connected(Elvetia.Sylenor.Contract.ISylenor sylenor)
        {
            object millepat = sylenor.GetType().GetProperty("Millepat", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sylenor);
            return Get(millepat, "ole_millepat") != null;
        }

        public static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// Fills the Login dialog and presses OK, or presses Cancel when user is null.
        /// </summary>
        public static Action<Form> Login(string user, string password)
        {
            return dialog =>
            {
                var boxes = dialog.Controls.OfType<TextBox>().ToList();
                var buttons = dialog.Controls.OfType<Button>().ToList();
                if (user == null)
                {
                    buttons.Single(b => b.Text == "Annulla").PerformClick();
                    return;
                }
                boxes[0].Text = user;
                boxes[1].Text = password;
                buttons.Single(b => b.Text == "OK").PerformClick();
            };
        }
    }
}
