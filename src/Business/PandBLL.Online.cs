using System;
using System.Collections.Generic;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    public partial class PandBLL
    {
        public bool Online_InsertPand(List<tc_PandDt> list, string storeId) { throw new NotImplementedException(); }
        public string[] Online_GetPandStyle(string refNo) { throw new NotImplementedException(); }
        public List<tc_PandDt> Online_GetPandOrderDt(string refNo) { throw new NotImplementedException(); }
        public List<tc_Pand> Online_QuerypandOrder(string store, string dateBeg, string dateEnd) { throw new NotImplementedException(); }
        public List<tc_Pand> Online_GetBoxByMasterId(string refNo) { throw new NotImplementedException(); }
        public bool Online_DeletePandBox(string refNo, string boxNo) { throw new NotImplementedException(); }
    }
}
