using System;

namespace Zenbenia.DAL.Update
{
    public enum UpdateOption { Check, Update, UpdateConfig }

    public static class UpdateModule
    {
        public static void Start(UpdateOption option) { throw new NotImplementedException(); }
    }
}
