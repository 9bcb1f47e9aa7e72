using System;
using System.Collections.Generic;
using System.Net;
using Xunit;
using Zenbenia.Business;
using Zenbenia.ControlEx.Configure;
using Zenbenia.Entity;

namespace Zenbenia.POS.Tests
{
    /// <summary>Transfer bills, sales returns and boxes: the server's rules through OnlineQuery.</summary>
    public class BillTests
    {
        private static readonly DateTime From = DateTime.Today.AddDays(-7);
        private static readonly DateTime To = DateTime.Today;

        private static OnlineQuery Connect(TestServer s)
        {
            Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().WebURL = s.Url;
            return new OnlineQuery();
        }

        private static string Refs(List<tc_transfer> bills)
        {
            List<string> refs = new List<string>();
            foreach (tc_transfer tc in bills) refs.Add(tc.Ref_no);
            refs.Sort();
            return string.Join(",", refs.ToArray());
        }

        private static tc_transferDt Line(List<tc_transferDt> lines, string sku)
        {
            return lines.Find(delegate(tc_transferDt dt) { return dt.Sku == sku; });
        }

        private static tc_transfer Find(List<tc_transfer> bills, string refNo)
        {
            return bills.Find(delegate(tc_transfer tc) { return tc.Ref_no == refNo; });
        }

