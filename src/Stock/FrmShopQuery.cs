/*
 * Shows a table of shops in a grid and lets the user pick one from the keyboard: Enter copies the
 * current row's first two cells into Shopid and Shopname and closes the form, Esc closes it
 * without picking. IsTrue records whether a pick succeeded.
 */
using System.Data;
using System.Windows.Forms;
using Zenbenia.ControlEx;

namespace Zenbenia.POS.Stock
{
	/// <summary>
	/// 门店查询
	/// </summary>
	public partial class FrmShopQuery : System.Windows.Forms.Form
	{
		#region Private Member
		//门店编号
		private string shopid;
		//门店名称
		private string shopname;
		//判断是否选择了要查询的门店
		public bool IsTrue=false;
        #endregion

        #region public Properties
        //门店名称
        public string Shopname
        { get {	return shopname; } set { shopname = value; } }

        //门店编号
        public string Shopid
        { get {	return shopid; } set { shopid = value; } }
        #endregion

        #region 构造方法
        public FrmShopQuery(DataTable dt)
		{
            InitializeComponent();
            // The table is bound as soon as the controls exist, so the grid is filled before the
            // form is shown.
            BindData(dt);
       }
        #endregion

        #region Private Method
        //绑定数据
        private void BindData(DataTable dt)
		{
			bindingSourceEx.DataSource = dt;
            bindingSourceEx.ResetBindings(true);
		}

		//选择门店
		private void GetShop()
		{			
            try
			{
                // Column 1 is read as the name and column 0 as the id, following the order in
                // which the grid's column styles are added. If either read throws, the empty catch
                // leaves IsTrue false.
                Shopname = dataGridEx1[dataGridEx1.CurrentRowIndex, 1].ToString();
                Shopid = dataGridEx1[dataGridEx1.CurrentRowIndex, 0].ToString();
				this.IsTrue=true;
			}			
			catch
			{
			}
			// The form closes whether or not a shop was picked.
			this.Close();
		}
		#endregion

		#region frmShopQuery的事件
	
		private void frmShopQuery_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{			
			// 27 is Esc and 13 is Enter; other keys are ignored.
			switch(e.KeyValue)
			{
				case 27:
					this.Close();
					break;
				case 13:					
					GetShop();
					break;		
			}		
		}
		#endregion
    }
}
