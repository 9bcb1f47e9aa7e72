/*
 * Fetches from the server the month-close dates that bound a bill's date for its sending and
 * receiving sides.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Zenbenia.Business
{
    public class InOutBLL
    {
        /// <summary>
        /// 发货方、收货方的月结日期（有月结的店仓），单据日期须在其后
        /// </summary>
        public void GetBillMonthDate(string origId, string destId, List<string> result)
        {
            DataSet ds = new spWebService().CallDataSet("GetBillMonthDate", "origId", origId, "destId", destId);
            // Appends to the caller's list without clearing it first.
            foreach (DataRow row in spWebService.Rows(ds, "MonthDate"))
                result.Add(row["CloseDate"].ToString());
        }
    }
}
