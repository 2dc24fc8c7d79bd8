using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Linq;

namespace DEMAT_REPORT.SingleInstance
{
    #region SingleApplication

    /// <summary>
    /// This class checks to make sure that only one instance of 
    /// this application is running at a time.
    /// </summary>
    /// <remarks>
    /// Note: this class should be used with some caution, because it does no
    /// security checking. For example, if one instance of an application that
    /// uses this class is running under one principal, another instance
    /// of the same application running under a different principal
    /// will be allowed to start (so the same user could start two instances
    /// by using the "run as..." command). Also, this class does nothing to 
    /// prevent DoS attacks, where someone writes an application that uses this
    /// class and then puts a copy of it somewhere in users' start-up
    /// folders. The program would then be start-able only once for each user.
    /// 
    /// Because of the way this class uses global atoms, it should always
    /// work correctly (i.e. it should not erroneously allow multiple instances,
    /// nor erroneously prevent instances from starting)... but I wouldn't 
    /// guarantee it 100%.
    /// </remarks>
    public static class SingleApplication
    {
        public static event AmmessoAvvio OnAmmessoAvvio;
        /// <summary>
        /// stores ID for the window message to be sent.
        /// </summary>
        private static int WM_SHOWME = 0;

        /// <summary>
        /// The global atom this first instance added; deleted when its message loop ends.
        /// </summary>
        private static ushort atom;

        /// <summary>
        /// Synchronized on a static method locks on the type, the same object FindPreviousInstance
        /// locks on. The lock is re-entrant on one thread, so the nested lock does not block.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void Run(Form f)
        {
            // A second copy returns here without running the form's message loop.
            if (FindPreviousInstance())
            {
                return;
            }

            // more initialization stuff:
            NativeMethods.SetForegroundWindow(f.Handle);

            // Any exception escaping the message loop ends the process with exit code 1, without
            // logging it.
            try
            {
                Application.Run(f);
            }
            catch (Exception)
            {
                NativeMethods.GlobalDeleteAtom(atom);
                Environment.Exit(1);
            }
            NativeMethods.GlobalDeleteAtom(atom);
        }

        /// <summary>
        /// This method checks if another instance is already running. If
        /// so, it instructs that instance to show itself, and then it
        /// returns true. Otherwise it returns false.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand)]
        private static bool FindPreviousInstance()
        {
            // The atom name is the assembly's GuidAttribute value, so the assembly must carry one
            // or this throws. Any process that finds the atom treats itself as a second copy.
            lock (typeof(SingleApplication))
            {
                //use a GUID as an atom name, since an atom-name is global to the machine.
                //this avoids possible atom name collisions with other applications.
                String uniqueAppString = ((GuidAttribute)
                    (Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(GuidAttribute)))).Value;

                //if first instance, create atom then return.
                atom = NativeMethods.GlobalFindAtom(uniqueAppString);
                // Only the first copy starts device notifications and subscribes
                // OnCambioPeriferica.
                if (atom == 0)
                {
                    NativeMethods.DeviceEvent ev = new NativeMethods.DeviceEvent();
                    ev.Start();
                    ev.UsbDeviceAdded += OnCambioPeriferica;
                    // Adding the atom is what later copies detect.
                    atom = NativeMethods.GlobalAddAtom(uniqueAppString);
                    return false;
                }

                //if already exists, send WM_SHOWME message to existing instance
                WM_SHOWME = NativeMethods.RegisterWindowMessage("WM_SHOWME_" + uniqueAppString);
                // The message is posted to all top-level windows. Its registered name includes the
                // GUID, so only windows registering the same name share its ID.
                IntPtr HWND = (IntPtr)NativeMethods.HWND_BROADCAST;
                NativeMethods.PostMessage(HWND, WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                return true;

            }
        }




        /// <summary>
        /// Metodo passato come delegato alla classe di sistema che gestisce gli eventi del sistema.
        /// </summary>
        /// <param name="mask">Percorso dell'unità debuggata</param>
        /// <param name="name">Percorso dell'unità rilasciata</param>
        private static void OnCambioPeriferica(char mask, string name)
        {
            // '-' and any mask other than 'A' or 'S' are ignored. 'A' raises OnAmmessoAvvio, and
            // 'S' ends the process.
            if (mask != '-')
            {
                if (mask == 'A')
                {
                    SpegniApplicazione(false);
                    if (OnAmmessoAvvio != null) OnAmmessoAvvio();
                }
                else if (mask == 'S')
                {
                    SpegniApplicazione(true);
                }
            }
        }

        /// <summary>
        /// With spegni false nothing happens. With true, frmReport.t, when set, is aborted and Join
        /// is polled every 15 ms until it returns true; then the atom is deleted and the process
        /// exits with code 0.
        /// </summary>
        private static void SpegniApplicazione(bool spegni = false)
        {
            if (spegni)
            {
                if (frmReport.t != null)
                {
                    frmReport.t.Abort();
                    while (!frmReport.t.Join(15))
                    {
                    }
                }
                NativeMethods.GlobalDeleteAtom(atom);
                Environment.Exit(0);
            }
        }
    }

    /// <summary>
    /// Raised with no arguments when a device event with mask 'A' arrives.
    /// </summary>
    public delegate void AmmessoAvvio();
}
#endregion
