using System;

namespace Zenbenia.ControlEx.Win32
{
    public static class SystemCE
    {
        /// <summary>Shows or hides the Windows CE taskbar; there is none here.</summary>
        public static void TastBarVisible(bool visible)
        {
        }
    }
}
