using System;

namespace DEMAT_REPORT
{
    /// <summary>
    /// Delegate per comandi su volume
    /// </summary>
    /// <param name="aMask"></param>
    public delegate void DeviceVolumeAction(int aMask);
}
