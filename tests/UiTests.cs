using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.ControlEx.Configure;
using Zenbenia.Device;
using Zenbenia.Entity;
using Zenbenia.POS.Configure;
using Zenbenia.POS.Stock.pand;
using Zenbenia.Skins;
using Configuration = Zenbenia.ControlEx.Configure.Configure;

namespace Zenbenia.POS.Tests
{
    /// <summary>
    /// The screen framework, skins and devices, through the real screens: each test opens its
    /// screen, presses keys and taps as a user would, and Dialogs answers the boxes.
    /// </summary>
    public class UiTests : IDisposable
    {
        /// <summary>
        /// Bytes of the configuration file found before the test, or null when there was none.
        /// Dispose writes them back so no test leaves its settings behind.
        /// </summary>
        private readonly byte[] savedConfig;

        public UiTests()
        {
            savedConfig = File.Exists(Configuration.FileName) ? File.ReadAllBytes(Configuration.FileName) : null;
            // The file is removed before Initialize so every test starts from a default
            // ConfigureParam rather than from saved settings.
            File.Delete(Configuration.FileName);
            Configuration.Initialize(new ConfigureParam());
            SkinOption.Instance.SetSkin(null);
            File.Delete(DeviceStandIn.PowerFile);
            File.Delete(DeviceStandIn.ScanFile);
        }

        public void Dispose()
        {
            // One test puts a directory at the configuration file's path to make saving fail.
            // File.Delete does not remove a directory, so it is removed here first.
            if (Directory.Exists(Configuration.FileName))
                Directory.Delete(Configuration.FileName);
            File.Delete(Configuration.FileName);
            if (savedConfig != null)
                File.WriteAllBytes(Configuration.FileName, savedConfig);
            // Initialize runs again after the file is restored, so later tests do not see this
            // test's in-memory settings.
            Configuration.Initialize(new ConfigureParam());
            SkinOption.Instance.SetSkin(null);
            File.Delete(DeviceStandIn.PowerFile);
            File.Delete(DeviceStandIn.ScanFile);
        }

        [Fact]
        public void ConfigScreenClosesOnYesWhenTheSettingsCannotBeSaved()
        {
            // With a directory in the way, the save fails. The first Yes confirms the save and the
            // second answers the box that follows the failure, after which the screen must be
            // closed.
            Directory.CreateDirectory(Configuration.FileName);
            using (FrmConfig config = new FrmConfig())
            {
                config.Show();
                // A URL is filled in because the screen refuses to go on without one, as the tap
                // test below shows.
                Find<TextBox>(config, "txtURL").Text = "http://127.0.0.1:9/pos";
                using (Dialogs d = Dialogs.Answer(DialogResult.Yes, DialogResult.Yes))
                {
                    Dialogs.Press(config, Keys.F4);
                    Assert.Contains("保存配置文件失败!", d.All);
                }
                Assert.True(config.IsDisposed);
            }
        }

        [Fact]
        public void ChosenSkinShowsAtOnceAndIsKeptAsDefault()
        {
            Skin green = SkinRead.CreateInstance("Green");
            // The test must start from another skin; otherwise the Assert.Same check after the
            // selection would prove nothing.
            Assert.NotSame(green, SkinOption.Instance.SkinDefault);
            using (FrmMain main = new FrmMain())
            using (FrmConfig config = new FrmConfig())
            {
                main.Show();
                config.Show();
                Find<TabControl>(config, "tapServer").SelectedIndex = 2;
                ComboBox skins = Find<ComboBox>(config, "comSkins");
                // The list holds one item per skin the option knows, and at least two so that a
                // real change is possible.
                Assert.Equal(SkinOption.Instance.SkinItem().Count, skins.Items.Count);
                Assert.True(skins.Items.Count >= 2);

                // Selecting the value alone updates the preview, the default skin and the main
                // screen's stock tab background, all before anything is saved.
                skins.SelectedValue = "Green";
                Assert.True(SameImage(green.Demo(), Find<PictureBox>(config, "picSkin").Image));
                Assert.Same(green, SkinOption.Instance.SkinDefault);
                Assert.True(SameImage(green.POS_Menu_Stock(), Find<Zenbenia.ControlEx.TabControlEx.TabPageEx>(main, "tp_stock").Background));

                Find<TextBox>(config, "txtURL").Text = "http://127.0.0.1:9/pos";
                // F4 in the skin list asks once: the list hands the key to the screen once.
                skins.Focus();
                // Yes confirms the save and OK dismisses the success box. Assert.Single then
                // checks that the confirmation was asked exactly once.
                using (Dialogs d = Dialogs.Answer(DialogResult.Yes, DialogResult.OK))
                {
                    Dialogs.Press(config, Keys.F4);
                    Assert.Contains("保存配置文件成功!", d.All);
                    Assert.Single(d.Texts.FindAll(t => t.Contains("确认保存配置?")));
                }
                main.Close();
            }
            // Re-reading the configuration shows that "Green" was written to the file as the
            // default skin, not only held in memory.
            Configuration.Initialize(new ConfigureParam());
            Assert.Equal("Green", SkinRead.DefaultSkin());
        }

