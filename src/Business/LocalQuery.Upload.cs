/*
 * Retries the upload of bills saved on the device. Upload walks every saved header of one table,
 * rebuilds the bill's lines through GetTctransfer or GetSalesReturn, and sends them with
 * OnlineQuery.Send.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zenbenia.DAL;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    public partial class LocalQuery
    {
        /// <summary>
        /// 上传终端上保存的出入库单，上传成功的从终端删除，返回上传的单数
        /// </summary>
        public int UploadTransfer()
        {
            return Upload("tc_transfer", "UpdateBill");
        }

        /// <summary>
        /// 上传终端上保存的销售退货单，上传成功的从终端删除，返回上传的单数
        /// </summary>
        public int UploadSales()
        {
            return Upload("tc_salret", "UpdateSale");
        }

        private int Upload(string table, string method)
        {
            DataTable bills = DalFactory.SqlCeDAL().ExecuteDataTable("SELECT ref_no, bill_table, op_type, remark, bill_date FROM " + table);
            OnlineQuery online = new OnlineQuery();
            int count = 0;
            foreach (DataRow row in bills.Rows)
            {
                string refNo = row["ref_no"].ToString();
                tc_transfer master = new tc_transfer();
                List<tc_transferDt> details = new List<tc_transferDt>();
                if (table == "tc_transfer")
                    GetTctransfer(refNo, master, details);
                else
                    GetSalesReturn(refNo, master, details);
                // Only a reply of exactly true removes the bill and counts it; any other reply
                // leaves it saved for the next run. An exception from Send ends the loop, and
                // bills already accepted stay deleted. For example, with three saved bills of
                // which the server accepts two, the result is 2.
                if (online.Send(method, details, refNo, Convert.ToInt32(row["op_type"]), row["bill_table"].ToString(),
                    row["remark"].ToString(), row["bill_date"].ToString()))
                {
                    if (table == "tc_transfer")
                        DeleteTctransfer(refNo);
                    else
                        DeleteSaleReturn(refNo);
                    count++;
                }
            }
            return count;
        }
    }
}
