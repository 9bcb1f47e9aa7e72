/*
 * Drives the stocktaking screens the way a user would, pressing keys on whichever form is on top
 * while a TestServer answers the online calls. Each test logs in, downloads base data, writes scan
 * codes and sometimes local counts, then runs a Script of steps from its first screen. The
 * Script's timer keeps firing inside the modal loops the screens open. Each step waits for its
 * form and condition, then queues keys, and Box steps answer message boxes. Each test then checks
 * Script.Failure and the local and server data through PandBLL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.ControlEx.Configure;
using Zenbenia.Device;
using Zenbenia.Entity;
using Zenbenia.POS.Stock;
using Zenbenia.POS.Stock.pand;
using Configuration = Zenbenia.ControlEx.Configure.Configure;

namespace Zenbenia.POS.Tests
{
    /// <summary>
    /// The stocktaking jobs from the 盘点 menu, as a user does them: the screens open one another
    /// modally, so each test gives a script of steps, each run when its screen or box is on top.
    /// </summary>
    public class PandJobTests : IDisposable
    {
        /// <summary>
        /// pos.sdf is removed from the folder of the assembly holding the stocktaking screens.
        /// </summary>
        private static readonly string Folder = Path.GetDirectoryName(typeof(FrmPandMenu).Assembly.Location);
        private readonly byte[] savedConfig;

        public PandJobTests()
        {
            // The current configuration file, if any, is kept so Dispose can write it back; the
            // tests run on default parameters.
            savedConfig = File.Exists(Configuration.FileName) ? File.ReadAllBytes(Configuration.FileName) : null;
            File.Delete(Configuration.FileName);
            Configuration.Initialize(new ConfigureParam());
            File.Delete(Path.Combine(Folder, "pos.sdf"));
            File.Delete(DeviceStandIn.ScanFile);
        }

        public void Dispose()
        {
            // Drops the configuration the tests changed and restores the saved one, or leaves
            // none, then initializes again with default parameters as the constructor did.
            File.Delete(Configuration.FileName);
            if (savedConfig != null)
                File.WriteAllBytes(Configuration.FileName, savedConfig);
            Configuration.Initialize(new ConfigureParam());
            File.Delete(Path.Combine(Folder, "pos.sdf"));
            File.Delete(DeviceStandIn.ScanFile);
        }

        /// <summary>Logged in as 001 with the base data downloaded, as after the first start.</summary>
        private static void LogIn(TestServer s)
        {
            // Points the online calls at this test's server before the login and download use it.
            Configuration.Instance.GetParams<ConfigureParam>().WebURL = s.Url;
            string name = null;
            Assert.True(Login.OnlineValidUser("001", "123", ref name));
            new Download().InitializeData(false);
        }

        private static void Scans(params string[] codes)
        {
            // One code per line; in the scripts, each F20 key takes the next code as a scan. The
            // first test's five F20 presses meet its five codes in order.
            File.WriteAllLines(DeviceStandIn.ScanFile, codes);
        }

        [Fact]
        public void CountShelfByScanningAndReopenIt()
        {
            using (TestServer s = new TestServer())
            {
                LogIn(s);
                // Two scans of 6901001010001, a product outside the order's style, the style A1001
                // itself, and one more 6901001010001 for after the lines are cleared.
                Scans("6901001010001", "6901001010001", "6902002030001", "A1001", "6901001010001");
                Script sc = new Script();
                List<string> reopened = new List<string>();
                List<string> left = new List<string>();
                sc.On<FrmPandMenu>(f => Key(f, Keys.D1));
                // The first order of store 南京路店 is PD0002, limited to style A1001.
                sc.On<FrmSearchPand>(f => Key(f, Keys.Enter));
                // Waiting for rows keeps Enter from reaching the order list before the search has
                // filled it.
                sc.On<FrmPandOrder>(f => Grid(f).VisibleRowCount > 0, f => Key(f, Keys.Enter));
                // F3 on the shelf list opens a detail screen for a new shelf.
                sc.On<FrmpandShelf>(f => Key(f, Keys.F3));
                sc.On<FrmPandOrderDetail>(f =>
                {
                    Find<TextBox>(f, "txtShelf").Focus();
                    Type(f, "b01");
                });
                // A key's character comes after the keys queued with it: the next keys wait for it.
                sc.On<FrmPandOrderDetail>(f => Text(f, "txtShelf") == "b01", f =>
                {
                    // F2, then two scans of 6901001010001, give a quantity of 2, which the next
                    // step waits for.
                    Key(f, Keys.F2);
                    Key(f, Keys.F20);
                    Key(f, Keys.F20);
                });
                // The third scan, 6902002030001, is outside style A1001, so a box refuses it and
                // the quantity stays at 2.
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") == "2", f => Key(f, Keys.F20));
                sc.Box("该商品不在此盘点单的商品条件范围内", DialogResult.OK);
                sc.On<FrmPandOrderDetail>(f =>
                {
                    Find<TextBox>(f, "txtbarcode").Text = "";
                    Find<TextBox>(f, "txtbarcode").Focus();
                    // A barcode no product has is refused once Enter is pressed.
                    Type(f, "999");
                });
                sc.On<FrmPandOrderDetail>(f => Text(f, "txtbarcode") == "999", f => Key(f, Keys.Enter));
                sc.Box("条码或款号不存在", DialogResult.OK);
                // The fourth scan is the style number A1001, which opens the pick list of its SKUs
                // instead of counting one.
                sc.On<FrmPandOrderDetail>(f => Key(f, Keys.F20));
                // The pick list starts at no quantity: Home on the first SKU sets it to 1.
                sc.On<FrmGoodsList>(f => Key(f, Keys.Home));
                // Once Home has put focus in a quantity box, the typed 1 and Enter bring the list
                // total to 数量：1, and F4 then asks whether to save.
                sc.On<FrmGoodsList>(f => Focused(f) is TextBox, f => Type(f, "1"));
                sc.On<FrmGoodsList>(f => Focused(f).Text == "1", f => Key(f, Keys.Enter));
                sc.On<FrmGoodsList>(f => Text(f, "labSum") == "数量：1", f => Key(f, Keys.F4));
                sc.Box("是否保存数据", DialogResult.Yes);
                // C on the last of the two lines, C on the one left, then a moving key and a new scan.
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") == "3", f => Key(f, Keys.Back));
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") == "2", f =>
                {
                    left.Add(Join(new PandBLL().GetPandDetail("PD0002", "b01")));
                    Key(f, Keys.Back);
                });
                // With no lines left the quantity is 0 and left[1] is empty; the last code in the
                // file then counts 1.
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") == "0", f =>
                {
                    left.Add(Join(new PandBLL().GetPandDetail("PD0002", "b01")));
                    Key(f, Keys.Up);
                    Key(f, Keys.F20);
                });
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") == "1", f => Key(f, Keys.Escape));
                // Back on the shelf list, the one shelf b01 is reopened from the grid.
                sc.On<FrmpandShelf>(f => Grid(f).VisibleRowCount == 1, f => { Grid(f).Focus(); Key(f, Keys.Enter); });
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") != "0", f =>
                {
                    // Records the quantity and the number of SKUs, so 1/1 means the reopened shelf
                    // holds the one line that was kept.
                    reopened.Add(Text(f, "labQuantity") + "/" + Text(f, "lblSkuQty"));
                    Key(f, Keys.Escape);
                });
                sc.On<FrmpandShelf>(f => Key(f, Keys.Escape));
                sc.On<FrmPandOrder>(f => Key(f, Keys.Escape));
                sc.Run(new FrmPandMenu());

                // Failure holds the text of any wrong box, timeout or exception, so it serves as
                // the assertion's message.
                Assert.True(sc.Failure == "", sc.Failure);
                Assert.Equal(new string[] { "6901001010001:2", "" }, left.ToArray());
                Assert.Equal(new string[] { "1/1" }, reopened.ToArray());
                List<tc_PandDt> lines = new PandBLL().GetPandDetail("PD0002", "b01");
                // The stored lines agree with the screen: only the last scan remains.
                Assert.Equal("6901001010001:1", Join(lines));
            }
        }

        [Fact]
        public void ServerShelfIsDownloadedAndAnotherDeletedWithC()
        {
            using (TestServer s = new TestServer())
            {
                LogIn(s);
                Scans("A02", "6903003010002");
                Script sc = new Script();
                List<string> seen = new List<string>();
                // A new shelf can't be one the order already has, scanned either.
                sc.On<FrmpandShelf>(f => Grid(f).VisibleRowCount == 2, f => Key(f, Keys.F3));
                sc.On<FrmPandOrderDetail>(f =>
                {
                    Find<TextBox>(f, "txtShelf").Focus();
                    // The scan is the code A02, typed into the shelf box.
                    Key(f, Keys.F20);
                });
                sc.Box("该货架已经存在", DialogResult.OK);
                sc.On<FrmPandOrderDetail>(f => Key(f, Keys.Escape));
                sc.On<FrmpandShelf>(f => Grid(f).VisibleRowCount == 2, f =>
                {
                    seen.Add(Shelves(f));
                    Grid(f).Focus();
                    Key(f, Keys.Enter);
                });
                // A01 comes down from the server; one more scan keeps it on the device.
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") == "5", f => Key(f, Keys.F20));
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") == "6", f => Key(f, Keys.Escape));
                // Another device took A02 off the server first: the delete fails and the row stays.
                List<tc_PandDt> a02 = new PandBLL().Online_GetPandOrderDt("PD0001").FindAll(d => d.Shelf == "A02");
                sc.On<FrmpandShelf>(f =>
                {
                    seen.Add(Shelves(f));
                    // A02 is deleted on the server before Back asks to, so the screen's own delete
                    // then reports failure.
                    new PandBLL().Online_DeletePandBox("PD0001", "A02");
                    Grid(f).CurrentRowIndex = 1;
                    Key(f, Keys.Back);
                });
                sc.Box("是否删除服务器上A02货架的盘点单数据", DialogResult.Yes);
                sc.Box("删除失败", DialogResult.OK);
                sc.On<FrmpandShelf>(f =>
                {
                    seen.Add(Shelves(f));
                    // With A02's lines back on the server, the same delete succeeds and the row
                    // leaves the list.
                    Assert.True(new PandBLL().Online_InsertPand(a02, "S01"));
                    Grid(f).CurrentRowIndex = 1;
                    Key(f, Keys.Back);
                });
                sc.Box("是否删除服务器上A02货架的盘点单数据", DialogResult.Yes);
                sc.Box("删除成功", DialogResult.OK);
                sc.On<FrmpandShelf>(f => { seen.Add(Shelves(f)); Key(f, Keys.Escape); });
                // The shelf screen is opened directly on PD0001 as the server lists it, not
                // through the menu.
                sc.Run(new FrmpandShelf(Order("PD0001")));

                Assert.True(sc.Failure == "", sc.Failure);
                // A01's remark turns from 服务器 to 未上传 once it holds a local count; A02 stays
                // through the failed delete and goes after the second.
                Assert.Equal(new string[] { "A01 服务器, A02 服务器", "A01 未上传, A02 服务器", "A01 未上传, A02 服务器", "A01 未上传" }, seen.ToArray());
                Assert.Equal("6901001010001:3 6902002030002:2 6903003010002:1", Join(new PandBLL().GetPandDetail("PD0001", "A01")));
                // Only one shelf of PD0001 is left on the server once A02 is deleted.
                Assert.Single(new PandBLL().Online_GetBoxByMasterId("PD0001"));
            }
        }

        [Fact]
        public void ManageOpensAKeptCountToGoOnCounting()
        {
            using (TestServer s = new TestServer())
            {
                LogIn(s);
                // A local count of 2 on shelf C01 of PD0002, which the manage screen under key 2
                // lists.
                Counted("PD0002", "C01", "6901001010001", 2);
                Scans("6901001010002");
                Script sc = new Script();
                List<string> sums = new List<string>();
                sc.On<FrmPandMenu>(f => Key(f, Keys.D2));
                // The single kept count opens at its quantity of 2, and one scan of 6901001010002
                // makes it 3.
                sc.On<frmPandManage>(f => Grid(f).VisibleRowCount == 1, f => Key(f, Keys.Enter));
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") == "2", f => Key(f, Keys.F20));
                sc.On<FrmPandOrderDetail>(f => Text(f, "labQuantity") == "3", f => Key(f, Keys.Escape));
                sc.On<frmPandManage>(f =>
                {
                    // The manage screen's bound list, read through reflection, shows the header
                    // with its new total.
                    foreach (tc_Pand p in (List<tc_Pand>)Source(f).DataSource)
                        sums.Add(p.Refno + " " + p.Shelf + " " + p.TranState + " " + p.PandGdSum);
                    Key(f, Keys.Escape);
                });
                sc.On<FrmPandMenu>(f => Key(f, Keys.Escape));
                // Leaving the menu while counts are not uploaded asks first, and Yes leaves.
                sc.Box("枪上存在未上传的盘点数据", DialogResult.Yes);
                sc.Run(new FrmPandMenu());

                Assert.True(sc.Failure == "", sc.Failure);
                Assert.Equal(new string[] { "PD0002 C01 未上传 3" }, sums.ToArray());
                Assert.Equal(3, new PandBLL().GetSumPandDt("PD0002", "C01"));
            }
        }

        [Fact]
        public void UploadTickedShelvesThenTheExitWarningStops()
        {
            using (TestServer s = new TestServer())
            {
                LogIn(s);
                // Four local shelves: A09 of PD0001 and C01 of PD0002 to upload, Z01 of an order
                // the server lacks, and A10, which is marked uploaded.
                Counted("PD0001", "A09", "6901001010001", 2);
                Counted("PD0002", "C01", "6901001010002", 4);
                // An order the server doesn't know, so its shelf is refused.
                tc_Pand unknown = Order("PD0002");
                unknown.Refno = "PD9999";
                Counted(unknown, "Z01", "6901001010002", 1);
                // A shelf sent earlier, of more lines than the screen adds up itself.
                Counted("PD0001", "A10", "6901001010001", 1);
                // Adds 500 lines to A10 with skus 691 to 69500 and quantity 1, so it holds 501
                // lines that total 501.
                Zenbenia.DAL.DalFactory.SqlCeDAL().Execute("insert into tc_PandDt (ref_no, shelf, sku, pname, qty) with recursive n(i) as (select 1 union all select i + 1 from n where i < 500) select 'PD0001', 'A10', '69' || i, 'n', 1 from n");
                // Marked uploaded, A10 does not keep the exit warning up at the end.
                new PandBLL().UpdateUpPand("PD0001", "A10");
                Script sc = new Script();
                FrmPandMenu menu = new FrmPandMenu();
                // Escape with shelves not uploaded raises the warning, and No keeps the menu open.
                sc.On<FrmPandMenu>(f => Key(f, Keys.Escape));
                sc.Box("枪上存在未上传的盘点数据，是否退出", DialogResult.No);
                sc.On<FrmPandMenu>(f => Key(f, Keys.D3));
                sc.On<frmPandUpLoadCondition>(f =>
                {
                    // Enter ticks the chosen node; an order's tick goes down to its shelves.
                    TreeView tree = Find<TreeView>(f, "tvPand");
                    tree.Focus();
                    tree.SelectedNode = tree.Nodes[0];
                    // The later steps take node 0 as PD0001, node 1 as PD0002 and node 2 as
                    // PD9999.
                    Key(f, Keys.Enter);
                });
                // A09 goes up, Z01 is refused: a failure, and the form stays for another try.
                sc.On<frmPandUpLoadCondition>(f => Find<TreeView>(f, "tvPand").Nodes[0].Nodes[0].Checked, f => TickShelf(f, 2));
                // F4 is pressed only once node 2's shelf shows ticked, so A09 and Z01 go in one
                // upload.
                sc.On<frmPandUpLoadCondition>(f => Find<TreeView>(f, "tvPand").Nodes[2].Nodes[0].Checked, f => Key(f, Keys.F4));
                sc.Box("是否上传货架盘点单", DialogResult.Yes);
                // The refused Z01 makes the upload report failure, though the final server data
                // shows that A09 arrived.
                sc.Box("上传失败", DialogResult.OK);
                sc.On<frmPandUpLoadCondition>(f =>
                {
                    TickShelf(f, 2);
                    // Z01 is unticked and removed locally, so the next upload holds no order
                    // unknown to the server.
                    new PandBLL().DeletePand("PD9999", "Z01");
                });
                sc.On<frmPandUpLoadCondition>(f => !Find<TreeView>(f, "tvPand").Nodes[2].Nodes[0].Checked, f => TickShelf(f, 1));
                sc.On<frmPandUpLoadCondition>(f => Find<TreeView>(f, "tvPand").Nodes[1].Nodes[0].Checked, f => Key(f, Keys.F4));
                sc.Box("是否上传货架盘点单", DialogResult.Yes);
                // After success the upload form closes, so the next step meets the menu again.
                sc.Box("上传成功", DialogResult.OK);
                // An uploaded shelf opens from 数据管理 to be looked at only.
                List<string> viewed = new List<string>();
                sc.On<FrmPandMenu>(f => Key(f, Keys.D2));
                Action<FrmPandOrderDetail> view = f =>
                {
                    // Records the shelf, the first grid cell, quantity/SKU count and whether the
                    // grid is read-only.
                    viewed.Add(Text(f, "txtShelf") + " " + Grid(f)[0, 0] + " " + Text(f, "labQuantity") + "/" + Text(f, "lblSkuQty") + " " + Grid(f).Readonly);
                    Key(f, Keys.Escape);
                };
                // Three rows remain, A09, A10 and C01, all uploaded; Z01 was deleted.
                sc.On<frmPandManage>(f => Grid(f).VisibleRowCount == 3, f => Key(f, Keys.Enter));
                sc.On<FrmPandOrderDetail>(view);
                sc.On<frmPandManage>(f => { Grid(f).Focus(); Key(f, Keys.Down); });
                sc.On<frmPandManage>(f => Grid(f).CurrentRowIndex == 1, f => Key(f, Keys.Enter));
                sc.On<FrmPandOrderDetail>(view);
                sc.On<frmPandManage>(f => Key(f, Keys.Escape));
                sc.On<FrmPandMenu>(f => Key(f, Keys.Escape));
                sc.Run(menu);

                Assert.True(sc.Failure == "", sc.Failure);
                // A10 shows 501/501: all 501 of its lines, each of quantity 1, are counted.
                Assert.Equal(new string[] { "A09 6901001010001 2/1 True", "A10 6901001010001 501/501 True" }, viewed.ToArray());
                Assert.False(menu.Visible);
                // Nothing is left to upload, so the final Escape raises no box; a box there would
                // be recorded as coming after the last step.
                Assert.Equal(0, new PandBLL().GetPandCount());
                Assert.Equal("已上传", new PandBLL().query_pandData()[0].TranState);
                // The server received A09's one line of 2 and C01's line of 4 under PD0002.
                Assert.Equal("6901001010001:2", Join(new PandBLL().Online_GetPandOrderDt("PD0001").FindAll(d => d.Shelf == "A09")));
                Assert.Equal("6901001010002:4", Join(new PandBLL().Online_GetPandOrderDt("PD0002")));
            }
        }

        [Fact]
        public void QueryAnOrdersLinesByShelfAndByBarcode()
        {
            using (TestServer s = new TestServer())
            {
                LogIn(s);
                Script sc = new Script();
                List<string> shown = new List<string>();
                sc.On<FrmPandMenu>(f => Key(f, Keys.D4));
                sc.On<FrmSearchPand>(f => Key(f, Keys.Enter));
                // The order list holds two orders; Down moves to the second, whose A01 lines are
                // the same ones the shelf test downloads for PD0001.
                sc.On<FrmPandOrder>(f => Grid(f).VisibleRowCount == 2, f => { Grid(f).Focus(); Key(f, Keys.Down); });
                sc.On<FrmPandOrder>(f => Grid(f).CurrentRowIndex == 1, f => Key(f, Keys.Enter));
                sc.On<FrmPandQuery>(f =>
                {
                    Find<TextBox>(f, "txtShelf").Text = "A01";
                    Find<TextBox>(f, "txtShelf").Focus();
                    Key(f, Keys.Enter);
                });
                // Waiting for a nonzero quantity means the A01 result is read only once it is
                // shown.
                sc.On<FrmPandQuery>(f => Text(f, "labQuantity") != "0", f =>
                {
                    shown.Add(Rows(f));
                    Find<TextBox>(f, "txtShelf").Text = "";
                    Find<TextBox>(f, "txtbarcode").Text = "6903003010002";
                    Find<TextBox>(f, "txtbarcode").Focus();
                    Key(f, Keys.Enter);
                });
                // The quantity is already 5 from A01, so the first row is checked as well, to know
                // that the barcode search has run.
                sc.On<FrmPandQuery>(f => Text(f, "labQuantity") == "5" && Rows(f).StartsWith("A02"), f =>
                {
                    shown.Add(Rows(f));
                    Key(f, Keys.Escape);
                });
                sc.On<FrmPandOrder>(f => Key(f, Keys.Escape));
                sc.Run(new FrmPandMenu());

                Assert.True(sc.Failure == "", sc.Failure);
                // Each shelf starts with a row naming it, then its lines with sku, name and
                // quantity, then a 小计 subtotal row.
                Assert.Equal(new string[] {
                    "A01|||; |6901001010001|男式衬衫|3; |6902002030002|女式连衣裙|2; |||小计:5; shelves 1 qty 5",
                    "A02|||; |6903003010002|休闲裤|5; |||小计:5; shelves 1 qty 5" }, shown.ToArray());
            }
        }

        private static string Shelves(FrmpandShelf f)
        {
            List<string> parts = new List<string>();
            // Shelf and remark of each row of the screen's bound list, joined with commas.
            foreach (tc_Pand p in (List<tc_Pand>)Source(f).DataSource)
                parts.Add(p.Shelf + " " + p.Remark);
            return string.Join(", ", parts.ToArray());
        }

        /// <summary>The query screen's grid (shelf|sku|name|qty) and its two counts.</summary>
        private static string Rows(FrmPandQuery f)
        {
            List<string> parts = new List<string>();
            DataGridEx grid = Grid(f);
            // Rows are counted from the binding source and every cell is read through the grid,
            // with null written out as (null).
            for (int r = 0; r < Source(f).Count; r++)
            {
                string[] cells = new string[4];
                for (int c = 0; c < 4; c++)
                    cells[c] = grid[r, c] == null ? "(null)" : grid[r, c].ToString();
                parts.Add(string.Join("|", cells));
            }
            parts.Add("shelves " + Text(f, "lblshelfCount") + " qty " + Text(f, "labQuantity"));
            return string.Join("; ", parts.ToArray());
        }

        /// <summary>A shelf counted on the device: its header and one line.</summary>
        private static void Counted(string refNo, string shelf, string sku, int qty)
        {
            Counted(Order(refNo), shelf, sku, qty);
        }

        private static void Counted(tc_Pand order, string shelf, string sku, int qty)
        {
            // The header goes through PandBLL, and its one line straight into tc_PandDt.
            Assert.Equal(1, new PandBLL().InsertPand(order, shelf));
            Zenbenia.DAL.DalFactory.SqlCeDAL().Execute("insert into tc_PandDt (ref_no, shelf, sku, pname, qty) values (@p0, @p1, @p2, 'n', @p3)", order.Refno, shelf, sku, qty);
        }

        private static tc_Pand Order(string refNo)
        {
            // Searches the server's orders for store S01 dated from ten days ago up to today;
            // returns null when refNo is not among them.
            foreach (tc_Pand order in new PandBLL().Online_QuerypandOrder("S01", Day(-10), Day(0)))
                if (order.Refno == refNo)
                    return order;
            return null;
        }

        private static string Day(int offset)
        {
            return DateTime.Now.Date.AddDays(offset).ToString("yyyy-MM-dd");
        }

        private static string Join(List<tc_PandDt> lines)
        {
            List<string> parts = new List<string>();
            foreach (tc_PandDt d in lines)
                parts.Add(d.Sku + ":" + d.Qty);
            return string.Join(" ", parts.ToArray());
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // The first control of that name anywhere under root; when none is found, indexing
            // throws, and the Script records that as a failure.
            return (T)root.Controls.Find(name, true)[0];
        }

        private static Control Focused(Control root)
        {
            // Follows the child that contains the focus down to the focused control itself, or
            // returns root when no child does.
            foreach (Control c in root.Controls)
                if (c.ContainsFocus)
                    return Focused(c);
            return root;
        }

        private static string Text(Control root, string name)
        {
            return Find<Control>(root, name).Text;
        }

        private static BindingSourceEx Source(Form form)
        {
            // Reads the form's private bindingSourceEx1 field, so it works only on forms that
            // declare one.
            FieldInfo field = form.GetType().GetField("bindingSourceEx1", BindingFlags.Instance | BindingFlags.NonPublic);
            return (BindingSourceEx)field.GetValue(form);
        }

        private static DataGridEx Grid(Control root)
        {
            return Find<DataGridEx>(root, "dataGridEx1");
        }

        private static void Type(Form form, string text)
        {
            // Letters come as the keyboard gives them without shift: lower case.
            foreach (char c in text.ToUpperInvariant())
                Key(form, (Keys)c);
        }

        /// <summary>Enter on the first shelf of the order's node: ticks or unticks it.</summary>
        private static void TickShelf(Form f, int order)
        {
            TreeView tree = Find<TreeView>(f, "tvPand");
            // order is the index of the order node; its first shelf is selected, and Enter toggles
            // that shelf's tick.
            tree.SelectedNode = tree.Nodes[order].Nodes[0];
            Key(f, Keys.Enter);
        }

        /// <summary>Queues a key press to the focused control of form, as the keyboard does.</summary>
        private static void Key(Form form, Keys key)
        {
            Dialogs.Send(form, key);
        }

        /// <summary>
        /// Steps run in order by a timer, each when the form on top is its own and ready (no
        /// progress dialog open). A step only queues keys, so the screens it opens run their own
        /// modal loops while the timer goes on. Box steps answer message boxes and check their text.
        /// </summary>
        private sealed class Script
        {
            /// <summary>
            /// Steps run strictly in queue order, and only the front step is ever checked.
            /// </summary>
            private readonly Queue<Step> steps = new Queue<Step>();
            /// <summary>
            /// A Windows Forms timer ticks on the UI thread through the message loop, so it keeps
            /// firing inside the modal dialogs the steps open.
            /// </summary>
            private readonly Timer timer = new Timer();
            /// <summary>
            /// Set to thirty seconds after Run starts; a step still waiting past it ends the
            /// script.
            /// </summary>
            private DateTime deadline;
            /// <summary>
            /// Empty while all goes well; every problem appends a message, so any text at all means
            /// the test failed.
            /// </summary>
            public string Failure = "";

            private class Step
            {
                public Func<Form, bool> Ready;
                public Action<Form> Act;
                public string Name;
            }

            public void On<T>(Action<T> act) where T : Form
            {
                On<T>(f => true, act);
            }

            public void On<T>(Func<T, bool> ready, Action<T> act) where T : Form
            {
                Step st = new Step();
                // The number is the step's place in the queue, counted from 1, so a timeout or a
                // leftover step names where the script stopped.
                st.Name = typeof(T).Name + " (step " + (steps.Count + 1) + ")";
                // The type is checked first, so ready only ever sees a form of type T.
                st.Ready = f => f is T && ready((T)f);
                st.Act = f => act((T)f);
                steps.Enqueue(st);
            }

            /// <summary>A message box whose text holds text, answered with answer.</summary>
            public void Box(string text, DialogResult answer)
            {
                Step st = new Step();
                st.Name = "box " + text;
                st.Ready = f => IsBox(f);
                // A box with other text is still answered, but the mismatch is recorded, which
                // also ends Run's loop.
                st.Act = f =>
                {
                    string shown = TextOf(f);
                    if (!shown.Contains(text))
                        Failure += "box '" + shown + "' instead of '" + text + "'; ";
                    // Setting DialogResult on a modal box closes it and hands this answer to the
                    // code that showed it.
                    f.DialogResult = answer;
                };
                steps.Enqueue(st);
            }

            private static bool IsBox(Form f)
            {
                // Boxes are recognised by type name, from either of two message form types.
                return f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "MessageForm";
            }

            private static string TextOf(Form box)
            {
                // The text comes from a private msgbox_text field when the box type has one, else
                // from its first text box, else it is empty.
                FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return (string)field.GetValue(box);
                foreach (Control c in box.Controls)
                    if (c is TextBox)
                        return c.Text;
                return "";
            }

            /// <summary>Shows first and runs the steps; first is disposed afterwards.</summary>
            public void Run(Form first)
            {
                // Each run gets thirty seconds, and the timer looks for a ready step every 30 ms.
                deadline = DateTime.Now.AddSeconds(30);
                timer.Interval = 30;
                timer.Tick += new EventHandler(Tick);
                // The first form is shown without blocking, so this loop keeps pumping messages
                // while the screens it opens run their own modal loops.
                first.Show();
                timer.Start();
                // Stops once every step has run or a failure has been recorded.
                while (steps.Count > 0 && Failure == "")
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                // The keys of the last step are still to be handled.
                for (int i = 0; i < 20; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                timer.Stop();
                // A step never reached, such as one after a wrong box, is named in Failure.
                if (steps.Count > 0)
                    Failure += "left at " + steps.Peek().Name;
                first.Dispose();
            }

            private static Form Top()
            {
                // The last visible form in Application.OpenForms is taken as the one on top; any
                // open AsyncExecute returns null, so the tick waits.
                Form top = null;
                foreach (Form f in Application.OpenForms)
                {
                    if (f is AsyncExecute)
                        return null;
                    if (f.Visible)
                        top = f;
                }
                return top;
            }

            private void Tick(object sender, EventArgs e)
            {
                Form top = Top();
                // Once all steps are done, any box that still appears is unexpected, so it is
                // recorded and cancelled.
                if (steps.Count == 0)
                {
                    if (top != null && IsBox(top))
                    {
                        Failure += "box '" + TextOf(top) + "' after the last step; ";
                        top.DialogResult = DialogResult.Cancel;
                    }
                    return;
                }
                // A timeout records the waiting step and the form on top, then cancels the modal
                // forms so that Run's loop can end.
                if (DateTime.Now > deadline)
                {
                    Failure += "timed out at " + steps.Peek().Name + " with " + (top == null ? "none" : top.GetType().Name) + " on top; ";
                    steps.Clear();
                    CloseAll();
                    return;
                }
                if (top == null)
                    return;
                // A box while the front step expects a form is recorded and cancelled; the step
                // stays queued, and Run stops on the failure.
                if (IsBox(top) && !steps.Peek().Name.StartsWith("box "))
                {
                    Failure += "box '" + TextOf(top) + "' at " + steps.Peek().Name + "; ";
                    top.DialogResult = DialogResult.Cancel;
                    return;
                }
                try
                {
                    // A step that is not ready is tried again on the next tick.
                    if (!steps.Peek().Ready(top))
                        return;
                    // The step is dequeued before it acts, so the next tick already looks at the
                    // step after it.
                    steps.Dequeue().Act(top);
                }
                catch (Exception ex)
                {
                    // Any exception from a condition or an action, such as a control not found,
                    // ends the script with its full text.
                    Failure += ex.ToString();
                    steps.Clear();
                    CloseAll();
                }
            }

            private static void CloseAll()
            {
                // OpenForms is copied first because closing forms changes it. Only modal forms are
                // cancelled, newest first; the first form was shown modelessly, and Run disposes
                // it.
                List<Form> open = new List<Form>();
                foreach (Form f in Application.OpenForms)
                    open.Add(f);
                for (int i = open.Count - 1; i >= 0; i--)
                    if (open[i].Modal)
                        open[i].DialogResult = DialogResult.Cancel;
            }
        }
    }
}
