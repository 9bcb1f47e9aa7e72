/*
 * These xUnit tests drive the login and main screens against a TestServer, each starting from a
 * deleted settings file and a deleted pos.sdf. The constructor clears both files and Dispose
 * restores the earlier settings. SetUp points the saved settings at the server and downloads the
 * base data, so that StartLogin and LogIn can start at the login screen. Keys and taps go through
 * Dialogs, which also answers the boxes that open and records their texts. The assertions then
 * check those texts, the settings file and rows queried from the SqlCe database.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zenbenia.Business;
using Zenbenia.ControlEx.Configure;
using Zenbenia.DAL;
using Zenbenia.POS.Configure;
using Zenbenia.Skins;
using Configuration = Zenbenia.ControlEx.Configure.Configure;

namespace Zenbenia.POS.Tests
{
    /// <summary>
    /// Start, log in and base data through FrmLogin and FrmMain, against the server replacement,
    /// each from a new pos.sdf and no settings file.
    /// </summary>
    public class StartJobTests : IDisposable
    {
        /// <summary>
        /// The database sits in the settings file's folder, and each test removes it so that the
        /// program builds a new one.
        /// </summary>
        private static readonly string DbFile = Path.Combine(Path.GetDirectoryName(Configuration.FileName), "pos.sdf");
        /// <summary>
        /// Holds the settings bytes that existed before the test, or null when there was no file;
        /// Dispose writes them back.
        /// </summary>
        private readonly byte[] savedConfig;

        public StartJobTests()
        {
            // The file must be read before the delete on the next line, or its contents are lost.
            savedConfig = File.Exists(Configuration.FileName) ? File.ReadAllBytes(Configuration.FileName) : null;
            File.Delete(Configuration.FileName);
            File.Delete(DbFile);
            // This runs after both deletes, so it finds neither file.
            Configuration.Initialize(new ConfigureParam());
        }

        public void Dispose()
        {
            File.Delete(Configuration.FileName);
            File.Delete(DbFile);
            if (savedConfig != null)
                File.WriteAllBytes(Configuration.FileName, savedConfig);
            // Reinitializes after the restore, so the next test starts from the restored settings;
            // the skin is reset as well.
            Configuration.Initialize(new ConfigureParam());
            SkinOption.Instance.SetSkin(null);
        }

        /// <summary>A device set up for s: its settings saved and the base data downloaded.</summary>
        private static void SetUp(TestServer s, bool checkUpdate)
        {
            // These edits reach the settings file only through SaveConfig below, which must run
            // before the download that uses the server URL.
            ConfigureParam param = Configuration.Instance.GetParams<ConfigureParam>();
            param.WebURL = s.Url;
            param.IsLoginCheckUpdate = checkUpdate;
            Configuration.Instance.SaveConfig();
            new Download().InitializeData(false);
        }

        /// <summary>The login screen, shown and past its start.</summary>
        private static FrmLogin StartLogin()
        {
            FrmLogin login = new FrmLogin();
            login.Show();
            // The condition never holds, so this simply pumps messages for 300 ms while the form
            // starts; the false result is ignored.
            Dialogs.WaitFor(() => false, 300);
            // Send targets the focused control, so the user box needs the focus before any typing.
            Find<Control>(login, "txtUserName").Focus();
            return login;
        }

        private static void LogIn(FrmLogin login, string user, string password)
        {
            Dialogs.Type(login, user);
            Dialogs.Press(login, Keys.Enter);
            // The password is cleared so that an earlier attempt's characters don't stay in front
            // of the new ones.
            Find<Control>(login, "txtPassword").Text = "";
            Dialogs.Type(login, password);
            Dialogs.Press(login, Keys.Enter);
        }

        private static int Count(string table)
        {
            // The table name is joined into the SQL text; these tests pass only the literal names
            // sys_user and tc_sku.
            return Convert.ToInt32(DalFactory.SqlCeDAL().ExecuteScalar("select count(*) from " + table));
        }

        [Fact]
        public void FirstStartAsksForTheServerThenDownloadsTheBaseData()
        {
            using (TestServer s = new TestServer())
            {
                Dialogs d = null;
                // Polls every 30 ms for the visible configuration screen that a first start opens.
                System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer();
                watch.Interval = 30;
                watch.Tick += delegate
                {
                    FrmConfig config = null;
                    foreach (Form f in Application.OpenForms)
                        if (f is FrmConfig && f.Visible)
                            config = (FrmConfig)f;
                    if (config == null)
                        return;
                    watch.Stop();
                    // Dialogs is created here, after the configuration screen is open, so that
                    // screen is already in its seen list and isn't answered itself; the boxes
                    // after it get Yes, then OK.
                    d = Dialogs.Answer(DialogResult.Yes, DialogResult.OK);
                    Find<TextBox>(config, "txtURL").Text = s.Url;
                    Dialogs.Press(config, Keys.F4);
                };
                watch.Start();
                using (FrmLogin login = new FrmLogin())
                {
                    login.Show();
                    // Waits up to 10 s for the timer to have set up d and for the start to finish.
                    Assert.True(Dialogs.WaitFor(() => d != null && Login.IsInit(), 10000));
                    // Disposing only stops the timer, so the texts recorded in d stay readable.
                    d.Dispose();
                    watch.Dispose();
                    Assert.Contains("保存配置文件成功!", d.All);
                    Assert.Contains("<WebURL>" + s.Url + "</WebURL>", File.ReadAllText(Configuration.FileName));
                    Assert.Equal("6903003010002", DalFactory.SqlCeDAL().ExecuteScalar("select barcode from tc_sku where sku = @p0", "C3003-01-L"));

                    // Started: Esc now leaves the program.
                    Dialogs.Press(login, Keys.Escape);
                    Assert.True(login.IsDisposed);
                }
            }
        }

        [Fact]
        public void StartThatFailsSaysSoAndCloses()
        {
            // Without its schema file the program can't make a new pos.sdf.
            string schema = Path.Combine(Path.GetDirectoryName(DbFile), "schema.sql");
            // The finally block moves the file back, even when an assertion fails.
            File.Move(schema, schema + ".away");
            try
            {
                // Given no answers, every box that opens is closed with Cancel.
                using (Dialogs d = Dialogs.Answer())
                using (FrmLogin login = new FrmLogin())
                {
                    login.Show();
                    Assert.True(Dialogs.WaitFor(() => login.IsDisposed, 5000));
                    Assert.Contains("系统初始化失败!", d.All);
                }
            }
            finally
            {
                File.Move(schema + ".away", schema);
            }
        }

        [Fact]
        public void LogInWithKeysReachesTheMainMenu()
        {
            using (TestServer s = new TestServer())
            {
                SetUp(s, false);
                using (FrmLogin login = StartLogin())
                using (Dialogs d = Dialogs.Answer())
                {
                    // Enter in the empty user box goes to the password, Enter there logs in.
                    Dialogs.Press(login, Keys.Enter);
                    Dialogs.Press(login, Keys.Enter);
                    Assert.Contains("请输入用户名", d.All);

                    // The right user with a wrong password must fail and must not open the main
                    // screen.
                    LogIn(login, "001", "9");
                    Assert.Contains("用户名或密码错误!", d.All);
                    Assert.DoesNotContain("主界面", d.All);

                    // An empty user types nothing, so the user box keeps "001" from the last
                    // attempt, as the UserID check below confirms.
                    LogIn(login, "", "123");
                    Assert.Contains("验证 [成功]", d.All);
                    Assert.Contains("主界面", d.All);
                    Assert.Equal("001", Login.UserID);
                    Assert.Equal("张三", Login.UserName);
                    Assert.Contains("<RecentlyLoginedUserID>001</RecentlyLoginedUserID>", File.ReadAllText(Configuration.FileName));
                    Assert.Equal("", Find<Control>(login, "txtPassword").Text);
                    login.Close();
                }
            }
        }

        [Fact]
        public void LogInOffersTheBaseDataWaitingOnTheServer()
        {
            using (TestServer s = new TestServer())
            {
                SetUp(s, true);
                // The device's users are older than the server's.
                DalFactory.SqlCeDAL().Execute("update tc_tableversion set version = 0 where table_name = @p0", "sys_user");
                DalFactory.SqlCeDAL().Execute("delete from sys_user");
                using (FrmLogin login = StartLogin())
                using (Dialogs d = Dialogs.Answer(DialogResult.OK, DialogResult.Yes))
                {
                    LogIn(login, "001", "123");
                    login.Close();
                    Assert.Contains("服务器有新的文件下载", d.All);
                    Assert.Contains("主界面", d.All);
                }
                // The three users come from the TestServer's data.
                Assert.Equal(3, Count("sys_user"));
                Assert.True(new Download().CheckWaitingUpdate("sys_user"));
            }
        }

        [Fact]
        public void DownloadOnTheManagementPageDownloadsAgain()
        {
            using (TestServer s = new TestServer())
            {
                SetUp(s, false);
                // With tc_sku empty, the row count shows whether a download ran.
                DalFactory.SqlCeDAL().Execute("delete from tc_sku");
                using (FrmMain main = new FrmMain())
                using (Dialogs d = Dialogs.Answer(DialogResult.No, DialogResult.Yes))
                {
                    main.Show();
                    Dialogs.Tap(Find<Control>(main, "tb_manager"));
                    Control down = Find<Control>(main, "btnDown");
                    // The first confirmation is answered No, so the table stays empty; the second
                    // tap gets Yes and downloads.
                    Dialogs.Tap(down);
                    Assert.Contains("是否下载基础数据?", d.All);
                    Assert.Equal(0, Count("tc_sku"));

                    Dialogs.Tap(down);
                    Assert.True(Count("tc_sku") > 0);
                    Assert.Equal("6903003010002", DalFactory.SqlCeDAL().ExecuteScalar("select barcode from tc_sku where sku = @p0", "C3003-01-L"));
                    // The keys still reach the menu once the boxes are gone.
                    Assert.True(main.ContainsFocus);
                    main.Close();
                }
            }
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all nested controls. With no match, indexing [0] throws; with a control of
            // another type, the cast throws.
            return (T)root.Controls.Find(name, true)[0];
        }
    }
}