        [Fact]
        public void WorkScreenKeysAndCaptions()
        {
            using (FrmConfig config = new FrmConfig())
            {
                config.Show();
                using (Dialogs d = Dialogs.Answer(DialogResult.OK, DialogResult.OK))
                {
                    // F1 shows a help box listing the screen's keys, and OK dismisses it.
                    Dialogs.Press(config, Keys.F1);
                    Assert.Contains("帮助", d.All);
                    Assert.Contains("F4：保存数据", d.All);

                    // A tap on the OK caption is HOK, which wants a server URL first.
                    Dialogs.Tap(Caption(config, config.OKText));
                    Assert.Contains("请设置WEB服务器URL!", d.All);
                }
                // The missing-URL box leaves the screen open, and Esc then closes it without
                // asking.
                Assert.False(config.IsDisposed);
                Dialogs.Press(config, Keys.Escape);
                Assert.True(config.IsDisposed);
            }
        }

        [Fact]
        public void GridQuantityIsEditedInPlace()
        {
            List<goods> lst = Goods();
            // The list holds the two goods from Goods, A1 and B2; only the first row's quantity is
            // edited.
            using (FrmGoodsList screen = new FrmGoodsList(lst, 0))
            {
                screen.Show();
                Application.DoEvents();
                // Home opens the quantity cell of the current row; typing is limited to the field's type.
                Dialogs.Press(screen, Keys.Home);
                // Of "3X" only the 3 is taken in a quantity field, so GdSum becomes 3 and the
                // label shows 数量：3.
                Dialogs.Type(screen, "3X");
                Dialogs.Press(screen, Keys.Enter);
                Assert.Equal(3, lst[0].GdSum);
                Assert.Equal("数量：3", Find<Label>(screen, "labSum").Text);

                // Esc leaves the editor without a change and the screen stays open.
                Dialogs.Press(screen, Keys.Home);
                Dialogs.Type(screen, "9");
                Dialogs.Press(screen, Keys.Escape);
                // The 9 typed before Esc is dropped, so the quantity stays 3.
                Assert.Equal(3, lst[0].GdSum);
                Assert.False(screen.IsDisposed);
            }
        }

        [Fact]
        public void MainMenuTabsSwitchPagesAndEscAsksToLeave()
        {
            using (FrmMain main = new FrmMain())
            {
                main.Show();
                Control stock = Find<Control>(main, "tp_stock");
                Control manager = Find<Control>(main, "tp_manager");
                Assert.True(stock.Visible);

                // Tapping a tab button shows its page and hides the other one.
                Dialogs.Tap(Find<Control>(main, "tb_manager"));
                Assert.True(manager.Visible);
                Assert.False(stock.Visible);
                Dialogs.Tap(Find<Control>(main, "tb_stock"));
                Assert.True(stock.Visible);

                // The first Esc is answered No and the menu stays; the second is answered Yes and
                // the menu closes.
                using (Dialogs d = Dialogs.Answer(DialogResult.No, DialogResult.Yes))
                {
                    Dialogs.Press(main, Keys.Escape);
                    Assert.Contains("是否退出系统", d.All);
                    Assert.False(main.IsDisposed);
                    Dialogs.Press(main, Keys.Escape);
                    Assert.True(main.IsDisposed);
                }
            }
        }

        [Fact]
        public void MainMenuIndicatorsFollowTheDevice()
        {
            // The skin is captured first so the indicator images are compared with the skin in
            // use.
            Skin skin = SkinOption.Instance.SkinDefault;
            // Readings are battery, ac and signal. As the assertions trace, on battery 95, 60, 40
            // and 20 give four, three, two and one bars, while signal 5, 3, 2 and 0 give four,
            // two, one and no bars.
            WriteDevice(95, 0, 5);
            using (FrmMain main = new FrmMain())
            using (Dialogs d = Dialogs.Answer())
            {
                main.Show();
                PictureBox battery = Find<PictureBox>(main, "picBatteries");
                PictureBox signal = Find<PictureBox>(main, "picgprs");
                // The screen picks up the file on its own schedule, so each check polls for up to
                // 5000 ms.
                Assert.True(Dialogs.WaitFor(() => SameImage(skin.B_Batter4(), battery.Image), 5000));
                Assert.True(Dialogs.WaitFor(() => SameImage(skin.B_Signal4(), signal.Image), 5000));

                WriteDevice(20, 0, 0);
                Assert.True(Dialogs.WaitFor(() => SameImage(skin.B_Batter1(), battery.Image), 5000));
                Assert.True(Dialogs.WaitFor(() => SameImage(skin.B_Signal0(), signal.Image), 5000));

                // On battery more charge never shows fewer bars; signal level 2 shows one bar.
                WriteDevice(60, 0, 2);
                Assert.True(Dialogs.WaitFor(() => SameImage(skin.B_Batter3(), battery.Image), 5000));
                Assert.True(Dialogs.WaitFor(() => SameImage(skin.B_Signal1(), signal.Image), 5000));
                WriteDevice(40, 0, 2);
                Assert.True(Dialogs.WaitFor(() => SameImage(skin.B_Batter2(), battery.Image), 5000));

                // On the charger: the charging step, then charging finished once full.
                WriteDevice(60, 1, 3);
                Assert.True(Dialogs.WaitFor(() => SameImage(skin.B_Batter3(), battery.Image), 5000));
                Assert.True(Dialogs.WaitFor(() => SameImage(skin.B_Signal2(), signal.Image), 5000));
                WriteDevice(100, 1, 3);
                Assert.True(Dialogs.WaitFor(() => d.All.Contains("充电完成!"), 5000));
                // Once the box has been seen, the full-battery image is expected to be in place
                // already, so no waiting is needed.
                Assert.True(SameImage(skin.B_Batter4(), battery.Image));
                main.Close();
            }
        }

