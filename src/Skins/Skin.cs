using System;
using System.Collections.Generic;
using System.Drawing;
using Zenbenia.ControlEx.Configure;

namespace Zenbenia.Skins
{
    public delegate void RefreshUIHandler(Skin skin);

    /// <summary>
    /// A theme. The art is missing, so every image is a blank placeholder drawn in the skin's
    /// colour, sized for the control that shows it. Each call returns a new image, because the
    /// screens dispose the ones they were given.
    /// </summary>
    public class Skin
    {
        private string name;
        private string description;
        private Color color;

        internal Skin(string name, string description, Color color)
        {
            this.name = name;
            this.description = description;
            this.color = color;
        }

        internal string Name
        {
            get { return name; }
        }

        internal string Description
        {
            get { return description; }
        }

        #region 电池和信号 (FrmMain, 44x31)

        public Image B_Batter0() { return Battery(0); }
        public Image B_Batter1() { return Battery(1); }
        public Image B_Batter2() { return Battery(2); }
        public Image B_Batter3() { return Battery(3); }
        public Image B_Batter4() { return Battery(4); }

        public Image B_Signal0() { return Signal(0); }
        public Image B_Signal1() { return Signal(1); }
        public Image B_Signal2() { return Signal(2); }
        public Image B_Signal3() { return Signal(3); }
        public Image B_Signal4() { return Signal(4); }

        #endregion

        #region 按钮 (bottom bars, 80x28)

        public Image B_SButton1() { return Button(80, 28, Dark); }
        public Image B_SButton2() { return Button(80, 28, Dark); }
        public Image B_MiddleBottom() { return Button(80, 28, color); }

        #endregion

        #region 主菜单 (FrmMain: pages 240x289, tab buttons 120x31)

        public Image POS_Menu_Stock() { return Page(240, 289, 0, true); }
        public Image POS_Menu_Manager() { return Page(240, 289, 1, true); }
        public Image POS_MenuButton_Stock() { return Tab("库存", false); }
        public Image POS_MenuButton_StockFocus() { return Tab("库存", true); }
        public Image POS_MenuButton_Manager() { return Tab("管理", false); }
        public Image POS_MenuButton_ManagerFocus() { return Tab("管理", true); }

        #endregion

        #region 登录 (FrmLogin)

        /// <summary>The login background, with the captions of the user and password boxes.</summary>
        public Image POS_Login()
        {
            Image bmp = Page(240, 288, 0, true);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("Tahoma", 10F, FontStyle.Regular))
            using (Brush text = new SolidBrush(Dark))
            {
                g.DrawString("用户", font, text, 14, 212);
                g.DrawString("密码", font, text, 14, 245);
            }
            return bmp;
        }
        public Image POS_LoginMsg() { return Frame(200, 29); }
        public Image POS_LoginVersion() { return Frame(90, 25); }
        public Image POS_LoginBottom() { return Button(240, 32, color); }

        #endregion

        /// <summary>FrmPandMenu's content panel, 240x266.</summary>
        public Image POS_SM_PanDian() { return Page(240, 266, 2, false); }

