using System;
using System.Collections.Generic;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    public partial class PandBLL
    {
        public int GetPandCount() { throw new NotImplementedException(); }
        public List<tc_Pand> GetPand(string refNo) { throw new NotImplementedException(); }
        public List<tc_Pand> query_pandData() { throw new NotImplementedException(); }
        public string getstoreid(string refNo) { throw new NotImplementedException(); }
        public List<tc_PandDt> GetPandDetail(string refNo, string shelf) { throw new NotImplementedException(); }
        public List<tc_PandDt> GetPandDetail_1(string refNo, string shelf, string sku) { throw new NotImplementedException(); }
        public void UpdateUpPand(string refNo, string shelf) { throw new NotImplementedException(); }
        public int GetSumPandDt(string refNo, string shelf) { throw new NotImplementedException(); }
        public int InsertPand(tc_Pand pand, string shelf) { throw new NotImplementedException(); }
        public void DeletePand(string refNo, string shelf) { throw new NotImplementedException(); }
        public void savePandDetail(List<tc_PandDt> list, string refNo) { throw new NotImplementedException(); }
    }
}