        [Fact]
        public void ScanTriggerTakesTheNextBarcodeIntoTheShelfScreen()
        {
            Configuration.Instance.GetParams<ConfigureParam>().DelayDay = "2";
            // The scan file holds two queued barcodes, and a scan takes only the first.
            File.WriteAllLines(DeviceStandIn.ScanFile, new string[] { "20090731", "A2" });
            tc_Pand order = new tc_Pand();
            order.Refno = "PD001";
            using (Dialogs d = Dialogs.Answer())
            using (FrmpandShelf screen = new FrmpandShelf(order))
            {
                screen.Show();
                Application.DoEvents();
                // F20 acts as the scan trigger. Of "20090731" the shelf box keeps "200907"; no
                // such shelf exists, and the used line is removed from the file, leaving only
                // "A2".
                Dialogs.Press(screen, Keys.F20);
                Assert.Equal("200907", Find<TextBox>(screen, "txtShelf").Text);
                Assert.Contains("找不到该货架", d.All);
                Assert.Equal(new string[] { "A2" }, File.ReadAllLines(DeviceStandIn.ScanFile));
                screen.Close();
            }
        }

        [Fact]
        public void ProgressDialogRunsWorkThenCompletionAndShowsErrors()
        {
            List<string> order = new List<string>();
            using (Dialogs d = Dialogs.Answer(DialogResult.Yes))
            {
                // The work runs, then the completion. The work's own Yes/No box is answered Yes,
                // so order records "Yes" and then "done". ShowMessage, set in the completion, is
                // then shown as a box.
                AsyncExecute.Show("T", "M", exe =>
                {
                    exe.SetMessage("working");
                    // The work may ask the user itself.
                    order.Add(MessageBox.Show("ask", "Q", MessageBoxButtons.YesNo).ToString());
                }, () =>
                {
                    order.Add("done");
                    AsyncExecute.ShowMessage = "finished";
                }, false, true, 3);
                Assert.Equal(new string[] { "Yes", "done" }, order.ToArray());
                Assert.Contains("finished", d.All);

                // When the work throws a ControlException, its message is shown and the completion
                // never runs.
                AsyncExecute.Show("T", "M", exe => { throw new ControlException("用户名或密码错误!", AlarmIcon.Error); },
                    () => order.Add("skipped"));
                Assert.Contains("用户名或密码错误!", d.All);
                Assert.DoesNotContain("skipped", order);
            }
        }

        /// <summary>
        /// Two goods, A1 and B2, with the same style and name.
        /// </summary>
        private static List<goods> Goods()
        {
            List<goods> lst = new List<goods>();
            foreach (string code in new string[] { "A1", "B2" })
            {
                goods g = new goods();
                g.BarCode = code;
                g.StyleNo = "S1";
                g.GoodsName = "衬衫";
                lst.Add(g);
            }
            return lst;
        }

        private static void WriteDevice(int battery, int ac, int signal)
        {
            // Writes the power file as key=value lines. ac is 1 on the charger and 0 on battery.
            File.WriteAllLines(DeviceStandIn.PowerFile, new string[] { "battery=" + battery, "ac=" + ac, "signal=" + signal });
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants and takes the first match. If no control has that name,
            // indexing throws and the test fails.
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>The bottom caption of screen showing text.</summary>
        private static LinkButtonEx Caption(Control root, string text)
        {
            // Depth-first over the child controls. It returns the first LinkButtonEx whose
            // TextMessage equals text, or null when there is none.
            foreach (Control c in root.Controls)
            {
                LinkButtonEx link = c as LinkButtonEx;
                if (link != null && link.TextMessage == text)
                    return link;
                LinkButtonEx inner = Caption(c, text);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        private static bool SameImage(Image expected, Image actual)
        {
            // expected must be a Bitmap or the cast throws. A non-bitmap actual image or a
            // different size counts as a mismatch before any pixel is read.
            Bitmap a = (Bitmap)expected;
            Bitmap b = actual as Bitmap;
            if (b == null || a.Size != b.Size)
                return false;
            for (int x = 0; x < a.Width; x++)
                for (int y = 0; y < a.Height; y++)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
            return true;
        }
    }
}
