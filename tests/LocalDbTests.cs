/*
 * Checks the device's local database file pos.sdf: the repair button of FrmConfig, the counting
 * headers and lines kept by PandBLL, and the goods and parameter lookups of GoodsBLL and
 * LocalQuery. Each test starts and ends with no database file and no bak folder. Rows are written
 * straight through the shared IDALayer before the business classes are called. The repair test
 * damages the file byte by byte, then drives the settings and login screens and answers their
 * message boxes through Dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Zenbenia.Business;
using Zenbenia.DAL;
using Zenbenia.DAL.DALayer;
using Zenbenia.Entity;
using Zenbenia.POS.Configure;

namespace Zenbenia.POS.Tests
{
    /// <summary>pos.sdf beside the program, through the DAL, the SqlCe stand-in and the device-side business classes.</summary>
    public class LocalDbTests : IDisposable
    {
        /// <summary>
        /// The database file is looked for in the folder of the assembly that holds FrmConfig.
        /// </summary>
        private static readonly string Folder = Path.GetDirectoryName(typeof(FrmConfig).Assembly.Location);
        private static readonly string DbFile = Path.Combine(Folder, "pos.sdf");
        /// <summary>
        /// Created before the constructor body deletes the file; the tests then insert into the
        /// tables without creating them first.
        /// </summary>
        private readonly IDALayer da = DalFactory.SqlCeDAL();

        public LocalDbTests()
        {
            // Clears whatever an earlier run left behind. xUnit builds a new instance for each
            // test and calls Dispose after it, so every test starts without the file or the backup
            // folder.
            Dispose();
        }

        public void Dispose()
        {
            // File.Delete does not throw for a missing file, but Directory.Delete does, hence the
            // Exists check before the recursive delete of bak.
            File.Delete(DbFile);
            if (Directory.Exists(Path.Combine(Folder, "bak")))
                Directory.Delete(Path.Combine(Folder, "bak"), true);
        }

        private static tc_Pand Order(string refNo)
        {
            tc_Pand p = new tc_Pand();
            p.Refno = refNo;
            p.StoreID = "S01";
            p.StoreName = "一店";
            p.PandType = "1";
            return p;
        }

        private void Line(string refNo, string shelf, string sku, int qty)
        {
            // Writes one counting line straight to tc_PandDt, bypassing the business classes; the
            // arguments bind to @p0..@p3 in order, and the product name is always 'n'.
            da.Execute("insert into tc_PandDt (ref_no, shelf, sku, pname, qty) values (@p0, @p1, @p2, 'n', @p3)", refNo, shelf, sku, qty);
        }

        [Fact]
        public void RepairButtonRebuildsDamagedFileFromReadableRows()
        {
            // One goods row, checked after the repair to show that a table outside the damaged
            // page comes through whole.
            da.Execute("insert into tc_sku (sku, barcode, style_no, pname) values ('K1', '690001', 'A1', '衬衫')");
            // The 2000 lines go in one transaction between begin and commit; their skus,
            // RPSKU00000 to RPSKU01999, are what the page search looks for.
            da.ExecuteNonQuery("begin", false);
            for (int i = 0; i < 2000; i++)
                Line("PD1", "A01", "RPSKU" + i.ToString("D5"), 1);
            da.ExecuteNonQuery("commit", true);

            // Overwrite one table leaf page (type 0x0D) holding tc_PandDt lines.
            byte[] file = File.ReadAllBytes(DbFile);
            // Page size comes from header bytes 16 and 17, read big-endian: bytes 0x10 and 0x00
            // give 4096.
            int pageSize = (file[16] << 8) | file[17];
            List<int> pages = new List<int>();
            // Page 0 is skipped because the file header starts at offset 0, so its first byte is
            // no page type. A page is picked when its first byte is 0x0D and its text holds a line
            // sku.
            for (int p = 1; p < file.Length / pageSize; p++)
                if (file[p * pageSize] == 0x0D && Encoding.ASCII.GetString(file, p * pageSize, pageSize).Contains("RPSKU"))
                    pages.Add(p);
            // More than four such pages means the lines span several leaves, so wiping the middle
            // one loses only part of them; with six pages, pages[3] is filled with 0xFF.
            Assert.True(pages.Count > 4);
            for (int i = 0; i < pageSize; i++)
                file[pages[pages.Count / 2] * pageSize + i] = 0xFF;
            File.WriteAllBytes(DbFile, file);

            // With the page wiped, the connection check fails and the counting query throws, which
            // is the state the repair must mend.
            Assert.False(da.TestConnection());
            Assert.Throws<DalyerException>(delegate { new PandBLL().GetPandCount(); });

            FrmConfig frm = new FrmConfig();
            // The button's handler is private, so it is found by reflection and called directly
            // with a null sender.
            MethodInfo click = typeof(FrmConfig).GetMethod("buttonEx1_Click", BindingFlags.Instance | BindingFlags.NonPublic);
            // Yes answers the confirmation and OK the result box; d.All is then searched for the
            // success message.
            using (Dialogs d = Dialogs.Answer(DialogResult.Yes, DialogResult.OK))
            {
                click.Invoke(frm, new object[] { null, EventArgs.Empty });
                Assert.Contains("数据库修复成功", d.All);
            }
            // The repair first copies the file into bak as pos.sdf followed by today's date in
            // yyyyMMdd form.
            Assert.True(File.Exists(Path.Combine(Folder, "bak", "pos.sdf" + DateTime.Now.ToString("yyyyMMdd"))));
            Assert.True(da.TestConnection());
            Assert.Equal(1, Convert.ToInt32(da.ExecuteScalar("select count(*) from tc_sku")));
            int lines = Convert.ToInt32(da.ExecuteScalar("select count(*) from tc_PandDt"));
            // Every readable line is kept: at least one is lost with the wiped page and at most
            // pageSize / 20, so with 4096-byte pages between 1796 and 1999 lines remain.
            Assert.InRange(lines, 2000 - pageSize / 20, 1999);

            // A second click on the now readable file reports that nothing needs repairing.
            using (Dialogs d = Dialogs.Answer(DialogResult.Yes, DialogResult.OK))
            {
                click.Invoke(frm, new object[] { null, EventArgs.Empty });
                Assert.Contains("数据库没有损害，无需修复", d.All);
            }

            // A file that isn't a database: the start offers the repair and No closes the program;
            // the button copies the file under bak/ before it tries.
            byte[] junk = Encoding.ASCII.GetBytes(new string('x', 4096));
            File.WriteAllBytes(DbFile, junk);
            using (FrmLogin login = new FrmLogin())
            using (Dialogs d = Dialogs.Answer(DialogResult.No))
            {
                // The login screen checks the database as it shows, and answering No closes it, so
                // messages are pumped for up to five seconds until it is disposed.
                login.Show();
                for (DateTime end = DateTime.Now.AddSeconds(5); !login.IsDisposed && DateTime.Now < end; )
                    Application.DoEvents();
                Assert.Contains("数据库损坏是否进行修复", d.All);
                Assert.True(login.IsDisposed);
            }
            using (Dialogs d = Dialogs.Answer(DialogResult.Yes, DialogResult.OK))
            {
                click.Invoke(frm, new object[] { null, EventArgs.Empty });
                Assert.Contains("数据库修复失败", d.All);
            }
            // The backup has the same dated name as the one made earlier, so it now holds the junk
            // bytes, copied before the failed attempt.
            Assert.Equal(junk, File.ReadAllBytes(Path.Combine(Folder, "bak", "pos.sdf" + DateTime.Now.ToString("yyyyMMdd"))));
            frm.Dispose();
        }

        [Fact]
        public void CountsKeptOnDeviceUntilUploadedOrDeleted()
        {
            PandBLL bll = new PandBLL();
            // InsertPand returns 1 for each header written; PD2 is added first, yet GetPand lists
            // it last.
            Assert.Equal(1, bll.InsertPand(Order("PD2"), "B01"));
            Assert.Equal(1, bll.InsertPand(Order("PD1"), "A01"));
            Assert.Equal(1, bll.InsertPand(Order("PD1"), "A02"));
            Line("PD1", "A01", "690001", 2);
            Line("PD1", "A01", "690002", 3);
            Line("PD1", "A02", "690001", 1);
            // Three headers with three lines between them: the count is of headers, not of lines.
            Assert.Equal(3, bll.GetPandCount());
            Assert.Equal("S01", bll.getstoreid("PD1"));

            List<tc_Pand> all = bll.GetPand("");
            // An empty order number lists every header, PD1's shelves in shelf order before PD2.
            Assert.Equal("PD1/A01 PD1/A02 PD2/B01", string.Join(" ", all.ConvertAll(delegate(tc_Pand p) { return p.Refno + "/" + p.Shelf; }).ToArray()));
            Assert.Equal(2, bll.GetPand("PD1").Count);

            // Once PD1/A01 is marked uploaded, GetPandCount and GetPand leave it out.
            // query_pandData still returns all three headers, and PandGdSum sums the line
            // quantities: 2 + 3 = 5 for A01, and 0 for PD2/B01, which has no lines.
            bll.UpdateUpPand("PD1", "A01");
            Assert.Equal(2, bll.GetPandCount());
            Assert.Equal("A02", bll.GetPand("PD1")[0].Shelf);
            List<tc_Pand> kept = bll.query_pandData();
            Assert.Equal(3, kept.Count);
            Assert.Equal("已上传", kept[0].TranState);
            Assert.Equal("5", kept[0].PandGdSum);
            Assert.Equal("未上传", kept[1].TranState);
            Assert.Equal("0", kept[2].PandGdSum);

            // Counting again on a shelf marks it not uploaded.
            bll.InsertPand(Order("PD1"), "A01");
            Assert.Equal(3, bll.GetPandCount());

            // Deleting a header also deletes its lines, while the A02 line of the same order
            // stays.
            bll.DeletePand("PD1", "A01");
            Assert.Equal(2, bll.GetPandCount());
            Assert.Empty(bll.GetPandDetail("PD1", "A01"));
            Assert.Single(bll.GetPandDetail("PD1", "A02"));
        }

        [Fact]
        public void QueriedCountsReplacedAndGroupedByShelf()
        {
            PandBLL bll = new PandBLL();
            List<tc_PandDt> old = new List<tc_PandDt>();
            old.Add(Dt("Z09", "690009", "9"));
            // The same one-line list is saved under PD1 and PD2; PD1 then gets four more lines,
            // and PD2's line is still found afterwards.
            bll.savePandDetail(old, "PD1");
            bll.savePandDetail(old, "PD2");
            List<tc_PandDt> list = new List<tc_PandDt>();
            list.Add(Dt("B01", "690001", "1"));
            list.Add(Dt("A01", "690002", "2"));
            list.Add(Dt("B01", "690002", "3"));
            list.Add(Dt("A01", "690001", "4"));
            bll.savePandDetail(list, "PD1");

            // An empty shelf or sku does not filter: sku 690002 over all shelves gives A01 before
            // B01, though B01 was saved first.
            List<tc_PandDt> bySku = bll.GetPandDetail_1("PD1", "", "690002");
            Assert.Equal("A01:2 B01:3", Join(bySku));
            // Within shelf A01, the 690001 line (4) comes before the 690002 line (2), the reverse
            // of the order they were saved in.
            Assert.Equal("A01:4 A01:2", Join(bll.GetPandDetail_1("PD1", "A01", "")));
            Assert.Equal("B01:3", Join(bll.GetPandDetail_1("PD1", "B01", "690002")));
            Assert.Equal("Z09:9", Join(bll.GetPandDetail_1("PD2", "", "690009")));
        }

        private static tc_PandDt Dt(string shelf, string sku, string qty)
        {
            tc_PandDt d = new tc_PandDt();
            d.Shelf = shelf;
            d.Sku = sku;
            d.Pname = "n";
            d.Qty = qty;
            return d;
        }

        private static string Join(List<tc_PandDt> list)
        {
            return string.Join(" ", list.ConvertAll(delegate(tc_PandDt d) { return d.Shelf + ":" + d.Qty; }).ToArray());
        }

        [Fact]
        public void GoodsByBarcodeOrStyleAndSystemParameters()
        {
            // Colour code 01 and size codes M and L with their names, and three SKUs, two of them
            // of style A1.
            da.Execute("insert into TDefAttribDef values ('01', 'C', '黑色'), ('M', 'S', '中码'), ('L', 'S', '大码')");
            da.Execute("insert into tc_sku values ('A1-01-M', '690001', 'A1', '衬衫', '01', 'M'), ('A1-01-L', '690002', 'A1', '衬衫', '01', 'L'), ('B2-01-M', '690003', 'B2', '裙', '01', 'M')");

            // Looked up by barcode, one SKU comes back, with its colour and size names taken from
            // TDefAttribDef and a GdSum of 0.
            List<goods> one = GoodsBLL.getGoodsInfo("690002");
            Assert.Single(one);
            Assert.Equal("690002", one[0].BarCode);
            Assert.Equal("黑色/大码/A1/衬衫/0", one[0].ColorName + "/" + one[0].SizeName + "/" + one[0].StyleNo + "/" + one[0].GoodsName + "/" + one[0].GdSum);
            // A style number matches every SKU of that style, while the SKU code A1-01-M matches
            // nothing.
            Assert.Equal(2, GoodsBLL.getGoodsInfo("A1").Count);
            Assert.Empty(GoodsBLL.getGoodsInfo("A1-01-M"));

            // With no IsUseSkuOut row the flag is false, and the value '1' makes it true; a
            // parameter with no row reads as an empty string.
            Assert.False(GoodsBLL.IsUseSkuOut());
            da.Execute("insert into tc_sysparm values ('IsUseSkuOut', '1'), ('SysVersion', 'STD')");
            Assert.True(GoodsBLL.IsUseSkuOut());
            Assert.Equal("STD", new LocalQuery().GetSysParm("SysVersion"));
            Assert.Equal("", new LocalQuery().GetSysParm("Missing"));
        }
    }
}
