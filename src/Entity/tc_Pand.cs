using System;

namespace Zenbenia.Entity
{
    public class tc_Pand
    {
        public string Refno { get; set; }
        public string Shelf { get; set; }
        public string StoreID { get; set; }
        public string StoreName { get; set; }
        public string PandType { get; set; }
        public string PandtypeName { get; set; }
        public string Biller { get; set; }
        public string BillerName { get; set; }
        public string BillDate { get; set; }
        public string TranState { get; set; }
        public string PandGdSum { get; set; }
        public string Remark { get; set; }
    }
}
