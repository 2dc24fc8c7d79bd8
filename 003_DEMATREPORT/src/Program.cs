/*
 * Entry point: sets the Windows Forms rendering defaults, then passes a new frmReport to
 * SingleApplication.Run, which starts it only when no earlier instance is found.
 */
using System;
using System.Windows.Forms;
using DEMAT_REPORT.SingleInstance;

namespace DEMAT_REPORT
{
    static class Program
    {
        /// <summary>
        /// Rappresenta il punto di partenza dell'applicazione.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            SingleApplication.Run(new frmReport());
        }
    }
}
