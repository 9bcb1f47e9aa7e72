using System;

namespace Zenbenia.Entity
{
    public class tc_PandDt
    {
        public string Refno { get; set; }
        public string Shelf { get; set; }
        public string Sku { get; set; }
        public string Pname { get; set; }
        public string Qty { get; set; }
    }
}
