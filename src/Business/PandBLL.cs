using System;
using System.Collections.Generic;
using System.Data;
using Zenbenia.DAL;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    /// <summary>
    /// Stocktaking counted on the device: a tc_Pand header a shelf (tran_state 未上传 until uploaded,
    /// then 已上传) and its lines in tc_PandDt; an order's counts queried online in tc_PandQuery.
    /// </summary>
    public partial class PandBLL
    {
        private const string NotUploaded = "未上传";
        private const string Uploaded = "已上传";
        private const string PandColumns = "ref_no, shelf, store_id, store_name, pand_type, pandtype_name, biller, biller_name, bill_date, tran_state";

        private IDALayer _da = DalFactory.SqlCeDAL();

        /// <summary>Shelves counted on the device and not yet uploaded.</summary>
        public int GetPandCount()
        {
            return Convert.ToInt32(_da.ExecuteScalar("select count(*) from tc_Pand where tran_state = @p0", NotUploaded));
        }

        /// <summary>The shelves of an order ("" for every order) not yet uploaded, by order and shelf.</summary>
        public List<tc_Pand> GetPand(string refNo)
        {
            return QueryPand("where tran_state = @p0 and (@p1 = '' or ref_no = @p1)", NotUploaded, refNo);
        }

        /// <summary>Every shelf on the device, uploaded or not, with its counted quantity.</summary>
        public List<tc_Pand> query_pandData()
        {
            return QueryPand("");
        }

        private List<tc_Pand> QueryPand(string where, params object[] args)
        {
            DataTable dt = _da.ExecuteDataTable("select " + PandColumns + ", (select sum(d.qty) from tc_PandDt d where d.ref_no = p.ref_no and d.shelf = p.shelf) as gdsum from tc_Pand p " + where + " order by ref_no, shelf", args);
            List<tc_Pand> list = new List<tc_Pand>();
            foreach (DataRow row in dt.Rows)
            {
                tc_Pand p = new tc_Pand();
                p.Refno = Convert.ToString(row["ref_no"]);
                p.Shelf = Convert.ToString(row["shelf"]);
                p.StoreID = Convert.ToString(row["store_id"]);
                p.StoreName = Convert.ToString(row["store_name"]);
                p.PandType = Convert.ToString(row["pand_type"]);
                p.PandtypeName = Convert.ToString(row["pandtype_name"]);
                p.Biller = Convert.ToString(row["biller"]);
                p.BillerName = Convert.ToString(row["biller_name"]);
                p.BillDate = Convert.ToString(row["bill_date"]);
                p.TranState = Convert.ToString(row["tran_state"]);
                p.PandGdSum = row["gdsum"] == DBNull.Value ? "0" : Convert.ToString(row["gdsum"]);
                list.Add(p);
            }
            return list;
        }

        public string getstoreid(string refNo)
        {
            return Convert.ToString(_da.ExecuteScalar("select store_id from tc_Pand where ref_no = @p0", refNo));
        }

        /// <summary>The lines of a shelf as counted, in the order they were scanned.</summary>
        public List<tc_PandDt> GetPandDetail(string refNo, string shelf)
        {
            return ToPandDt(_da.ExecuteDataTable("select ref_no, shelf, sku, pname, qty from tc_PandDt where ref_no = @p0 and shelf = @p1 order by rowid", refNo, shelf));
        }

        /// <summary>
        /// An order's counts queried online, one line a shelf and sku, grouped by shelf; shelf and sku
        /// narrow it when given.
        /// </summary>
        public List<tc_PandDt> GetPandDetail_1(string refNo, string shelf, string sku)
        {
            return ToPandDt(_da.ExecuteDataTable("select ref_no, shelf, sku, max(pname) as pname, sum(qty) as qty from tc_PandQuery where ref_no = @p0 and (@p1 = '' or shelf = @p1) and (@p2 = '' or sku = @p2) group by ref_no, shelf, sku order by shelf, sku", refNo, shelf, sku));
        }

        private static List<tc_PandDt> ToPandDt(DataTable dt)
        {
            List<tc_PandDt> list = new List<tc_PandDt>();
            foreach (DataRow row in dt.Rows)
            {
                tc_PandDt d = new tc_PandDt();
                d.Refno = Convert.ToString(row["ref_no"]);
                d.Shelf = Convert.ToString(row["shelf"]);
                d.Sku = Convert.ToString(row["sku"]);
                d.Pname = Convert.ToString(row["pname"]);
                d.Qty = row["qty"] == DBNull.Value ? "0" : Convert.ToString(row["qty"]);
                list.Add(d);
            }
            return list;
        }

        /// <summary>Marks a shelf uploaded.</summary>
        public void UpdateUpPand(string refNo, string shelf)
        {
            _da.Execute("update tc_Pand set tran_state = @p0 where ref_no = @p1 and shelf = @p2", Uploaded, refNo, shelf);
        }

        public int GetSumPandDt(string refNo, string shelf)
        {
            return Convert.ToInt32(_da.ExecuteScalar("select coalesce(sum(qty), 0) from tc_PandDt where ref_no = @p0 and shelf = @p1", refNo, shelf));
        }

        /// <summary>Writes the order's header for the shelf, as not uploaded; answers the rows written.</summary>
        public int InsertPand(tc_Pand pand, string shelf)
        {
            return _da.Execute("insert or replace into tc_Pand (" + PandColumns + ") values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                pand.Refno, shelf, pand.StoreID, pand.StoreName, pand.PandType, pand.PandtypeName, pand.Biller, pand.BillerName, pand.BillDate, NotUploaded);
        }

        /// <summary>Deletes a shelf's count from the device.</summary>
        public void DeletePand(string refNo, string shelf)
        {
            _da.Execute("delete from tc_PandDt where ref_no = @p0 and shelf = @p1", refNo, shelf);
            _da.Execute("delete from tc_Pand where ref_no = @p0 and shelf = @p1", refNo, shelf);
        }

        /// <summary>Keeps an order's counts queried online, in place of the ones kept before.</summary>
        public void savePandDetail(List<tc_PandDt> list, string refNo)
        {
            IDALayer da = DalFactory.SqlCeNewDAL();
            try
            {
                da.ExecuteNonQuery("begin", false);
                da.Execute("delete from tc_PandQuery where ref_no = @p0", refNo);
                foreach (tc_PandDt d in list)
                {
                    da.Execute("insert into tc_PandQuery (ref_no, shelf, sku, pname, qty) values (@p0, @p1, @p2, @p3, @p4)", refNo, d.Shelf, d.Sku, d.Pname, d.Qty);
                }
                da.ExecuteNonQuery("commit", false);
            }
            finally
            {
                da.CloseConnection();
            }
        }
    }
}
