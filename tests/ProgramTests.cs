/*
 * Runs the report form in this process against the host's database. The constructor recreates two
 * doctor accounts, one for region 010 with an ASL and one for region 120 without. Dispose
 * disconnects and clears the shared Globals.Sylenor, so each test starts unconnected. Ui records
 * and closes message boxes and answers modal dialogs while a form starts. The tests cover hex
 * credentials, bad arguments, interactive login, the single-instance rule, volume removal,
 * closing, and a run without SylenorServer.dll.
 */
using System;
using System.Windows.Forms;
using DEMAT_REPORT;
using DEMAT_REPORT.SingleInstance;
using Elvetia.Sylenor.Contract;
using Xunit;

namespace DematReport.Tests
{
    public class ProgramTests : IDisposable
    {
        public ProgramTests()
        {
            Host.Doctor("UIT0010", "ui010", "UITPMN80A01L219X", "010", "201");
            Host.Doctor("UIT0120", "ui120", "UITLAZ80A01H501X", "120", "");
        }

        public void Dispose()
        {
            Globals.Sylenor?.Disconnetti();
            Globals.Sylenor = null;
        }

        /// <summary>
        /// A form counts as closed whether it was disposed or only hidden.
        /// </summary>
        private static bool Closed(Form form)
        {
            return form.IsDisposed || !form.Visible;
        }

        [Fact]
        public void Start_WithHexCredentials_OpensTheReport()
        {
            using (var ui = new Ui())
            using (frmReport piemonte = Ui.Report(Ui.Hex("ui010", "pw")))
            using (frmReport lazio = Ui.Report(Ui.Hex("ui120", "pw")))
            {
                piemonte.Show();
                Assert.Empty(ui.Messages);
                Assert.Contains("[Vers. 1.0.0.0]", piemonte.Text);
                Assert.NotNull(Ui.Get(piemonte, "extractFromDb"));
                Assert.Equal("010", Globals.User.CodiceRegione);
                // Region 010 shows the DPC panel; the region 120 form hides it and is shorter by
                // exactly that panel's height.
                var panel = (Panel)Ui.Get(piemonte, "panelDPC");
                Assert.True(panel.Visible);
                Assert.Equal("Rosse non dematerializzabili", ((RadioButton)Ui.Get(piemonte, "radioButtonRosseDPC")).Text);
                piemonte.Close();

                lazio.Show();
                Assert.False(((Panel)Ui.Get(lazio, "panelDPC")).Visible);
                Assert.Equal(piemonte.Height - panel.Height, lazio.Height);
                Assert.Equal("Totale ricette rosse", ((RadioButton)Ui.Get(lazio, "radioButtonRosseTotali")).Text);
                lazio.Close();
            }
        }

        /// <summary>
        /// The first argument has a separator but no usable credentials; the second has no
        /// separator, and its expected message is the runtime's index error.
        /// </summary>
        [Theory]
        [InlineData("|7077", "Username e Password per accesso al db non ricevuti correttamente!")]
        [InlineData("756931323", "Index was outside the bounds of the array.")]
        public void Start_WithBadArgument_ShowsWhyAndCloses(string argument, string message)
        {
            using (var ui = new Ui())
            using (frmReport form = Ui.Report(argument))
            {
                form.Show();
                // Pumping gives the form time to show its message box and close itself.
                Ui.Pump(100);
                Assert.Equal(message, ui.Messages[0]);
                Assert.True(Closed(form));
            }
        }

        /// <summary>
        /// The message loop runs as the program runs it; a watchdog ends it if it does not return by itself.
        /// </summary>
        [Fact]
        public void Start_WithWrongPassword_ShowsTheHostMessageAndEnds()
        {
            using (var ui = new Ui())
            using (var watchdog = new Timer { Interval = 5000 })
            using (frmReport form = Ui.Report(Ui.Hex("ui010", "sbagliata")))
            {
                // stillRunning tells whether the watchdog, not the program, ended the loop; after
                // five seconds the watchdog stops the loop through Ui.EndLoop.
                bool stillRunning = false;
                watchdog.Tick += (s, e) => { stillRunning = true; watchdog.Stop(); Ui.EndLoop(); };
                watchdog.Start();
                // Run blocks until the loop ends; the host's message about the password comes
                // first, then the program's message about the arguments.
                SingleApplication.Run(form);
                Assert.False(stillRunning);
                Assert.Equal(new[] { "Utente o password non validi", "Invalid or missing command line arguments" }, ui.Messages);
                Assert.True(Closed(form));
            }
        }

        [Fact]
        public void Start_WithoutArgument_AsksForLogin()
        {
            using (var ui = new Ui())
            using (frmReport form = Ui.Report(null))
            {
                // Handlers are used in order, one per modal dialog: the first login fails with one
                // message, and the second succeeds.
                ui.Handlers.Enqueue(Ui.Login("ui120", "sbagliata"));
                ui.Handlers.Enqueue(Ui.Login("ui120", "pw"));
                form.Show();
                Assert.Equal(new[] { "Utente o password non validi" }, ui.Messages);
                Assert.False(Closed(form));
                Assert.Equal("120", Globals.User.CodiceRegione);
                form.Close();
            }
            using (var ui = new Ui())
            using (frmReport form = Ui.Report(null))
            {
                // Pressing Cancel closes the form without any message.
                ui.Handlers.Enqueue(Ui.Login(null, null));
                form.Show();
                Ui.Pump(100);
                Assert.True(Closed(form));
                Assert.Empty(ui.Messages);
            }
        }

