using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using Zenbenia.Business;
using Zenbenia.ControlEx.Configure;
using Zenbenia.POS;

namespace Zenbenia.DAL.Update
{
    public enum UpdateOption { Check, Update, UpdateConfig }

    /// <summary>
    /// The program update: Update downloads a newer version from the server into update\ beside
    /// the program and leaves the marker update.success; Check (at the next start) copies it over
    /// the program and starts it again; UpdateConfig fetches this terminal's settings.
    /// </summary>
    public static class UpdateModule
    {
        private static string ProgramFolder
        {
            get { return Path.GetDirectoryName(typeof(UpdateModule).Assembly.Location); }
        }

        private static string UpdateFolder
        {
            get { return Path.Combine(ProgramFolder, "update"); }
        }

        public static void Start(UpdateOption option)
        {
            switch (option)
            {
                case UpdateOption.Check:
                    Check();
                    break;
                case UpdateOption.Update:
                    Update();
                    break;
                case UpdateOption.UpdateConfig:
                    UpdateConfig();
                    break;
            }
        }

        private static void Update()
        {
            Version current = typeof(UpdateModule).Assembly.GetName().Version;
            Version offered;
            try
            {
                spWebService ws = new spWebService();
                offered = new Version(ws.Call("GetUpdateVersion"));
                if (offered <= current)
                {
                    MessageDialog.Instance.ShowInfoDialog("更新检查", "当前已是最新版本(" + current + ")");
                    return;
                }

                // A download left from before is dropped; the marker is written last, so a
                // broken download is never applied.
                if (Directory.Exists(UpdateFolder))
                    Directory.Delete(UpdateFolder, true);
                Directory.CreateDirectory(UpdateFolder);
                DataSet files = ws.CallDataSet("GetUpdateFiles");
                if (files.Tables.Count > 0)
                {
                    foreach (DataRow row in files.Tables[0].Rows)
                    {
                        string name = row["FileName"].ToString();
                        File.WriteAllBytes(Path.Combine(UpdateFolder, name), Convert.FromBase64String(ws.Call("GetUpdateFile", "fileName", name)));
                    }
                }
                File.WriteAllText(Path.Combine(UpdateFolder, "update.success"), offered.ToString());
            }
            catch (WebException ex)
            {
                MessageDialog.Instance.ShowErrorsDialog("更新检查", "无法连接服务器,请检查网络和服务器地址\n" + ex.Message);
                return;
            }
            MessageDialog.Instance.ShowInfoDialog("更新检查", "新版本(" + offered + ")已下载,请重新启动程序完成更新");
        }

        private static void Check()
        {
            foreach (string file in Directory.GetFiles(UpdateFolder))
            {
                string name = Path.GetFileName(file);
                if (name == "update.success")
                    continue;
                // The running program's files are replaced, not written over in place.
                string target = Path.Combine(ProgramFolder, name);
                if (File.Exists(target))
                    File.Delete(target);
                File.Copy(file, target);
            }
            Directory.Delete(UpdateFolder, true);

            // Started again only when this process is the program itself (not a host that loaded it).
            Assembly program = typeof(UpdateModule).Assembly;
            if (Assembly.GetEntryAssembly() == program)
            {
                ProcessStartInfo info;
                if (Type.GetType("Mono.Runtime") != null)
                    info = new ProcessStartInfo("mono", "\"" + program.Location + "\"");
                else
                    info = new ProcessStartInfo(program.Location);
                info.UseShellExecute = false;
                Process.Start(info);
            }
        }

        private static void UpdateConfig()
        {
            DataSet ds;
            try
            {
                // The server knows the terminal by its device name.
                ds = new spWebService().CallDataSet("GetTerminalConfig", "terminalId", Environment.MachineName);
            }
            catch (WebException ex)
            {
                MessageDialog.Instance.ShowErrorsDialog("更新设置", "无法连接服务器,请检查网络和服务器地址\n" + ex.Message);
                return;
            }
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                MessageDialog.Instance.ShowErrorsDialog("更新设置", "服务器上没有本终端的设置");
                return;
            }
            DataRow row = ds.Tables[0].Rows[0];
            ConfigureParam param = Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>();
            param.ShopID = row["ShopID"].ToString();
            param.ShopName = row["ShopName"].ToString();
            param.IsLoginCheckUpdate = bool.Parse(row["IsLoginCheckUpdate"].ToString());
            if (Zenbenia.ControlEx.Configure.Configure.Instance.SaveConfig())
                MessageDialog.Instance.ShowInfoDialog("更新设置", "设置已更新\n店铺: " + param.ShopID + " " + param.ShopName);
            else
                MessageDialog.Instance.ShowErrorsDialog("更新设置", "保存配置文件失败!");
        }
    }
}
