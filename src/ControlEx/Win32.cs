using System;

namespace Zenbenia.ControlEx.Win32
{
    public static class SystemCE
    {
        public static void TastBarVisible(bool visible) { throw new NotImplementedException(); }
    }
}
