using System;

namespace Zenbenia.Entity
{
    public class tc_transfer
    {
        public enum BillState
        {
            Incomplete,
            已审状态 = Incomplete,
            Temp = Incomplete,
            Return = Incomplete,
            AlreadyAffix,
            Completed,
            已记账 = Completed,
            Billed = Completed,
            Returned = Completed
        }

        private string merge = "";

        public string Ref_no { get; set; }
        public string BillTable { get; set; }
        public string BillType { get; set; }
        public string BillTypeNew { get; set; }
        public string BillDate { get; set; }
        public string ChargeDate { get; set; }
        public string AcceptDate { get; set; }
        public string Orig { get; set; }
        public string OrigID { get; set; }
        public string Dest { get; set; }
        public string DestID { get; set; }
        public string Remark { get; set; }
        public string Opr { get; set; }
        public int Qty { get; set; }
        public int QtyOut { get; set; }
        public int QtyIn { get; set; }
        public string Merge { get { return merge; } set { merge = value; } }
    }
}
