using System;
using Zenbenia.Device;

namespace Zenbenia.ControlEx.Win32
{
    public static class SystemCE
    {
        /// <summary>Shows or hides the Windows CE taskbar.</summary>
        public static void TastBarVisible(bool visible)
        {
            DeviceStandIn.TaskbarVisible = visible;
        }
    }
}
