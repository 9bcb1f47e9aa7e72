using System;
using System.Collections.Generic;
using System.Xml;
using Xunit;
using Zenbenia.Business;
using Zenbenia.ControlEx.Configure;
using Zenbenia.Entity;

namespace Zenbenia.POS.Tests
{
    /// <summary>The server's rules, through the client's own calls against the server replacement.</summary>
    public class ServerTests
    {
        private static void UseServer(string url)
        {
            Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().WebURL = url;
        }

        private static string Day(int offset)
        {
            return DateTime.Now.Date.AddDays(offset).ToString("yyyy-MM-dd");
        }

        private static tc_PandDt Line(string refNo, string shelf, string sku, string qty)
        {
            tc_PandDt dt = new tc_PandDt();
            dt.Refno = refNo;
            dt.Shelf = shelf;
            dt.Sku = sku;
            dt.Pname = "品名" + sku;
            dt.Qty = qty;
            return dt;
        }

        [Fact]
        public void LogInChecksThePassword()
        {
            using (TestServer s = new TestServer())
            {
                UseServer(s.Url);
                string name = "";
                Assert.True(Login.OnlineValidUser("002", "abc", ref name));
                Assert.Equal("002", Login.UserID);
                Assert.Equal("李四", Login.UserName);
                Assert.Equal("李四", name);
                Assert.False(Login.OnlineValidUser("002", "123", ref name));
                Assert.False(Login.OnlineValidUser("nobody", "abc", ref name));
            }
        }

        [Fact]
        public void UnreachableServerThrows()
        {
            string url;
            using (TestServer s = new TestServer())
                url = s.Url;
            UseServer(url);
            string name = "";
            Assert.ThrowsAny<Exception>(() => Login.OnlineValidUser("001", "123", ref name));
            Assert.ThrowsAny<Exception>(() => new PandBLL().Online_QuerypandOrder("S01", Day(-7), Day(0)));
        }

        [Fact]
        public void OrdersAreFilteredByStoreAndDate()
        {
            using (TestServer s = new TestServer())
            {
                UseServer(s.Url);
                PandBLL bll = new PandBLL();
                List<tc_Pand> week = bll.Online_QuerypandOrder("S01", Day(-7), Day(0));
                Assert.Equal(new string[] { "PD0002", "PD0001" }, week.ConvertAll(p => p.Refno).ToArray());
                tc_Pand first = week[1];
                Assert.Equal("S01", first.StoreID);
                Assert.Equal("南京路店", first.StoreName);
                Assert.Equal("普通盘点", first.PandtypeName);
                Assert.Equal("张三", first.BillerName);
                Assert.Equal(Day(-2), first.BillDate);
                Assert.Equal("2", week[0].PandType);

                Assert.Equal("PD0003", bll.Online_QuerypandOrder("S01", Day(-40), Day(-20))[0].Refno);
                Assert.Single(bll.Online_QuerypandOrder("S01", Day(-40), Day(-20)));
                Assert.Equal("PD0004", bll.Online_QuerypandOrder("S02", Day(-7), Day(0))[0].Refno);
                Assert.Single(bll.Online_QuerypandOrder("S02", Day(-7), Day(0)));
                Assert.Empty(bll.Online_QuerypandOrder("W01", Day(-60), Day(0)));
            }
        }

        [Fact]
        public void OnlyStyleLimitedOrdersHaveStyles()
        {
            using (TestServer s = new TestServer())
            {
                UseServer(s.Url);
                PandBLL bll = new PandBLL();
                Assert.Equal(new string[] { "B2002", "C3003" }, bll.Online_GetPandStyle("PD0005"));
                Assert.Equal(new string[] { "A1001" }, bll.Online_GetPandStyle("PD0002"));
                Assert.Empty(bll.Online_GetPandStyle("PD0001"));
            }
        }

        [Fact]
        public void ShelvesUploadedAreListedReplacedAndDeleted()
        {
            using (TestServer s = new TestServer())
            {
                UseServer(s.Url);
                PandBLL bll = new PandBLL();
                Assert.Empty(bll.Online_GetBoxByMasterId("PD0004"));
                List<tc_PandDt> lines = new List<tc_PandDt>();
                lines.Add(Line("PD0004", "B01", "6901001010001", "4"));
                lines.Add(Line("PD0004", "B01", "A1001-01-L", "1"));
                Assert.True(bll.Online_InsertPand(lines, "S02"));
                lines = new List<tc_PandDt>();
                lines.Add(Line("PD0004", "B02", "6903003010002", "2"));
                Assert.True(bll.Online_InsertPand(lines, "S02"));
                // Sent again, a shelf's lines replace the old ones
                lines = new List<tc_PandDt>();
                lines.Add(Line("PD0004", "B01", "B2002-03-M", "7"));
                Assert.True(bll.Online_InsertPand(lines, "S02"));

                List<tc_Pand> shelves = bll.Online_GetBoxByMasterId("PD0004");
                Assert.Equal(new string[] { "B01", "B02" }, shelves.ConvertAll(p => p.Shelf).ToArray());
                Assert.Equal("服务器", shelves[0].Remark);
                List<tc_PandDt> dt = bll.Online_GetPandOrderDt("PD0004");
                Assert.Equal(new string[] { "B01 B2002-03-M 7", "B02 6903003010002 2" }, dt.ConvertAll(d => d.Shelf + " " + d.Sku + " " + d.Qty).ToArray());
                Assert.Equal("品名B2002-03-M", dt[0].Pname);

                Assert.True(bll.Online_DeletePandBox("PD0004", "B01"));
                Assert.False(bll.Online_DeletePandBox("PD0004", "B01"));
                Assert.Equal("B02", bll.Online_GetBoxByMasterId("PD0004")[0].Shelf);
                Assert.Single(bll.Online_GetPandOrderDt("PD0004"));
            }
        }

