using System;
using System.Collections.Generic;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    public partial class LocalQuery
    {
        public string GetSysParm(string parmId) { throw new NotImplementedException(); }
        public int GetTctransferCount(string refNo) { throw new NotImplementedException(); }
        public void GetTctransfer(string refNo, tc_transfer master, List<tc_transferDt> details) { throw new NotImplementedException(); }
        public void DeleteTctransfer(string refNo) { throw new NotImplementedException(); }
        public int GetSalesReturnCount(string refNo) { throw new NotImplementedException(); }
        public void GetSalesReturn(string refNo, tc_transfer master, List<tc_transferDt> details) { throw new NotImplementedException(); }
        public void DeleteSaleReturn(string refNo) { throw new NotImplementedException(); }
    }
}
