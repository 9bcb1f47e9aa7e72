using System;

namespace Zenbenia.Entity
{
    public class tc_store
    {
        public string StoreID { get; set; }
        public string Storename { get; set; }
    }
}
