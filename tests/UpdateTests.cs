/*
 * Tests UpdateModule's three modes against a TestServer: Update downloads a newer program into the
 * update folder, Check copies waiting files over the program, and UpdateConfig fetches shop
 * settings. RunUpdate points the settings at a server and collects what the message boxes said.
 * Tests that change files restore them in finally blocks, because the program folder and the
 * server's offer folder are shared with the test run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zenbenia.ControlEx.Configure;
using Zenbenia.DAL.Update;
using Settings = Zenbenia.ControlEx.Configure.Configure;

namespace Zenbenia.POS.Tests
{
    /// <summary>
    /// The program update. The program folder and the server's offer/ folder are both the test
    /// output folder; each test puts back what it changes there.
    /// </summary>
    public class UpdateTests
    {
        /// <summary>
        /// The program folder is where the assembly holding UpdateModule lives. Downloads go into
        /// its update subfolder.
        /// </summary>
        private static readonly string Folder = Path.GetDirectoryName(typeof(UpdateModule).Assembly.Location);
        private static readonly string UpdateDir = Path.Combine(Folder, "update");
        private static readonly string Offer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "offer");

        private static ConfigureParam Param
        {
            get { return Settings.Instance.GetParams<ConfigureParam>(); }
        }

        /// <summary>
        /// Points WebURL at url, answers every box with OK, and returns the text of all the boxes
        /// shown.
        /// </summary>
        private static string RunUpdate(string url)
        {
            Param.WebURL = url;
            using (Dialogs d = Dialogs.Answer(DialogResult.OK))
            {
                UpdateModule.Start(UpdateOption.Update);
                return d.All;
            }
        }

        [Fact]
        public void UpdateDownloadsANewerVersionAndLeavesTheMarker()
        {
            string version = File.ReadAllText(Path.Combine(Offer, "version.txt"));
            try
            {
                File.WriteAllText(Path.Combine(Offer, "version.txt"), "99.0.0.0");
                File.WriteAllBytes(Path.Combine(Offer, "update-test.bin"), new byte[] { 0, 1, 2, 255 });
                using (TestServer s = new TestServer())
                    Assert.Contains("新版本(99.0.0.0)已下载", RunUpdate(s.Url));
                Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes(Path.Combine(UpdateDir, "update-test.bin")));
                Assert.True(File.Exists(Path.Combine(UpdateDir, "update.success")));
                // The downloaded files and the update.success marker are expected in the update
                // folder, but version.txt is not copied there.
                Assert.False(File.Exists(Path.Combine(UpdateDir, "version.txt")));
            }
            finally
            {
                File.WriteAllText(Path.Combine(Offer, "version.txt"), version);
                File.Delete(Path.Combine(Offer, "update-test.bin"));
                if (Directory.Exists(UpdateDir)) Directory.Delete(UpdateDir, true);
            }
        }

        [Fact]
        public void UpdateWithNothingNewerSaysUpToDate()
        {
            // With the offer's version.txt unchanged, nothing is newer, so no update folder is
            // created.
            using (TestServer s = new TestServer())
                Assert.Contains("当前已是最新版本", RunUpdate(s.Url));
            Assert.False(Directory.Exists(UpdateDir));
        }

        [Fact]
        public void UpdateReportsAnUnreachableServer()
        {
            string url;
            // The URL belongs to a server that is already disposed, so nothing listens there and
            // the update reports that it cannot connect.
            using (TestServer s = new TestServer())
                url = s.Url;
            Assert.Contains("无法连接服务器", RunUpdate(url));
            Assert.False(Directory.Exists(UpdateDir));
        }

        [Fact]
        public void CheckCopiesTheWaitingFilesOverTheProgramAndRemovesTheMarker()
        {
            string target = Path.Combine(Folder, "update-test.txt");
            try
            {
                // Simulates a finished download: a new copy of a file plus the update.success
                // marker in the update folder.
                Directory.CreateDirectory(UpdateDir);
                File.WriteAllText(target, "old");
                File.WriteAllText(Path.Combine(UpdateDir, "update-test.txt"), "new");
                File.WriteAllText(Path.Combine(UpdateDir, "update.success"), "99.0.0.0");

                // Check copies the waiting file over the program's copy and removes the update
                // folder. The marker is not copied into the program folder.
                UpdateModule.Start(UpdateOption.Check);

                Assert.Equal("new", File.ReadAllText(target));
                Assert.False(File.Exists(Path.Combine(Folder, "update.success")));
                Assert.False(Directory.Exists(UpdateDir));
            }
            finally
            {
                File.Delete(target);
                if (Directory.Exists(UpdateDir)) Directory.Delete(UpdateDir, true);
            }
        }

        [Fact]
        public void UpdateConfigBringsTheShopSettings()
        {
            // UpdateConfig writes the settings file and changes the in-memory values, so both the
            // file bytes and the three values are saved here and put back in finally.
            byte[] saved = File.Exists(Settings.FileName) ? File.ReadAllBytes(Settings.FileName) : null;
            string shopId = Param.ShopID, shopName = Param.ShopName;
            bool check = Param.IsLoginCheckUpdate;
            try
            {
                using (TestServer s = new TestServer())
                using (Dialogs d = Dialogs.Answer(DialogResult.OK))
                {
                    Param.WebURL = s.Url;
                    UpdateModule.Start(UpdateOption.UpdateConfig);
                    Assert.Contains("设置已更新", d.All);
                }
                // S01 and 南京路店 are the values the test server answers with; IsLoginCheckUpdate is
                // expected to come back true.
                Assert.Equal("S01", Param.ShopID);
                Assert.Equal("南京路店", Param.ShopName);
                Assert.True(Param.IsLoginCheckUpdate);
                Assert.Contains("<ShopID>S01</ShopID>", File.ReadAllText(Settings.FileName));
            }
            finally
            {
                Param.ShopID = shopId;
                Param.ShopName = shopName;
                Param.IsLoginCheckUpdate = check;
                if (saved == null) File.Delete(Settings.FileName);
                else File.WriteAllBytes(Settings.FileName, saved);
            }
        }
    }
}