        [Fact]
        public void UploadToAnotherStoresOrderIsRefused()
        {
            using (TestServer s = new TestServer())
            {
                UseServer(s.Url);
                PandBLL bll = new PandBLL();
                List<tc_PandDt> lines = new List<tc_PandDt>();
                lines.Add(Line("PD0004", "B01", "6901001010001", "4"));
                Assert.ThrowsAny<Exception>(() => bll.Online_InsertPand(lines, "S01"));
                lines[0].Refno = "PD9999";
                Assert.ThrowsAny<Exception>(() => bll.Online_InsertPand(lines, "S02"));
                Assert.Empty(bll.Online_GetBoxByMasterId("PD0004"));
            }
        }

        [Fact]
        public void ShelfDownloadIsTheXmlTheDetailScreenReads()
        {
            using (TestServer s = new TestServer())
            {
                UseServer(s.Url);
                spWebService web = new spWebService();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(web.GetDataDtByMasterIdBoxId("PD0001", "A01"));
                XmlNodeList lines = doc.SelectSingleNode("TBusPandData").ChildNodes;
                Assert.Equal(2, lines.Count);
                Assert.Equal("PD0001", lines[0].SelectSingleNode("MasterId").InnerText);
                Assert.Equal("A01", lines[0].SelectSingleNode("BoxNo").InnerText);
                Assert.Equal("6901001010001", lines[0].SelectSingleNode("Sku").InnerText);
                Assert.Equal("男式衬衫", lines[0].SelectSingleNode("StyleName").InnerText);
                Assert.Equal("3", lines[0].SelectSingleNode("Qty").InnerText);

                doc.LoadXml(web.GetDataDtByMasterIdBoxId("PD0001", "Z99"));
                Assert.Equal(0, doc.SelectSingleNode("TBusPandData").ChildNodes.Count);
            }
        }
    }
}

namespace Zenbenia.POS.Tests
{
    /// <summary>Base data downloaded into the local database (needs the local database layer).</summary>
    public class DownloadTests
    {
        [Fact]
        public void DownloadReplacesBaseDataAndKeepsVersions()
        {
            using (TestServer s = new TestServer())
            {
                Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().WebURL = s.Url;
                Zenbenia.DAL.IDALayer dal = Zenbenia.DAL.DalFactory.SqlCeDAL();
                dal.Execute("delete from tc_tableversion");
                dal.Execute("delete from tc_sku");
                dal.Execute("insert into tc_sku (sku, barcode) values (@p0, @p1)", "OLD-1", "0000");
                Assert.False(Login.IsInit());

                new Download().InitializeData(false);
                Assert.True(Login.IsInit());
                Assert.Equal(0, Convert.ToInt32(dal.ExecuteScalar("select count(*) from tc_sku where sku = @p0", "OLD-1")));
                Assert.Equal("6903003010002", dal.ExecuteScalar("select barcode from tc_sku where sku = @p0", "C3003-01-L"));
                Assert.Equal("李四", dal.ExecuteScalar("select user_name from sys_user where user_id = @p0", "002"));
                Assert.Equal("黑色", dal.ExecuteScalar("select attrib_name from TDefAttribDef where attrib_type = @p0 and attrib_id = @p1", "C", "01"));
                Assert.Equal("STD", dal.ExecuteScalar("select parm_value from tc_sysparm where parm_id = @p0", SysParm.SysVersionID));
                Assert.DoesNotContain(SysParm.SysMergeVersion, "STD");

                Assert.True(new Download().CheckWaitingUpdate("tc_sku"));
                // An older version on the device means the server's table is waiting
                dal.Execute("update tc_tableversion set version = 0 where table_name = @p0", "tc_sku");
                Assert.False(new Download().CheckWaitingUpdate("tc_sku"));
                Assert.True(new Download().CheckWaitingUpdate("sys_user"));
                new Download().DownloadDetail();
                Assert.True(new Download().CheckWaitingUpdate("tc_sku"));
            }
        }
    }
}