        [Fact]
        public void SingleInstance_SecondStartExitsWhileTheFirstRuns()
        {
            using (var ui = new Ui())
            {
                frmReport first = Ui.Report(Ui.Hex("ui120", "pw"));
                frmReport second = Ui.Report(Ui.Hex("ui120", "pw"));
                bool secondReturned = false;
                // The second Run starts inside the first form's loop, after that form is shown, so
                // the first instance is still running; the second Run must return without creating
                // its window.
                first.Shown += (s, e) => first.BeginInvoke((Action)(() =>
                {
                    SingleApplication.Run(second);
                    secondReturned = true;
                    first.Close();
                }));
                SingleApplication.Run(first);
                Assert.True(secondReturned);
                Assert.False(second.IsHandleCreated);
                second.Dispose();

                // Once the first instance has ended, a new Run must show its form again.
                frmReport third = Ui.Report(Ui.Hex("ui120", "pw"));
                bool thirdShown = false;
                third.Shown += (s, e) => third.BeginInvoke((Action)(() => { thirdShown = true; third.Close(); }));
                SingleApplication.Run(third);
                Assert.True(thirdShown);
            }
        }

        [Fact]
        public void VolumeRemovalWithMask9_DisconnectsAndCloses()
        {
            using (var ui = new Ui())
            {
                frmReport form = Ui.Report(Ui.Hex("ui120", "pw"));
                ISylenor sylenor = null;
                bool openAfterOtherMasks = false;
                form.Shown += (s, e) => form.BeginInvoke((Action)(() =>
                {
                    // The connection object is kept so its state can be checked after
                    // Globals.Sylenor is cleared.
                    sylenor = Globals.Sylenor;
                    // A removal with mask 4 and an arrival with mask 9 must leave the form open
                    // and connected; only the removal with mask 9 disconnects and closes it, which
                    // ends Run.
                    Ui.DeviceChange(form.Handle, true, 4);
                    Ui.DeviceChange(form.Handle, false, 9);
                    Ui.Pump(100);
                    openAfterOtherMasks = !Closed(form) && Globals.Sylenor != null;
                    Ui.DeviceChange(form.Handle, true, 9);
                }));
                SingleApplication.Run(form);
                Assert.True(openAfterOtherMasks);
                Assert.Null(Globals.Sylenor);
                Assert.True(Closed(form));
                Assert.NotNull(sylenor);
                Assert.False(Ui.Connected(sylenor));
            }
        }

        [Fact]
        public void ClosingTheForm_DisconnectsFromTheHost()
        {
            using (var ui = new Ui())
            using (frmReport form = Ui.Report(Ui.Hex("ui120", "pw")))
            {
                form.Show();
                ISylenor sylenor = Globals.Sylenor;
                form.Close();
                Assert.Null(Globals.Sylenor);
                Assert.False(Ui.Connected(sylenor));
            }
        }
    
        /// <summary>
        /// Runs the program in an application domain whose folder lacks the host's stand-in.
        /// </summary>
        public class WithoutHost : MarshalByRefObject
        {
            /// <summary>
            /// Returns the recorded messages, plus whether the form ended closed, as plain strings
            /// that can cross the domain boundary.
            /// </summary>
            public string[] Start()
            {
                using (var ui = new Ui())
                using (frmReport form = Ui.Report(Ui.Hex("ui120", "pw")))
                {
                    form.Show();
                    Ui.Pump(100);
                    ui.Messages.Add(Closed(form) ? "closed" : "open");
                    return ui.Messages.ToArray();
                }
            }
        }

        [Fact]
        public void Start_WithoutTheHost_SaysItIsNotInstalled()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
            System.IO.Directory.CreateDirectory(folder);
            // Every file from the test folder except SylenorServer.dll is copied, so the program
            // in the new domain cannot load it.
            foreach (string file in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                if (System.IO.Path.GetFileName(file) != "SylenorServer.dll")
                    System.IO.File.Copy(file, System.IO.Path.Combine(folder, System.IO.Path.GetFileName(file)));
            // A separate application domain with its own base folder is used because this domain
            // already has its assemblies loaded; WithoutHost runs inside it and is called by
            // reference.
            AppDomain domain = AppDomain.CreateDomain("without-host", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                var runner = (WithoutHost)domain.CreateInstanceAndUnwrap(typeof(WithoutHost).Assembly.FullName, typeof(WithoutHost).FullName);
                Assert.Equal(new[] { "Sylenor non risulta installato.", "closed" }, runner.Start());
            }
            finally
            {
                // The domain is unloaded before the folder is deleted, since its loaded assemblies
                // come from that folder.
                AppDomain.Unload(domain);
                System.IO.Directory.Delete(folder, true);
            }
        }
    }
}
