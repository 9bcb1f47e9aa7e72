/*
 * Drives the stock-in, stock-out, boxing and sales-return screens end to end against a TestServer,
 * one test at a time. Each test points the configured web URL at its own server with Connect,
 * shows a screen, and queues steps on a Driver. The Driver's timer runs each step once a modal
 * screen of the step's type is on top and loaded, answers message boxes with Yes and keeps their
 * text in Texts. Results are read back from the grids' bound lists, from the server through
 * OnlineQuery, and from the device database through LocalQuery. The constructor and Dispose delete
 * the device database and the scan file, so every test starts with neither.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.ControlEx.Configure;
using Zenbenia.Device;
using Zenbenia.Entity;
using Zenbenia.POS.Stock;
using Zenbenia.POS.Stock.SalesReturn;

namespace Zenbenia.POS.Tests
{
    /// <summary>
    /// The bill jobs through the screens as the program joins them: list screen, its query box,
    /// the detail screen it opens, the boxing screen, the main menu's upload handlers.
    /// </summary>
    public class BillJobTests : IDisposable
    {
        /// <summary>
        /// The device database beside the program's assembly; deleting it lets each test start with
        /// no bills kept from an earlier one.
        /// </summary>
        private static readonly string DbFile = Path.Combine(Path.GetDirectoryName(typeof(FrmMain).Assembly.Location), "pos.sdf");

        public BillJobTests()
        {
            // Dispose also runs first, so files left by a run that stopped before its own Dispose
            // are gone before the test starts; File.Delete does nothing when the file is missing.
            Dispose();
            // xUnit makes a new instance for each test, so this resets the user after a test that
            // switched to admin.
            Login.UserID = "001";
        }

        public void Dispose()
        {
            File.Delete(DbFile);
            File.Delete(DeviceStandIn.ScanFile);
        }

        private static void Connect(TestServer s)
        {
            // Configure.Instance is shared by every test, so each test sets the URL to its own
            // server again before any screen calls it.
            Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().WebURL = s.Url;
        }

        [Fact]
        public void StockInScanTypeSaveThenFillAndAccept()
        {
            using (TestServer s = new TestServer())
            using (Driver d = new Driver())
            using (FrmStockIn screen = new FrmStockIn())
            {
                Connect(s);
                // Queued before Open: the step waits until a FrmSearchCondition is the top modal
                // screen, and Enter takes its default conditions.
                d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                Open(screen);

                // One barcode goes in the scan file for the F20 press below; the second barcode is
                // typed into txtExBarcode instead.
                Scan("6901001010001");
                // Today minus its own day number is the last day of the previous month: on the
                // 15th, that is 15 days back.
                d.On<FrmStockInDtl>(f =>
                {
                    // The date goes back no further than the later month close of the two stores (S01's).
                    Assert.Equal(DateTime.Today.AddDays(-DateTime.Today.Day), Find<DateTimePicker>(f, "daTimeEx").MinDate);
                    Dialogs.Press(f, Keys.F20);
                    Find<TextBox>(f, "txtExBarcode").Focus();
                    Dialogs.Type(f, "6901001010002");
                    Dialogs.Press(f, Keys.Enter);
                    // F3 asks whether to save; the Driver answers Yes and keeps the question in
                    // d.All.
                    Dialogs.Press(f, Keys.F3);
                });
                // Enter shows the detail modally, so this call returns only once the queued step's
                // screen has closed.
                OpenBill(screen, "dgvOrder", "DB1001");
                Assert.Contains("是否保存本次入库单据数据", d.All);
                // The keys come back to the list when the detail closes.
                Application.DoEvents();
                Assert.True(screen.ContainsFocus);
                List<tc_transferDt> lines = new OnlineQuery().GetBillDtById("DB1001", "TBusTransfer");
                // Received counts in barcode order: 1 for the scanned line, 1 for the typed line,
                // and 0 for the remaining line.
                Assert.Equal("1,1,0", Qty(lines, false));

                // Opened again: the saved counts, Home fills them up, F4 accepts.
                d.On<FrmStockInDtl>(f =>
                {
                    // The reopened detail shows the counts saved above.
                    Assert.Equal("1,1,0", Qty(Lines(f), false));
                    Dialogs.Press(f, Keys.Home);
                    Dialogs.Press(f, Keys.F4);
                });
                OpenBill(screen, "dgvOrder", "DB1001");
                // An accepted bill drops out of the list of the default query.
                Assert.Equal(-1, Row(screen, "dgvOrder", "DB1001"));
                lines = new OnlineQuery().GetBillDtById("DB1001", "TBusTransfer");
                // After Home every line is received in full, so the server's received counts are
                // 5, 3 and 2 in barcode order.
                Assert.Equal("5,3,2", Qty(lines, false));
                Assert.Equal(17, lines.Find(l => l.Sku == "6901001010001").StockQty);

                d.On<FrmSearchCondition>(f =>
                {
                    // Status index 1 brings back bills that the default query leaves out, such as
                    // the DB1001 accepted above.
                    Find<ComboBox>(f, "cbxStatus").SelectedIndex = 1;
                    Dialogs.Press(f, Keys.Enter);
                });
                Dialogs.Press(screen, Keys.F3);
                Assert.True(Row(screen, "dgvOrder", "DB1001") >= 0);
                // Throws if a step failed or is still queued, for example because its screen never
                // opened.
                d.Check();
            }
        }

        [Fact]
        public void StockInListEmptiedByTheLastAcceptIsQueriedAgain()
        {
            using (TestServer s = new TestServer())
            using (Driver d = new Driver())
            using (FrmStockIn screen = new FrmStockIn())
            {
                Connect(s);
                d.On<FrmSearchCondition>(f =>
                {
                    // With sender W02 the list holds DB1002 at row 0, which is the row the tap
                    // below picks.
                    Find<ComboBox>(f, "cmboxExSendStore").SelectedValue = "W02";
                    Dialogs.Press(f, Keys.Enter);
                });
                Open(screen);
                d.On<FrmStockInDtl>(f =>
                {
                    Dialogs.Press(f, Keys.Home);
                    Dialogs.Press(f, Keys.F4);
                });
                // The bill is tapped, then opened with Enter: the keys come from the grid's cell box.
                Dialogs.Tap(Grid(screen, "dgvOrder"), Grid(screen, "dgvOrder").GetCellBounds(0, 1));
                Dialogs.Press(screen, Keys.Enter);
                // The accept removes the list's only bill.
                Assert.Equal(-1, Row(screen, "dgvOrder", "DB1002"));

                // The emptied list's grid keeps the keys' focus: F3 queries again.
                d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                Dialogs.Press(screen, Keys.F3);
                Assert.True(Row(screen, "dgvOrder", "DB1001") >= 0);
                d.Check();
            }
        }

        [Fact]
        public void StockInReceivedQuantityIsTappedAndTyped()
        {
            using (TestServer s = new TestServer())
            using (Driver d = new Driver())
            using (FrmStockIn screen = new FrmStockIn())
            {
                Connect(s);
                d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                Open(screen);
                string typed = null;
                // Counted through Closed to show that Escape closes the detail once, with no
                // second close after it.
                int closed = 0;
                d.On<FrmStockInDtl>(f =>
                {
                    f.Closed += delegate { closed++; };
                    // 收货数 lies past the grid's right edge: a tap on the scroll bar brings it in.
                    DataGridEx grid = Grid(f, "dataGridEx1");
                    // Taps a 20-pixel strip that starts 40 pixels in from the bar's right end,
                    // which scrolls the grid right.
                    foreach (Control bar in grid.Controls)
                        if (bar is HScrollBar)
                            Dialogs.Tap(bar, new Rectangle(bar.Width - 40, 0, 20, bar.Height));
                    // Row 1, column 4 is the received count of the second line once the grid has
                    // scrolled.
                    Dialogs.Tap(grid, grid.GetCellBounds(1, 4));
                    Dialogs.Type(f, "2");
                    Dialogs.Press(f, Keys.Enter);
                    // More than shipped (2): the screen refuses it and the line goes back to 0.
                    Dialogs.Tap(grid, grid.GetCellBounds(2, 4));
                    Dialogs.Type(f, "5");
                    Dialogs.Press(f, Keys.Enter);
                    // Read inside the step, while the bound list still belongs to the open detail.
                    typed = Qty(Lines(f), false);
                    Dialogs.Press(f, Keys.Escape);
                });
                OpenBill(screen, "dgvOrder", "DB1001");
                Assert.Contains("收货数量不能大于发货数量", d.All);
                Assert.Equal("0,2,0", typed);
                // Esc closes the detail once.
                Assert.Equal(1, closed);
                d.Check();
            }
        }

        [Fact]
        public void StockInMergeTicksBillsOfOneSenderAndType()
        {
            // SysParm.IsMerge is static, so the finally below sets it back for the tests that run
            // after this one.
            SysParm.IsMerge = true;
            try
            {
                using (TestServer s = new TestServer())
                using (Driver d = new Driver())
                using (FrmStockIn screen = new FrmStockIn())
                {
                    Connect(s);
                    d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                    Open(screen);
                    // Ticked and unticked: a bill of another type and sender may be ticked next.
                    Merge(screen, "dgvOrder", "DB1001");
                    // Ticked lists, in list order, the refs whose Merge cell holds the tick mark.
                    Assert.Equal("DB1001", Ticked(screen));
                    Merge(screen, "dgvOrder", "DB1001");
                    Merge(screen, "dgvOrder", "CG2001");
                    Assert.Equal("CG2001", Ticked(screen));

                    // A new query starts a new merge.
                    d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                    // F3 queries again through the box; ticks on the old list are not carried
                    // over.
                    Dialogs.Press(screen, Keys.F3);
                    Merge(screen, "dgvOrder", "DB1001");
                    Assert.Equal("DB1001", Ticked(screen));

                    // An empty list: a tap on the merge column does nothing.
                    d.On<FrmSearchCondition>(f =>
                    {
                        Find<ComboBox>(f, "cmboxExSendStore").SelectedValue = "W02";
                        Find<ComboBox>(f, "cbxStatus").SelectedIndex = 1;
                        Dialogs.Press(f, Keys.Enter);
                    });
                    Dialogs.Press(screen, Keys.F3);
                    // An empty list gives an empty string from string.Join.
                    Assert.Equal("", Ticked(screen));
                    // The 35-pixel-wide rectangle at the grid's top-left corner; Thrown reports
                    // any exception a handler raises during the tap.
                    Assert.Null(Thrown(() => Dialogs.Tap(Grid(screen, "dgvOrder"), new Rectangle(0, 0, 35, 60))));
                    Assert.Equal("", d.All);
                    d.Check();
                }
            }
            finally
            {
                SysParm.IsMerge = false;
            }
        }

        /// <summary>The exception that an event handler raised during step, or null.</summary>
        private static Exception Thrown(Action step)
        {
            Exception thrown = null;
            // Application.ThreadException receives exceptions thrown by handlers on the UI thread;
            // only the last one caught during step is kept.
            System.Threading.ThreadExceptionEventHandler caught = (o, e) => thrown = e.Exception;
            Application.ThreadException += caught;
            step();
            // Removed, so exceptions raised later are not caught into this local.
            Application.ThreadException -= caught;
            return thrown;
        }

        private static string Ticked(Form screen)
        {
            // The CurrencyManager for the grid's DataSource gives the bound bills in the grid's
            // order.
            CurrencyManager rows = (CurrencyManager)Grid(screen, "dgvOrder").BindingContext[Grid(screen, "dgvOrder").DataSource];
            List<string> refs = new List<string>();
            foreach (tc_transfer bill in rows.List)
                if (bill.Merge == "√")
                    refs.Add(bill.Ref_no);
            return string.Join(",", refs.ToArray());
        }

        [Fact]
        public void StockInDetailLeftEmptyByTheServerTakesATap()
        {
            // Not in a using, because the server is stopped halfway through the test.
            TestServer s = new TestServer();
            using (Driver d = new Driver())
            using (FrmStockIn screen = new FrmStockIn())
            {
                Connect(s);
                d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                Open(screen);
                // The server stops before the detail loads its lines: the grid stays empty.
                s.Dispose();
                int lines = -1;
                d.On<FrmStockInDtl>(f =>
                {
                    lines = Lines(f).Count;
                    // A tap on the empty grid; Thrown around OpenBill below catches any exception
                    // from its handler.
                    Dialogs.Tap(Grid(f, "dataGridEx1"), new Rectangle(10, 10, 20, 20));
                    Dialogs.Press(f, Keys.Escape);
                });
                Assert.Null(Thrown(() => OpenBill(screen, "dgvOrder", "DB1001")));
                Assert.Equal(0, lines);
                d.Check();
            }
        }

        [Fact]
        public void StockInQueryConditionPicksStoresAndSupplier()
        {
            // Admin for this test only; the constructor sets 001 again for the next one.
            Login.UserID = "admin";
            using (TestServer s = new TestServer())
            using (Driver d = new Driver())
            using (FrmQuryCondition first = new FrmQuryCondition())
            using (FrmQuryCondition second = new FrmQuryCondition())
            {
                Connect(s);
                // Only the sending store picked (row 1, 南京路店), then the OK button.
                Pick(d, "txtExSendStore", 1);
                d.On<FrmQuryCondition>(f => Dialogs.Tap(Find<Control>(f, "btnExOK")));
                // ShowDialog runs the modal loop in which the Driver's queued steps act on the
                // box, then returns its result.
                Assert.Equal(DialogResult.OK, first.ShowDialog());
                // S01|||: sending store S01, receiving store and supplier empty, and no message.
                Assert.Equal("S01|||", first.SendStore + "|" + first.ReciveStore + "|" + first.Provide + "|" + d.All);

                // The supplier, then 淮海路店 from each of the two store lists: OK refuses.
                Pick(d, "txtExProvide", 0);
                Pick(d, "txtExSendStore", 2);
                Pick(d, "txtExReciveStore", 1);
                d.On<FrmQuryCondition>(f => Dialogs.Tap(Find<Control>(f, "btnExOK")));
                // After the refused OK the box stays open, so Escape cancels it.
                d.On<FrmQuryCondition>(f => Dialogs.Press(f, Keys.Escape));
                Assert.Equal(DialogResult.Cancel, second.ShowDialog());
                // Both stores are S02 and the supplier is P01, followed by the refusal text.
                Assert.Equal("S02|S02|P01|发货仓和接收仓不能相同", second.SendStore + "|" + second.ReciveStore + "|" + second.Provide + "|" + d.All);
                d.Check();
            }
        }

        /// <summary>Enter on the box opens its picker, which takes the row.</summary>
        private static void Pick(Driver d, string box, int row)
        {
            d.On<FrmQuryCondition>(f =>
            {
                Find<TextBox>(f, box).Focus();
                Dialogs.Press(f, Keys.Enter);
            });
            d.On<FrmShopQuery>(f =>
            {
                // The picked row is made current before GetShop reads it.
                Grid(f, "dataGridEx1").CurrentRowIndex = row;
                // Mono's grid keeps Enter for its cell box: the picker's Enter handler runs here.
                typeof(FrmShopQuery).GetMethod("GetShop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
            });
        }

        [Fact]
        public void StockOutScanRefusesOverQuantitySavesThenPosts()
        {
            using (TestServer s = new TestServer())
            using (Driver d = new Driver())
            using (FrmTransferOut screen = new FrmTransferOut())
            {
                Connect(s);
                d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                Open(screen);

                // Three of one barcode: the line allows 2, so the third F20 is refused.
                Scan("6903003010002", "6903003010002", "6903003010002");
                d.On<FrmTransferOutDt2>(f =>
                {
                    for (int i = 0; i < 3; i++)
                        Dialogs.Press(f, Keys.F20);
                    // F3 saves and uploads, hence the upload message checked below.
                    Dialogs.Press(f, Keys.F3);
                });
                OpenBill(screen, "dgOut", "DC3001");
                Assert.Contains("发货数量必须小于或等于调拨数量", d.All);
                Assert.Contains("上传完毕", d.All);
                // Shipped counts in barcode order: 2 for the scanned line and 0 for the others.
                Assert.Equal("0,0,2", Qty(new OnlineQuery().GetBillDtById("DC3001", "TBusTransfer"), true));

                d.On<FrmTransferOutDt2>(f =>
                {
                    Dialogs.Press(f, Keys.Home);
                    Dialogs.Press(f, Keys.F4);
                });
                OpenBill(screen, "dgOut", "DC3001");
                Assert.Contains("是否记账", d.All);
                Assert.Equal(-1, Row(screen, "dgOut", "DC3001"));
                // Looks up DC3001 among the bills the server returns for the last seven days, with
                // every filter at $ALL.
                tc_transfer posted = new OnlineQuery().DownLoadSheet(DateTime.Today.AddDays(-7), DateTime.Today, "$ALL", "$ALL", "$ALL", true, true, "001")
                    .Find(b => b.Ref_no == "DC3001");
                Assert.Equal(9, posted.QtyOut);
                // Posted again, the server refuses: the call throws and keeps nothing on the device.
                List<tc_transferDt> lines = new OnlineQuery().GetBillDtById("DC3001", "TBusTransfer");
                Assert.Throws<WebException>(delegate { new OnlineQuery().UpdateBill(lines, "DC3001", 2, "TBusTransfer", "", DateTime.Today); });
                Assert.Equal(0, new LocalQuery().GetTctransferCount("DC3001"));

                // A posted bill shows the day it was posted (DC3004: three days ago).
                DateTime shown = DateTime.MinValue;
                d.On<FrmSearchCondition>(f =>
                {
                    Find<ComboBox>(f, "cbxStatus").SelectedIndex = 1;
                    Dialogs.Press(f, Keys.Enter);
                });
                d.On<FrmTransferOutDt2>(f =>
                {
                    shown = Find<DateTimePicker>(f, "daTimeEx").Value;
                    Dialogs.Press(f, Keys.Escape);
                });
                Dialogs.Press(screen, Keys.F3);
                OpenBill(screen, "dgOut", "DC3004");
                Assert.Equal(DateTime.Today.AddDays(-3), shown.Date);
                d.Check();
            }
        }

        [Fact]
        public void StockOutMergedBillsArePickedTogetherAndPostedEachOnItsOwn()
        {
            SysParm.IsMerge = true;
            try
            {
                using (TestServer s = new TestServer())
                using (Driver d = new Driver())
                using (FrmTransferOut screen = new FrmTransferOut())
                {
                    Connect(s);
                    // The first query is cancelled: a tap on the empty list does nothing.
                    d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Escape));
                    Open(screen);
                    Dialogs.Tap(Grid(screen, "dgOut"));
                    // DC3003 is picked, and a new query starts afresh: DC3001 and DC3005 (both to W01).
                    d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                    Dialogs.Press(screen, Keys.F3);
                    Merge(screen, "dgOut", "DC3003");
                    d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                    Dialogs.Press(screen, Keys.F3);
                    Merge(screen, "dgOut", "DC3001");
                    Merge(screen, "dgOut", "DC3005");
                    int count = 0;
                    DateTime date = DateTime.MinValue;
                    d.On<FrmTransferOutDt2>(f =>
                    {
                        // The lines of both ticked bills appear in one detail: 4 lines in all.
                        count = Lines(f).Count;
                        date = Find<DateTimePicker>(f, "daTimeEx").Value;
                        Dialogs.Press(f, Keys.Home);
                        Dialogs.Press(f, Keys.F4);
                    });
                    // F4 on the list opens one detail for the ticked bills.
                    Dialogs.Press(screen, Keys.F4);
                    Assert.Equal(4, count);
                    // The stores' month close is not known here: the date is today.
                    Assert.Equal(DateTime.Today, date.Date);
                    Assert.Contains("上传完毕", d.All);
                    // The server holds each bill's own shipped counts: three lines for DC3001 and
                    // two for DC3005.
                    Assert.Equal("4,3,2", Qty(new OnlineQuery().GetBillDtById("DC3001", "TBusTransfer"), true));
                    Assert.Equal("2,1", Qty(new OnlineQuery().GetBillDtById("DC3005", "TBusTransfer"), true));
                    d.Check();
                }
            }
            finally
            {
                SysParm.IsMerge = false;
            }
        }

        [Fact]
        public void StockOutQueryBoxStartsWithAllSuppliers()
        {
            using (TestServer s = new TestServer())
            using (Dialogs.Answer())
            {
                Connect(s);
                using (FrmStockOutSearchCondition f = new FrmStockOutSearchCondition())
                {
                    f.Show();
                    // Provide reads $ALL once the box has been shown.
                    Assert.Equal("$ALL", f.Provide);
                }
                // No server: the supplier list comes back empty and the box still opens.
                s.Dispose();
                using (FrmStockOutSearchCondition f = new FrmStockOutSearchCondition())
                {
                    f.Show();
                    Assert.Equal("$ALL", f.Provide);
                }
            }
        }

        [Fact]
        public void AcceptKeptOnDeviceWhileServerIsDownIsUploadedFromMainMenu()
        {
            // Not in a using, because the step below stops it and a new server takes its place
            // later.
            TestServer s = new TestServer();
            using (Driver d = new Driver())
            using (FrmMain main = new FrmMain())
            {
                Connect(s);
                using (FrmStockIn screen = new FrmStockIn())
                {
                    d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                    Open(screen);
                    d.On<FrmStockInDtl>(f =>
                    {
                        // Stopped inside the detail after it has loaded, so only the accept's
                        // upload fails.
                        s.Dispose();
                        Dialogs.Press(f, Keys.Home);
                        Dialogs.Press(f, Keys.F4);
                    });
                    OpenBill(screen, "dgvOrder", "DB1002");
                    Assert.Contains("上传失败，以保存在终端枪上", d.All);
                    // The bill is kept on the device, so it stays in the list.
                    Assert.True(Row(screen, "dgvOrder", "DB1002") >= 0);
                    screen.Close();
                }
                Assert.Equal(1, new LocalQuery().GetTctransferCount("DB1002"));

                // A new server, so Connect must run again for its URL.
                using (s = new TestServer())
                {
                    Connect(s);
                    main.Show();
                    // Cleared so that All holds only the upload's messages.
                    d.Texts.Clear();
                    Dialogs.Tap(Find<Control>(main, "btnUpload"));
                    Assert.Equal(0, new LocalQuery().GetTctransferCount("DB1002"));
                    Assert.Equal("", d.All);
                    // Received counts 1 and 4 in barcode order, as they were accepted on the
                    // device.
                    Assert.Equal("1,4", Qty(new OnlineQuery().GetBillDtById("DB1002", "TBusTransfer"), false));
                    Dialogs.Tap(Find<Control>(main, "btnUpload"));
                    Assert.Contains("没有未上传的出入库单，无需上传。", d.All);
                    main.Close();
                }
                d.Check();
            }
        }

        [Fact]
        public void BoxingPacksTwoBoxesAndReopenedBillShowsThem()
        {
            using (TestServer s = new TestServer())
            using (Driver d = new Driver())
            using (FrmTransferOut screen = new FrmTransferOut())
            {
                Connect(s);
                d.On<FrmSearchCondition>(f => Dialogs.Press(f, Keys.Enter));
                Open(screen);

                // The F20 presses read these in order: box 101 takes the first two codes and box
                // 102 the last two, as the final check shows.
                Scan("6901001010001", "6902002030001", "6901001010001", "6903003010002");
                DataGridEx detailGrid = null;
                string shipped = null;
                d.On<FrmTransferOutDt2>(f => Dialogs.Press(f, Keys.F2));
                d.On<FrmBoxing>(f =>
                {
                    // Box number, Enter, then two scans; F3 ends box 101, and F4 ends the boxing
                    // with the upload question.
                    Dialogs.Type(f, "101");
                    Dialogs.Press(f, Keys.Enter);
                    Dialogs.Press(f, Keys.F20);
                    Dialogs.Press(f, Keys.F20);
                    Dialogs.Press(f, Keys.F3);
                    Dialogs.Type(f, "102");
                    Dialogs.Press(f, Keys.Enter);
                    Dialogs.Press(f, Keys.F20);
                    Dialogs.Press(f, Keys.F20);
                    Dialogs.Press(f, Keys.F4);
                });
                // Runs when the boxing screen has closed and the detail is on top again.
                d.On<FrmTransferOutDt2>(f =>
                {
                    detailGrid = Grid(f, "dataGridEx1");
                    shipped = Qty(Lines(f), true);
                    Dialogs.Press(f, Keys.Escape);
                });
                OpenBill(screen, "dgOut", "DC3001");
                Assert.Contains("是否装箱完毕并上传装箱单", d.All);
                // 2,1,1 in barcode order: 6901001010001 is in both boxes, and the other two codes
                // appear once each.
                Assert.Equal("2,1,1", shipped);
                // The detail grid is read-only once the boxes are saved.
                Assert.True(detailGrid.Readonly);

                List<tc_transferDt> boxes = null;
                // Reopened, F2 first asks whether to load the existing boxes (checked below), then
                // FrmBoxing shows them.
                d.On<FrmTransferOutDt2>(f => Dialogs.Press(f, Keys.F2));
                d.On<FrmBoxing>(f =>
                {
                    boxes = Lines(f);
                    Dialogs.Press(f, Keys.Escape);
                });
                d.On<FrmTransferOutDt2>(f => Dialogs.Press(f, Keys.Escape));
                OpenBill(screen, "dgOut", "DC3001");
                Assert.Contains("是否进入装箱界面获取已存在的装箱单", d.All);
                // BoxNo:Sku:Qty for each line, in the boxing screen's order.
                Assert.Equal("101:6901001010001:1,101:6902002030001:1,102:6901001010001:1,102:6903003010002:1",
                    string.Join(",", boxes.ConvertAll(b => b.BoxNo + ":" + b.Sku + ":" + b.Qty).ToArray()));
                d.Check();
            }
        }

        [Fact]
        public void SalesReturnSavedThenChargedKeptWhileServerIsDownAndUploaded()
        {
            // Not in a using: the detail step stops it, and a new server follows.
            TestServer s = new TestServer();
            using (Driver d = new Driver())
            using (FrmMain main = new FrmMain())
            {
                Connect(s);
                // Codes for the F20 presses in the two detail steps below.
                Scan("6902002030001", "6902002030001", "6902002030001", "6901001010001");
                d.On<FrmSaleSearchCon>(f => Dialogs.Press(f, Keys.Enter));
                // The list opens from the menu handler below; this step opens XT5001 from inside
                // its modal loop.
                d.On<FrmSaleReturn>(f =>
                {
                    // Every supplier's returns are listed (XT5002 is P02's).
                    Assert.True(Row(f, "dgOut", "XT5002") >= 0);
                    OpenBill(f, "dgOut", "XT5001");
                });
                d.On<FrmSaleReturnDt>(f =>
                {
                    // Three presses; the refusal checked after the handler shows that the third
                    // exceeds the bill.
                    for (int i = 0; i < 3; i++)
                        Dialogs.Press(f, Keys.F20);
                    // F3 saves; the reopened detail then shows 0 and 2 in barcode order.
                    Dialogs.Press(f, Keys.F3);
                });
                d.On<FrmSaleReturn>(f => OpenBill(f, "dgOut", "XT5001"));
                d.On<FrmSaleReturnDt>(f =>
                {
                    Assert.Equal("0,2", Qty(Lines(f), true));
                    Dialogs.Press(f, Keys.F20);
                    // Stopped before F4, so the charge cannot be uploaded and is kept on the
                    // device.
                    s.Dispose();
                    Dialogs.Press(f, Keys.F4);
                });
                // Escape closes the list, which lets the menu handler return.
                d.On<FrmSaleReturn>(f => Dialogs.Press(f, Keys.Escape));
                // Invoked directly, as the menu button's click would be, so every queued step runs
                // inside this call.
                Handler(main, "btnSaleReturn_Click");
                Assert.Contains("出库数量必须小于或等于单据数量", d.All);
                Assert.Contains("上传失败, 枪上已保存", d.All);
                Assert.Equal(1, new LocalQuery().GetSalesReturnCount("XT5001"));

                using (s = new TestServer())
                {
                    Connect(s);
                    d.Texts.Clear();
                    Handler(main, "btnSaleUp_Click");
                    Assert.Equal("", d.All);
                    Assert.Equal(0, new LocalQuery().GetSalesReturnCount("XT5001"));
                    // QtyOut 3 is the 2 saved by F3 plus the 1 added before F4.
                    List<tc_transfer> charged = new OnlineQuery().DownLoadSalesReturn(DateTime.Today.AddDays(-7), DateTime.Today,
                        "$ALL", "$ALL", "$ALL", true, false, "001", "true");
                    Assert.Equal(3, charged.Find(b => b.Ref_no == "XT5001").QtyOut);
                    Handler(main, "btnSaleUp_Click");
                    Assert.Contains("没有未上传的销售退货单，无需上传。", d.All);
                }
                d.Check();
            }
        }

        private static void Open(Form screen)
        {
            screen.Show();
            // Lets the messages posted while showing run before the test goes on.
            Application.DoEvents();
        }

        private static void Scan(params string[] codes)
        {
            // Overwrites the file, so each call replaces the codes of the call before.
            File.WriteAllLines(DeviceStandIn.ScanFile, codes);
        }

        /// <summary>Makes the bill the grid's current row and presses Enter on it.</summary>
        private static void OpenBill(Form screen, string grid, string refNo)
        {
            int row = Row(screen, grid, refNo);
            // The ref number becomes the failure message when the bill is not listed.
            Assert.True(row >= 0, refNo);
            Grid(screen, grid).CurrentRowIndex = row;
            // Focus on the grid, so that Enter opens its current bill.
            Grid(screen, grid).Focus();
            Dialogs.Press(screen, Keys.Enter);
        }

        /// <summary>Taps the bill's merge cell.</summary>
        private static void Merge(Form screen, string grid, string refNo)
        {
            // Column 0 holds the merge tick.
            Dialogs.Tap(Grid(screen, grid), Grid(screen, grid).GetCellBounds(Row(screen, grid, refNo), 0));
        }

        private static int Row(Form screen, string grid, string refNo)
        {
            CurrencyManager rows = (CurrencyManager)Grid(screen, grid).BindingContext[Grid(screen, grid).DataSource];
            // Gives -1 when the bill is absent, so callers also use it to check that a bill has
            // left the list.
            for (int i = 0; i < rows.Count; i++)
                if (((tc_transfer)rows.List[i]).Ref_no == refNo)
                    return i;
            return -1;
        }

        private static List<tc_transferDt> Lines(Form screen)
        {
            // Gives the bound list itself, not a copy, so it reflects edits made on the screen.
            return (List<tc_transferDt>)((BindingSource)Grid(screen, "dataGridEx1").DataSource).DataSource;
        }

        /// <summary>The shipped (or received) quantities by barcode order.</summary>
        private static string Qty(List<tc_transferDt> lines, bool shipped)
        {
            // Sorts a copy, since sorting the bound list would reorder the screen's rows.
            List<tc_transferDt> sorted = new List<tc_transferDt>(lines);
            sorted.Sort((a, b) => string.CompareOrdinal(a.Sku, b.Sku));
            return string.Join(",", sorted.ConvertAll(l => (shipped ? l.Sendqty : l.Receiveqty).ToString()).ToArray());
        }

        private static void Handler(FrmMain main, string name)
        {
            // Calls the private click handler as the button would, with a null sender.
            typeof(FrmMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
        }

        private static DataGridEx Grid(Control root, string name)
        {
            return Find<DataGridEx>(root, name);
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all nested controls and takes the first match; with none, indexing the
            // empty array throws.
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Drives the screens that open modally: once the screen the next step names is on top
        /// and loaded, the step runs on it; a message box on top is answered Yes (OK) and its
        /// text kept. Steps run from the message loop, so a step may open the next screen.
        /// </summary>
        private sealed class Driver : IDisposable
        {
            /// <summary>
            /// A private BaseForm flag; steps wait until it is true, so they act only on a loaded
            /// screen.
            /// </summary>
            private static readonly FieldInfo Loaded = typeof(BaseForm).GetField("delayLoaded", BindingFlags.Instance | BindingFlags.NonPublic);
            /// <summary>
            /// Steps run in the order queued; each runs once, on the first matching screen that
            /// reaches the top.
            /// </summary>
            private readonly Queue<KeyValuePair<Type, Action<Form>>> steps = new Queue<KeyValuePair<Type, Action<Form>>>();
            /// <summary>
            /// Each box is answered once; ticks continue while a box is closing, so this keeps its
            /// text from being recorded twice.
            /// </summary>
            private readonly List<Form> answered = new List<Form>();
            /// <summary>
            /// A Windows Forms timer, so Tick runs on the UI thread, including from inside modal
            /// loops.
            /// </summary>
            private readonly Timer timer = new Timer();
            /// <summary>
            /// Sixty seconds after the Driver is made; after that, or after a failed step, each
            /// tick closes the top screen so the nested ShowDialog calls return.
            /// </summary>
            private readonly DateTime deadline = DateTime.Now.AddSeconds(60);
            private Exception error;
            /// <summary>
            /// Keeps a second Run from being posted before the first has taken its step.
            /// </summary>
            private bool queued;
            public readonly List<string> Texts = new List<string>();

            public Driver()
            {
                timer.Interval = 30;
                timer.Tick += delegate { Tick(); };
                timer.Start();
            }

            public string All
            {
                // One line for each kept text; an empty string when there are none.
                get { return string.Join("\n", Texts.ToArray()); }
            }

            public void On<T>(Action<T> step) where T : Form
            {
                steps.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => step((T)f)));
            }

            /// <summary>Every step has run, without error.</summary>
            public void Check()
            {
                if (error != null)
                    throw new Exception("step failed", error);
                Assert.Empty(steps);
            }

            private static Form Top()
            {
                Form top = null;
                // The last visible modal form listed in OpenForms is taken as the top one.
                foreach (Form f in Application.OpenForms)
                    if (f.Visible && f.Modal)
                        top = f;
                return top;
            }

            private bool Ready(Form top)
            {
                // IsInstanceOfType also matches derived screens; an AsyncExecute is never driven.
                return top != null && !(top is AsyncExecute) && steps.Count > 0 && steps.Peek().Key.IsInstanceOfType(top)
                    && (!(top is BaseForm) || (bool)Loaded.GetValue(top));
            }

            private void Tick()
            {
                Form top = Top();
                if (top == null || top is AsyncExecute)
                    return;
                string ns = top.GetType().Namespace;
                // Message boxes are told apart by namespace: those of Windows Forms and those of
                // ControlEx.
                if (ns == "System.Windows.Forms" || ns == "Zenbenia.ControlEx")
                {
                    if (answered.Contains(top))
                        return;
                    answered.Add(top);
                    // Read only when the box's type has a private msgbox_text field; the text
                    // boxes on the box are kept as well.
                    FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text != null)
                        Texts.Add((string)text.GetValue(top));
                    foreach (Control c in top.Controls)
                        if (c is TextBox)
                            Texts.Add(c.Text);
                    // Setting DialogResult on a modal form closes it; Yes also stands in for OK
                    // here.
                    top.DialogResult = DialogResult.Yes;
                }
                else if (DateTime.Now > deadline || error != null)
                    top.Close();
                else if (!queued && Ready(top))
                {
                    queued = true;
                    // Posted to the screen's message queue, so the step runs after Tick has
                    // returned.
                    top.BeginInvoke(new MethodInvoker(Run));
                }
            }

            /// <summary>Runs the next step if its screen is still on top and loaded.</summary>
            private void Run()
            {
                // Cleared before the step, because the step may show a modal screen and not return
                // until it closes, and the next step must be able to queue meanwhile.
                queued = false;
                Form top = Top();
                // The top screen may have changed since the tick posted this.
                if (!Ready(top))
                    return;
                Action<Form> step = steps.Dequeue().Value;
                try
                {
                    step(top);
                }
                catch (Exception ex)
                {
                    // Kept for Check; it also makes later ticks close the screens.
                    error = ex;
                }
            }

            public void Dispose()
            {
                // Stopped so that no tick acts on the next test's screens.
                timer.Stop();
                timer.Dispose();
            }
        }
    }
}
