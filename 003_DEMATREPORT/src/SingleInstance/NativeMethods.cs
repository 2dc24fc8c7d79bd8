/*
 * Declares the Win32 calls for global atoms, registered messages, posting and foreground
 * activation, and holds DeviceEvent, which turns volume changes into one callback per drive.
 * DeviceEvent.Start creates an invisible window and wraps its handle in a DeviceVolumeMonitor,
 * then enables it. WM_DEVICECHANGE messages then reach Raise on the thread that called Start,
 * which must pump messages.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DEMAT_REPORT.SingleInstance
{
    /// <summary>
    /// The Win32 calls of the single-instance check (kernel32 global atoms, user32 messages).
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Handle value that makes PostMessage deliver to every top-level window.
        /// </summary>
        public const int HWND_BROADCAST = 0xffff;

        /// <summary>
        /// With CharSet.Auto the marshaller picks the wide (W) export and passes the string as
        /// UTF-16 on NT-based Windows.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        public static extern ushort GlobalFindAtom(string lpString);

        [DllImport("kernel32", CharSet = CharSet.Auto)]
        public static extern ushort GlobalAddAtom(string lpString);

        [DllImport("kernel32")]
        public static extern ushort GlobalDeleteAtom(ushort nAtom);

        [DllImport("user32", CharSet = CharSet.Auto)]
        public static extern int RegisterWindowMessage(string lpString);

        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Device changes seen by a hidden window of its own: UsbDeviceAdded(drive letter, drive
        /// root) when a volume arrives, ('-', drive root) when it leaves.
        /// </summary>
        public class DeviceEvent
        {
            private NativeWindow window;
            private DeviceVolumeMonitor monitor;

            public event Action<char, string> UsbDeviceAdded;

            public void Start()
            {
                window = new NativeWindow();
                window.CreateHandle(new CreateParams { Caption = string.Empty });
                monitor = new DeviceVolumeMonitor(window.Handle);
                // Insertion and removal share Raise; the flag only decides whether the letter or
                // '-' is reported.
                monitor.OnVolumeInserted += mask => Raise(mask, false);
                monitor.OnVolumeRemoved += mask => Raise(mask, true);
                monitor.Enabled = true;
            }

            private void Raise(int mask, bool removed)
            {
                // Walks bits 0 to 25, so mask 0b101 (A and C) gives two callbacks in letter order;
                // higher bits are ignored.
                for (int drive = 0; drive < 26; drive++)
                {
                    if ((mask & (1 << drive)) == 0 || UsbDeviceAdded == null)
                        continue;
                    char letter = (char)('A' + drive);
                    // On removal the first argument is '-' but the root is still named: removing
                    // mask 0x10 (bit 4) gives ('-', "E:\\").
                    UsbDeviceAdded(removed ? '-' : letter, letter + ":\\");
                }
            }
        }
    }
}