        [Fact]
        public void StockInListFiltersByStateStoreSupplierDateAndUser()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                Assert.Equal("CG2001,DB1001,DB1002", Refs(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", false, false, "001")));
                Assert.Equal("DB1003", Refs(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", true, false, "001")));
                Assert.Equal("DB1002", Refs(q.DownLoadSheet(From, To, "$ALL", "S02", "$ALL", false, false, "001")));
                Assert.Equal("DB1001", Refs(q.DownLoadSheet(From, To, "W01", "$ALL", "$ALL", false, false, "001")));
                Assert.Equal("CG2001", Refs(q.DownLoadSheet(From, To, "$ALL", "$ALL", "P01", false, false, "001")));
                Assert.Equal("CG2001,DB1001,DB1002,DB1009", Refs(q.DownLoadSheet(To.AddDays(-40), To, "$ALL", "$ALL", "$ALL", false, false, "001")));
                Assert.Equal("DB1002", Refs(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", false, false, "002")));

                tc_transfer tc = Find(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", false, false, "001"), "DB1001");
                Assert.Equal("总仓", tc.Orig);
                Assert.Equal("S01", tc.DestID);
                Assert.Equal(10, tc.Qty);
                Assert.Equal("", tc.AcceptDate);
            }
        }

        [Fact]
        public void StockOutListHoldsOnlyBillsOutOfTheUsersStores()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                Assert.Equal("DC3001,DC3002,DC3003,TH4001", Refs(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", false, true, "001")));
                Assert.Equal("DC3004", Refs(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", true, true, "001")));
                Assert.Equal("DC3001,DC3003,TH4001", Refs(q.DownLoadSheet(From, To, "S01", "$ALL", "$ALL", false, true, "001")));
            }
        }

        [Fact]
        public void StoresSuppliersMonthCloseAndSkuCodes()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                Assert.Equal(2, q.GetStoreAll("001", 2).Count);
                Assert.Equal("W01", q.GetStoreAll("001", 1)[0].StoreID);
                Assert.Equal("南京路店", q.GetStoreAll("001", 6)[0].Storename);
                Assert.Equal(2, q.GetProvideByUser("001").Count);
                Assert.Empty(q.GetStoreAll("nobody", 2));

                List<string> dates = new List<string>();
                new InOutBLL().GetBillMonthDate("W01", "S01", dates);
                Assert.Equal(2, dates.Count);
                Assert.True(Convert.ToDateTime(dates[0]) < Convert.ToDateTime(dates[1]));
                dates.Clear();
                new InOutBLL().GetBillMonthDate("P01", "S01", dates);
                Assert.Equal(new DateTime(To.Year, To.Month, 1).AddDays(-1), Convert.ToDateTime(dates[0]));

                Assert.Equal("6901001010001", q.GetBarcodeWithSkuout("a1001-01-m"));
                Assert.Equal("", q.GetBarcodeWithSkuout("nothing"));
            }
        }

        [Fact]
        public void BillLinesCarrySkuDetailsStockRemarkAndBoxedFlag()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                List<tc_transferDt> lines = q.GetBillDtById("DB1001", "TBusTransfer");
                Assert.Equal(3, lines.Count);
                Assert.Equal("春装补货", lines[0].Orig);
                tc_transferDt dt = Line(lines, "6901001010001");
                Assert.Equal("黑色", dt.ColorName);
                Assert.Equal("中码", dt.SizeName);
                Assert.Equal("A-01-01", dt.Attrib);
                Assert.Equal(12, dt.StockQty);
                Assert.Equal(5, dt.Sendqty);
                Assert.Equal(0, dt.Line);
                Assert.Equal(1, q.GetBillDtById("DC3003", "TBusTransfer")[0].Line);
                Assert.Empty(q.GetBillDtById("DB1001", "TBusPurchase"));
            }
        }

        [Fact]
        public void SaveThenPostOutMovesBillAndTakesStockFromSender()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                List<tc_transferDt> lines = q.GetBillDtById("DC3001", "TBusTransfer");
                foreach (tc_transferDt dt in lines) dt.Sendqty = dt.Qty;
                Assert.True(q.UpdateBill(lines, "DC3001", 0, "TBusTransfer", "先存", DateTime.Today));
                Assert.NotNull(Find(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", false, true, "001"), "DC3001"));
                Assert.Equal(9, Line(q.GetBillDtById("TH4001", "TBuspurret"), "6903003010002").StockQty);

                Assert.True(q.UpdateBill(lines, "DC3001", 2, "TBusTransfer", "已发", DateTime.Today));
                Assert.Null(Find(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", false, true, "001"), "DC3001"));
                tc_transfer posted = Find(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", true, true, "001"), "DC3001");
                Assert.Equal(9, posted.QtyOut);
                Assert.Equal(To.ToString("yyyy-MM-dd"), posted.ChargeDate);
                Assert.Equal("已发", posted.Remark);
                Assert.Equal(7, Line(q.GetBillDtById("TH4001", "TBuspurret"), "6903003010002").StockQty);

                Assert.Throws<WebException>(delegate { q.UpdateBill(lines, "DC3001", 2, "TBusTransfer", "", DateTime.Today); });
            }
        }

        [Fact]
        public void ShippedQuantityOverTheBillIsRefusedAndNothingChanges()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                List<tc_transferDt> lines = q.GetBillDtById("DC3001", "TBusTransfer");
                lines[0].Sendqty = 1;
                lines[1].Sendqty = lines[1].Qty + 1;
                Assert.Throws<WebException>(delegate { q.UpdateBill(lines, "DC3001", 2, "TBusTransfer", "", DateTime.Today); });
                Assert.Equal(0, q.GetBillDtById("DC3001", "TBusTransfer")[0].Sendqty);
                Assert.NotNull(Find(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", false, true, "001"), "DC3001"));
            }
        }

        [Fact]
        public void PostedTransferIsAcceptedInAndStockEntersReceiver()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                List<tc_transferDt> lines = q.GetBillDtById("DC3002", "TBusTransfer");
                Assert.Throws<WebException>(delegate { q.UpdateBill(lines, "DC3002", 3, "TBusTransfer", "", "2000-01-01"); });
                foreach (tc_transferDt dt in lines) dt.Sendqty = dt.Qty;
                Assert.True(q.UpdateBill(lines, "DC3002", 2, "TBusTransfer", "", DateTime.Today));
                Assert.NotNull(Find(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", false, false, "001"), "DC3002"));

                lines = q.GetBillDtById("DC3002", "TBusTransfer");
                Assert.Equal(5, Line(lines, "6901001020001").StockQty);
                foreach (tc_transferDt dt in lines) dt.Receiveqty = dt.Sendqty + 1;
                Assert.Throws<WebException>(delegate { q.UpdateBill(lines, "DC3002", 3, "TBusTransfer", "", To.ToString("yyyy-MM-dd")); });
                foreach (tc_transferDt dt in lines) dt.Receiveqty = 1;
                Assert.True(q.UpdateBill(lines, "DC3002", 1, "TBusTransfer", "", To.ToString("yyyy-MM-dd")));
                Assert.Equal(1, q.GetBillDtById("DC3002", "TBusTransfer")[0].Receiveqty);
                Assert.Null(Find(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", true, false, "001"), "DC3002"));

                Assert.True(q.UpdateBill(lines, "DC3002", 3, "TBusTransfer", "", To.ToString("yyyy-MM-dd")));
                Assert.Null(Find(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", false, false, "001"), "DC3002"));
                tc_transfer accepted = Find(q.DownLoadSheet(From, To, "$ALL", "$ALL", "$ALL", true, false, "001"), "DC3002");
                Assert.Equal(2, accepted.QtyIn);
                Assert.Equal(To.ToString("yyyy-MM-dd"), accepted.AcceptDate);
                Assert.Equal(6, Line(q.GetBillDtById("DC3002", "TBusTransfer"), "6901001020001").StockQty);
            }
        }

        [Fact]
        public void PurchaseReceiptIsBoundByOrderedQuantity()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                List<tc_transferDt> lines = q.GetBillDtById("CG2001", "TBusPurchase");
                foreach (tc_transferDt dt in lines) dt.Receiveqty = dt.Qty;
                Assert.True(q.UpdateBill(lines, "CG2001", 3, "TBusPurchase", "", To.ToString("yyyy-MM-dd")));
                Assert.Equal(15, Line(q.GetBillDtById("CG2001", "TBusPurchase"), "6901001020001").StockQty);
            }
        }

        [Fact]
        public void SalesReturnIsSavedThenChargedIntoReceivingStore()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                Assert.Equal("XT5001", Refs(q.DownLoadSalesReturn(From, To, "$ALL", "$ALL", "P01", false, false, "001", "false")));
                Assert.Equal("XT5001,XT5002", Refs(q.DownLoadSalesReturn(From, To, "$ALL", "$ALL", "", false, false, "001", "false")));
                Assert.Equal("XT5003", Refs(q.DownLoadSalesReturn(From, To, "$ALL", "$ALL", "P01", false, false, "001", "true")));

                List<tc_transferDt> lines = q.GetBillSalesDtById("XT5001", "TBusSalRet");
                Assert.Equal("尺码不合", lines[0].Orig);
                Assert.Equal(12, Line(lines, "6901001010001").StockQty);
                foreach (tc_transferDt dt in lines) dt.Sendqty = dt.Qty;
                Assert.True(q.UpdateSale(lines, "XT5001", 3, "TBusSalRet", "", DateTime.Today));
                Assert.NotNull(Find(q.DownLoadSalesReturn(From, To, "$ALL", "$ALL", "P01", false, false, "001", "false"), "XT5001"));
                Assert.True(q.UpdateSale(lines, "XT5001", 1, "TBusSalRet", "", DateTime.Today));
                Assert.Equal("XT5001,XT5003", Refs(q.DownLoadSalesReturn(From, To, "$ALL", "$ALL", "P01", false, false, "001", "true")));
                Assert.Equal(13, Line(q.GetBillSalesDtById("XT5001", "TBusSalRet"), "6901001010001").StockQty);
                Assert.Throws<WebException>(delegate { q.UpdateSale(lines, "XT5001", 1, "TBusSalRet", "", DateTime.Today); });
            }
        }

        private static tc_transferDt Box(string boxNo, string sku, int qty)
        {
            tc_transferDt box = new tc_transferDt();
            box.BoxNo = boxNo;
            box.Sku = sku;
            box.Qty = qty;
            return box;
        }

        [Fact]
        public void SavedBoxesAreReadBackAndMarkTheBillBoxed()
        {
            using (TestServer s = new TestServer())
            {
                OnlineQuery q = Connect(s);
                Assert.Equal(3, q.GetBillBox("DC3003", "TBusTransfer").Count);
                List<tc_transferDt> boxes = new List<tc_transferDt>();
                boxes.Add(Box("B1", "6901001010001", 3));
                boxes.Add(Box("B1", "6902002030001", 1));
                boxes.Add(Box("B2", "6901001010001", 1));
                Assert.True(q.SaveBillBox(boxes, "DC3001", "TBusTransfer"));

                List<tc_transferDt> read = q.GetBillBox("DC3001", "TBusTransfer");
                Assert.Equal(3, read.Count);
                Assert.Equal("B2", read[2].BoxNo);
                Assert.Equal("男式衬衫", read[0].Pname);
                List<tc_transferDt> lines = q.GetBillDtById("DC3001", "TBusTransfer");
                Assert.Equal(1, lines[0].Line);
                Assert.Equal(4, Line(lines, "6901001010001").Sendqty);
                Assert.Equal(0, Line(lines, "6903003010002").Sendqty);

                boxes.Add(Box("B2", "6901001010002", 1));
                Assert.Throws<WebException>(delegate { q.SaveBillBox(boxes, "DC3001", "TBusTransfer"); });
                boxes[3] = Box("B2", "6901001010001", 1);
                Assert.Throws<WebException>(delegate { q.SaveBillBox(boxes, "DC3001", "TBusTransfer"); });
                Assert.Equal(3, q.GetBillBox("DC3001", "TBusTransfer").Count);
                Assert.Throws<WebException>(delegate { q.SaveBillBox(boxes, "TH4001", "TBuspurret"); });

                Assert.True(q.SaveBillBox(new List<tc_transferDt>(), "DC3001", "TBusTransfer"));
                Assert.Equal(0, q.GetBillDtById("DC3001", "TBusTransfer")[0].Line);
            }
        }
    }
}
