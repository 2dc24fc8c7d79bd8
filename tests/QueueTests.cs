/*
 * Checks the queue consumer pieces: a MainQueuePlugin subclass that records each overridden step
 * it reaches, the XML parameter helpers in QueueUtils, and QueueEntry's serialize and deserialize
 * round trip. The lifecycle test pumps Windows Forms messages so the plugin's timer can fire.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Beans;
using Elvetia.Queue.Consumer;
using Elvetia.Queue.Consumer.Dao;
using Xunit;

namespace DematReport.Tests
{
    public class QueueTests
    {
        /// <summary>
        /// Each override appends a word to Calls, so a test can assert which steps Start, Stop and
        /// property_set reach and in what order.
        /// </summary>
        private class TestPlugin : MainQueuePlugin
        {
            public bool Licensed;
            public List<string> Calls = new List<string>();

            protected override void Init() { _name = "Test"; }
            protected override bool CheckLicense() { Calls.Add("license"); return Licensed; }
            protected override void CleanupData() { Calls.Add("cleanup"); }
            /// <summary>
            /// A 20 ms interval lets work ticks happen within the 300 ms pump.
            /// </summary>
            protected override bool InitializeEnviroment() { Calls.Add("init"); SetTimerInterval(20); return true; }
            protected override void UnInitializeEnviroment() { Calls.Add("uninit"); }
            protected override void DoWork() { Calls.Add("work"); }
            protected override void ScheduleNow(string value) { Calls.Add("schedule " + value); }
            protected override void PropertySet(string name, string value) { Calls.Add("set " + name); }
            public override void CheckDataOnDemand() { }
            public override void EnableService(bool bEnable) { }
            public void Raise() { OnNotify(new NotifyArgs(NotifyType.Error, "t", "m")); OnSendMessage(new SendMessageArgs("s")); }
        }

        private static void Pump(int ms)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        [Fact]
        public void MainQueuePlugin_Lifecycle()
        {
            var idle = new TestPlugin { Licensed = false };
            idle.Start();
            Pump(100);
            // Without a license Start stops after the check: no cleanup, no init, and no work even
            // after pumping.
            Assert.Equal(new[] { "license" }, idle.Calls);

            var plugin = new TestPlugin { Licensed = true };
            plugin.Start();
            // With a license, the check, cleanup and init have all run by the time Start returns,
            // before any pumping.
            Assert.Equal(new[] { "license", "cleanup", "init" }, plugin.Calls);
            Pump(300);
            Assert.Contains("work", plugin.Calls);

            // Schedule_Now goes to ScheduleNow with its value, and any other name goes to
            // PropertySet.
            plugin.property_set("Schedule_Now", "42");
            plugin.property_set("Altro", "1");
            Assert.Contains("schedule 42", plugin.Calls);
            Assert.Contains("set Altro", plugin.Calls);
            Assert.DoesNotContain("set Schedule_Now", plugin.Calls);

            plugin.Stop();
            Assert.Contains("uninit", plugin.Calls);
            // The work count must not grow during a further 200 ms after Stop, which shows that
            // Stop halts the timer.
            int works = plugin.Calls.FindAll(c => c == "work").Count;
            Pump(200);
            Assert.Equal(works, plugin.Calls.FindAll(c => c == "work").Count);

            string seen = "";
            plugin.Notify += (s, na) => seen += na.NotifyType + na.Message;
            plugin.SendMessage += (s, ma) => seen += ma.Message;
            plugin.Raise();
            // Error from NotifyType, then the message m, then the SendMessage text s give Errorms.
            Assert.Equal("Errorms", seen);
        }

        [Fact]
        public void QueueUtils_Parameters()
        {
            var list = new List<QueueParameter> { new QueueParameter("a", "1"), new QueueParameter("b", "x<y") };
            // A value containing '<' must survive encoding and decoding, and encoding the decoded
            // dictionary must reproduce the list's text.
            Dictionary<string, QueueParameter> decoded = QueueUtils.DecodeParameters(QueueUtils.EncodeParameters(list));
            Assert.Equal("x<y", QueueUtils.GetParametro(decoded, "b"));
            Assert.Equal(QueueUtils.EncodeParameters(list), QueueUtils.EncodeParameters(decoded));

            // With a duplicate name the first value wins; truncated XML yields an empty
            // dictionary, and a missing name gives an empty string.
            var first = QueueUtils.DecodeParameters("<parameters><parameter name='a'>1</parameter><parameter name='a'>2</parameter></parameters>");
            Assert.Equal("1", QueueUtils.GetParametro(first, "a"));
            Assert.Empty(QueueUtils.DecodeParameters("<parameters><parameter"));
            Assert.Equal("", QueueUtils.GetParametro(first, "manca"));

            // AddParameter overwrites an existing name and adds a new one.
            QueueUtils.AddParameter(first, "a", "3");
            QueueUtils.AddParameter(first, "c", "4");
            Assert.Equal("3", QueueUtils.GetParametro(first, "a"));
            Assert.Equal("4", QueueUtils.GetParametro(first, "c"));
        }

        [Fact]
        public void QueueEntry_SerializeRoundTrip()
        {
            var entry = new QueueEntry
            {
                Id = "7", Data = "<d/>", Status = "S", Blob = new byte[] { 1, 2, 3 },
                DateIns = new DateTime(2024, 5, 6, 7, 8, 9), UserIdMw = new IdMwUser("ABC1234"), ProjectName = "demat"
            };
            QueueEntry back = QueueEntry.DESERIALIZE(entry.SERIALIZE());
            Assert.Equal("7", back.Id);
            Assert.Equal("<d/>", back.Data);
            Assert.Equal(new byte[] { 1, 2, 3 }, back.Blob);
            Assert.Equal(entry.DateIns, back.DateIns);
            Assert.Null(back.DateSend);
            Assert.Null(back.DateUpd);
            Assert.Equal(entry.UserIdMw, back.UserIdMw);
            Assert.Equal("demat", back.ProjectName);
        }
    }
}
