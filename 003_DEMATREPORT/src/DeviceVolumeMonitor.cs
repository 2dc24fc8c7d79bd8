using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DEMAT_REPORT
{
    /// <summary>
    /// Listens on the given window for WM_DEVICECHANGE volume arrival and removal and raises
    /// OnVolumeInserted / OnVolumeRemoved with the volume's unit mask (bit 0 drive A, bit 1 drive B…).
    /// </summary>
    public class DeviceVolumeMonitor : NativeWindow
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_VOLUME = 2;

        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_VOLUME
        {
            public int dbcv_size;
            public int dbcv_devicetype;
            public int dbcv_reserved;
            public int dbcv_unitmask;
            public short dbcv_flags;
        }

        private readonly IntPtr windowHandle;
        private readonly SynchronizationContext context;

        public event DeviceVolumeAction OnVolumeInserted;
        public event DeviceVolumeAction OnVolumeRemoved;

        public DeviceVolumeMonitor(IntPtr windowHandle)
        {
            this.windowHandle = windowHandle;
            this.context = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
        }

        /// <summary>
        /// Listening on the window on or off.
        /// </summary>
        public bool Enabled
        {
            get { return Handle != IntPtr.Zero; }
            set
            {
                if (value && Handle == IntPtr.Zero)
                    AssignHandle(windowHandle);
                else if (!value && Handle != IntPtr.Zero)
                    ReleaseHandle();
            }
        }

        /// <summary>
        /// When true the events are raised after the message has been handled, from the window's
        /// message loop, instead of while it is held.
        /// </summary>
        public bool AsynchronousEvents { get; set; }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != WM_DEVICECHANGE || m.LParam == IntPtr.Zero)
                return;
            int evento = m.WParam.ToInt32();
            if (evento != DBT_DEVICEARRIVAL && evento != DBT_DEVICEREMOVECOMPLETE)
                return;
            DEV_BROADCAST_VOLUME volume = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
            if (volume.dbcv_devicetype != DBT_DEVTYP_VOLUME)
                return;
            DeviceVolumeAction action = evento == DBT_DEVICEARRIVAL ? OnVolumeInserted : OnVolumeRemoved;
            if (action == null)
                return;
            if (AsynchronousEvents)
                context.Post(state => action(volume.dbcv_unitmask), null);
            else
                action(volume.dbcv_unitmask);
        }
    }
}