        /// <summary>The preview in the configuration screen, 189x177: a small screen.</summary>
        public Image Demo()
        {
            Bitmap bmp = Blank(189, 177, Light);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush main = new SolidBrush(color))
            using (Brush dark = new SolidBrush(Dark))
            {
                g.FillRectangle(main, 0, 0, 189, 22);
                g.FillRectangle(main, 0, 155, 189, 22);
                for (int i = 0; i < 4; i++)
                    g.FillRectangle(dark, 20 + (i % 2) * 85, 50 + (i / 2) * 50, 64, 22);
            }
            return bmp;
        }

        #region 画图

        private Color Light
        {
            get { return Mix(color, Color.White, 0.75); }
        }

        private Color Dark
        {
            get { return Mix(color, Color.Black, 0.35); }
        }

        private static Color Mix(Color a, Color b, double part)
        {
            return Color.FromArgb(
                (int)(a.R + (b.R - a.R) * part),
                (int)(a.G + (b.G - a.G) * part),
                (int)(a.B + (b.B - a.B) * part));
        }

        private static Bitmap Blank(int width, int height, Color back)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(back);
            return bmp;
        }

        /// <summary>A battery with 0 to 4 bars.</summary>
        private Image Battery(int bars)
        {
            Bitmap bmp = Blank(44, 31, color);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.DrawRectangle(Pens.White, 6, 8, 29, 14);
                g.FillRectangle(Brushes.White, 36, 12, 3, 7);
                for (int i = 0; i < bars; i++)
                    g.FillRectangle(Brushes.White, 9 + i * 6, 11, 5, 9);
            }
            return bmp;
        }

        /// <summary>Four signal bars of rising height, the first few filled.</summary>
        private Image Signal(int bars)
        {
            Bitmap bmp = Blank(44, 31, color);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                for (int i = 0; i < 4; i++)
                {
                    int h = 6 + i * 5;
                    Rectangle r = new Rectangle(8 + i * 8, 26 - h, 5, h);
                    if (i < bars)
                        g.FillRectangle(Brushes.White, r);
                    else
                        g.DrawRectangle(Pens.White, r);
                }
                if (bars == 0)
                    g.DrawLine(Pens.White, 8, 6, 36, 26);
            }
            return bmp;
        }

        private Image Button(int width, int height, Color back)
        {
            Bitmap bmp = Blank(width, height, back);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen edge = new Pen(Light))
                g.DrawRectangle(edge, 1, 1, width - 3, height - 3);
            return bmp;
        }

        private Image Frame(int width, int height)
        {
            Bitmap bmp = Blank(width, height, Light);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Pen edge = new Pen(color))
                g.DrawRectangle(edge, 0, 0, width - 1, height - 1);
            return bmp;
        }

        /// <summary>A screen background: light, with a line, and a band in the skin's colour at the top.</summary>
        private Image Page(int width, int height, int kind, bool band)
        {
            Bitmap bmp = Blank(width, height, Light);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush main = new SolidBrush(color))
            using (Pen dark = new Pen(Dark))
            {
                if (band)
                    g.FillRectangle(main, 0, 0, width, 31);
                g.DrawLine(dark, 10, 60 + kind * 10, width - 10, 60 + kind * 10);
            }
            return bmp;
        }

        private Image Tab(string caption, bool focus)
        {
            Bitmap bmp = Blank(120, 31, focus ? color : Dark);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("Tahoma", 10F, FontStyle.Regular))
            using (Pen edge = new Pen(Light))
            {
                if (focus)
                    g.DrawRectangle(edge, 1, 1, 117, 28);
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(caption, font, Brushes.White, new RectangleF(0, 0, 120, 31), format);
            }
            return bmp;
        }

        #endregion
    }

    public class SkinItems
    {
        public string SkinName { get; set; }
        public string SkinDescription { get; set; }
    }

    /// <summary>
    /// The skin in use. SetSkin changes it and Apply tells the open screens to redraw with it.
    /// </summary>
    public class SkinOption
    {
        private static SkinOption _instance;
        private Skin skin;

        public static SkinOption Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SkinOption();
                return _instance;
            }
        }

        public event RefreshUIHandler RefreshUI;

        /// <summary>The skin in use; at start, the default kept in the settings.</summary>
        public Skin SkinDefault
        {
            get
            {
                if (skin == null)
                    skin = SkinRead.CreateInstance(SkinRead.DefaultSkin());
                return skin;
            }
        }

        public List<SkinItems> SkinItem()
        {
            List<SkinItems> items = new List<SkinItems>();
            foreach (Skin s in SkinRead.Skins)
            {
                SkinItems item = new SkinItems();
                item.SkinName = s.Name;
                item.SkinDescription = s.Description;
                items.Add(item);
            }
            return items;
        }

        public void SetSkin(Skin skin)
        {
            this.skin = skin;
        }

        /// <summary>Redraws the open screens with the skin in use.</summary>
        public void Apply()
        {
            if (RefreshUI != null)
                RefreshUI(SkinDefault);
        }
    }

    public static class SkinRead
    {
        /// <summary>The skins. The first is the default until another is saved.</summary>
        internal static readonly Skin[] Skins = new Skin[]
        {
            new Skin("Blue", "海蓝", Color.FromArgb(40, 90, 160)),
            new Skin("Green", "青绿", Color.FromArgb(30, 130, 80)),
            new Skin("Orange", "橙色", Color.FromArgb(220, 110, 20))
        };

        /// <summary>Makes name the default skin; Configure.SaveConfig keeps it.</summary>
        public static void SetDefaultSkin(string skinName)
        {
            Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().DefaultSkin = skinName;
        }

        /// <summary>The name of the default skin kept in the settings, or of the first skin.</summary>
        public static string DefaultSkin()
        {
            string name = Zenbenia.ControlEx.Configure.Configure.Instance.GetParams<ConfigureParam>().DefaultSkin;
            foreach (Skin s in Skins)
                if (s.Name == name)
                    return name;
            return Skins[0].Name;
        }

        /// <summary>The skin of that name; an unknown name gives the first skin.</summary>
        public static Skin CreateInstance(string skinName)
        {
            foreach (Skin s in Skins)
                if (s.Name == skinName)
                    return s;
            return Skins[0];
        }
    }
}

namespace Zenbenia.Skins.Win32
{
}
