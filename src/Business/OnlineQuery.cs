using System;
using System.Collections.Generic;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    public class OnlineQuery
    {
        public List<tc_transfer> DownLoadSheet(DateTime begin, DateTime end, string sendStore, string reciveStore, string provide, bool isFinished, bool isOut, string userId) { throw new NotImplementedException(); }
        public List<tc_transfer> DownLoadSalesReturn(DateTime begin, DateTime end, string sendStore, string reciveStore, string provide, bool isFinished, bool isOut, string userId, string isCharged) { throw new NotImplementedException(); }
        public List<tc_store> GetStoreAll(string userId, int storeType) { throw new NotImplementedException(); }
        public List<tc_store> GetProvideByUser(string userId) { throw new NotImplementedException(); }
        public string GetBarcodeWithSkuout(string barcode) { throw new NotImplementedException(); }
        public List<tc_transferDt> GetBillDtById(string refNo, string billTable) { throw new NotImplementedException(); }
        public List<tc_transferDt> GetBillSalesDtById(string refNo, string billTable) { throw new NotImplementedException(); }
        public bool UpdateBill(List<tc_transferDt> list, string refNo, int opType, string billTable, string remark, DateTime date) { throw new NotImplementedException(); }
        public bool UpdateBill(List<tc_transferDt> list, string refNo, int opType, string billTable, string remark, string date) { throw new NotImplementedException(); }
        public bool UpdateSale(List<tc_transferDt> list, string refNo, int opType, string billTable, string remark, DateTime date) { throw new NotImplementedException(); }
    }
}
