using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenbenia.Skins
{
    public delegate void RefreshUIHandler(Skin skin);

    public class Skin
    {
        public Image B_Batter0() { throw new NotImplementedException(); }
        public Image B_Batter1() { throw new NotImplementedException(); }
        public Image B_Batter2() { throw new NotImplementedException(); }
        public Image B_Batter3() { throw new NotImplementedException(); }
        public Image B_Batter4() { throw new NotImplementedException(); }
        public Image B_Signal0() { throw new NotImplementedException(); }
        public Image B_Signal1() { throw new NotImplementedException(); }
        public Image B_Signal2() { throw new NotImplementedException(); }
        public Image B_Signal3() { throw new NotImplementedException(); }
        public Image B_Signal4() { throw new NotImplementedException(); }
        public Image B_SButton1() { throw new NotImplementedException(); }
        public Image B_SButton2() { throw new NotImplementedException(); }
        public Image B_MiddleBottom() { throw new NotImplementedException(); }
        public Image POS_Menu_Stock() { throw new NotImplementedException(); }
        public Image POS_Menu_Manager() { throw new NotImplementedException(); }
        public Image POS_MenuButton_Stock() { throw new NotImplementedException(); }
        public Image POS_MenuButton_StockFocus() { throw new NotImplementedException(); }
        public Image POS_MenuButton_Manager() { throw new NotImplementedException(); }
        public Image POS_MenuButton_ManagerFocus() { throw new NotImplementedException(); }
        public Image POS_Login() { throw new NotImplementedException(); }
        public Image POS_LoginMsg() { throw new NotImplementedException(); }
        public Image POS_LoginVersion() { throw new NotImplementedException(); }
        public Image POS_LoginBottom() { throw new NotImplementedException(); }
        public Image POS_SM_PanDian() { throw new NotImplementedException(); }
        public Image Demo() { throw new NotImplementedException(); }
    }

    public class SkinItems
    {
        public string SkinName { get; set; }
        public string SkinDescription { get; set; }
    }

    public class SkinOption
    {
        public static SkinOption Instance { get { throw new NotImplementedException(); } }
        public event RefreshUIHandler RefreshUI;
        public Skin SkinDefault { get { throw new NotImplementedException(); } }
        public List<SkinItems> SkinItem() { throw new NotImplementedException(); }
        public void SetSkin(Skin skin) { throw new NotImplementedException(); }
        public void Apply() { throw new NotImplementedException(); }
    }

    public static class SkinRead
    {
        public static void SetDefaultSkin(string skinName) { throw new NotImplementedException(); }
        public static string DefaultSkin() { throw new NotImplementedException(); }
        public static Skin CreateInstance(string skinName) { throw new NotImplementedException(); }
    }
}

namespace Zenbenia.Skins.Win32
{
}
