/*
 * Collects stock-query conditions in a small modal dialog: a date range, a sheet-state index, and
 * choices for the sending warehouse, the receiving warehouse and the supplier. GetShop is the only
 * code that fills the warehouse and supplier boxes. It fetches a list online, shows it in
 * FrmShopQuery, and writes the chosen name into Text and the chosen ID into Tag. Callers read the
 * results through the read-only properties after ShowDialog returns. KeyPreview is on, so Enter
 * and Escape are handled at form level, and the OK button reuses the Enter path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

using Zenbenia.Entity;
using Zenbenia.Business;
using Zenbenia.ControlEx;

namespace Zenbenia.POS.Stock
{
	/// <summary>
	/// 查询条件
	/// </summary>
	public class FrmQuryCondition :Form
	{
		private System.ComponentModel.IContainer components;
		private ButtonEx btnExOK;
		private ButtonEx btnExCancel;
		private Label label1;
		private Label label2;
		private Label label3;
		private DateTimePicker dateTimeBegin;
		private DateTimePicker dateTimeEnd;
		private ComboBox comboBox1;
		private Label labSenStore;
		private TextboxEx txtExSendStore;
		private Label labReciveStore;
		private TextboxEx txtExReciveStore;
		private Label labProvide;
		private TextboxEx txtExProvide;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region 属性 ///////////////////////////////////////////////////
		/// <summary>
		/// 开始时间
		/// </summary>
		public DateTime BeginTime
		{
			get
			{
				return dateTimeBegin.Value;
			}
		}
		/// <summary>
		/// 结束时间
		/// </summary>
		public DateTime EndTime
		{
			get
			{
				return dateTimeEnd.Value;
			}
		}
		/// <summary>
		/// 单据状态
		/// </summary>
		public string SheetState
		{
			get
			{
				// The index is returned, not the item text; both constructors start it at 0.
				return comboBox1.SelectedIndex.ToString();
			}
		}
		/// <summary>
		/// 发货仓ID
		/// </summary>
		public string SendStore
		{
			get
			{
				// Tag stays null until a warehouse is picked: an unpicked box reads as empty, which
				// the server takes as any. The same holds for ReciveStore and Provide.
				return Convert.ToString(txtExSendStore.Tag);
			}
		}
		/// <summary>
		/// 接收仓ID
		/// </summary>
		public string ReciveStore
		{
			get
			{
				return Convert.ToString(txtExReciveStore.Tag);
			}
		}
		/// <summary>
		/// 供应商
		/// </summary>
		public string Provide
		{
			get
			{
				return Convert.ToString(txtExProvide.Tag);
			}
		}
		#endregion /////////////////////////////////////////////////////


		#region 事件 ///////////////////////////////////////////////////

		#region 日期变动 重置最大、最小日期 ///////////////////////////////////
		/// <summary>
		/// Wired to ValueChanged on both pickers so begin stays no later than end: begin's MaxDate
		/// becomes end's date at midnight and end's MinDate becomes begin's date at midnight. For
		/// example, an end of 15:30 on some day caps begin at 00:00 that day.
		/// </summary>
		private void dateTimeEnd_ValueChanged(object sender, System.EventArgs e)
		{
			this.dateTimeBegin.MaxDate=Convert.ToDateTime(this.dateTimeEnd.Value.ToShortDateString());
			this.dateTimeEnd.MinDate=Convert.ToDateTime(this.dateTimeBegin.Value.ToShortDateString());
		}
		#endregion ////////////////////////////////////////////////////////

		#region 键盘事件 /////////////////////////////////////////////////
		private void frmQuryCondition_KeyDown(object sender, KeyEventArgs e)
		{
			switch(e.KeyValue)
			{
				case 13://回车
					// Enter on a warehouse or supplier box opens the picker for it: type 2 fills the
					// sending box, type 1 the receiving box and type 0 the supplier box. Enter on
					// any other control tries to confirm.
					if(this.txtExSendStore.Focused)
						GetShop(2);
					else if(this.txtExReciveStore.Focused)
						GetShop(1);
					else if(this.txtExProvide.Focused)
						GetShop(0);
					else
					{
						// This confirms unless both Tags are equal and both texts match. When
						// neither warehouse has been picked, both Tags are null and both texts are
						// empty, so the dialog refuses.
						if(!Equals(this.txtExSendStore.Tag, this.txtExReciveStore.Tag) ||
							this.txtExSendStore.Text !=this.txtExReciveStore.Text)
						{
							this.DialogResult=DialogResult.OK;
							Close();
						}
						else
						{
							MessageBox.Show("发货仓和接收仓不能相同");
						}
					}
					break;
				// Escape closes with Cancel but leaves every field as it was, so the properties
				// still return the last picks.
				case 27://退出
					this.DialogResult=DialogResult.Cancel;
					Close();
					break;
			}
		}
		/// <summary>
		/// new KeyEventArgs(Keys.Enter) has KeyValue 13, so the call lands in case 13.
		/// </summary>
		private void btnExOK_Click(object sender, System.EventArgs e)
		{
			// The button has the focus, so this runs the Enter key's warehouse check.
			frmQuryCondition_KeyDown(sender, new KeyEventArgs(Keys.Enter));
		}
		#endregion ////////////////////////////////////////////////////////
        #endregion ///////////////////////////////////////////////////////
		#region 窗体创建
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.dateTimeBegin = new System.Windows.Forms.DateTimePicker();
			this.dateTimeEnd = new System.Windows.Forms.DateTimePicker();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.btnExCancel = new Zenbenia.ControlEx.ButtonEx();
			this.btnExOK = new Zenbenia.ControlEx.ButtonEx();
			this.labSenStore = new System.Windows.Forms.Label();
			this.txtExSendStore = new Zenbenia.ControlEx.TextboxEx();
			this.labReciveStore = new System.Windows.Forms.Label();
			this.txtExReciveStore = new Zenbenia.ControlEx.TextboxEx();
			this.labProvide = new System.Windows.Forms.Label();
			this.txtExProvide = new Zenbenia.ControlEx.TextboxEx();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(-2, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(49, 22);
			this.label1.Text = "日期：";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(128, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(18, 20);
			this.label2.Text = "--";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.label3.Location = new System.Drawing.Point(3, 123);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(78, 21);
			this.label3.Text = "单据状态：";
			// 
			// dateTimeBegin
			// 
			this.dateTimeBegin.CalendarFont = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.dateTimeBegin.CustomFormat = "yyyy-MM-dd";
			this.dateTimeBegin.Font = new System.Drawing.Font("Tahoma", 8.0F, System.Drawing.FontStyle.Regular);
			this.dateTimeBegin.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimeBegin.Location = new System.Drawing.Point(33, 9);
			this.dateTimeBegin.Name = "dateTimeBegin";
			this.dateTimeBegin.Size = new System.Drawing.Size(96, 20);
			this.dateTimeBegin.TabIndex = 17;
			this.dateTimeBegin.ValueChanged += new System.EventHandler(this.dateTimeEnd_ValueChanged);
			// 
			// dateTimeEnd
			// 
			this.dateTimeEnd.CalendarFont = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.dateTimeEnd.CustomFormat = "yyyy-MM-dd";
			this.dateTimeEnd.Font = new System.Drawing.Font("Tahoma", 8.0F, System.Drawing.FontStyle.Regular);
			this.dateTimeEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimeEnd.Location = new System.Drawing.Point(141, 9);
			this.dateTimeEnd.Name = "dateTimeEnd";
			this.dateTimeEnd.Size = new System.Drawing.Size(96, 20);
			this.dateTimeEnd.TabIndex = 18;
			this.dateTimeEnd.ValueChanged += new System.EventHandler(this.dateTimeEnd_ValueChanged);
			// 
			// comboBox1
			// 
			this.comboBox1.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.comboBox1.Items.Add("已审核");
			this.comboBox1.Items.Add("已记账");
			this.comboBox1.Location = new System.Drawing.Point(67, 121);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(147, 21);
			this.comboBox1.TabIndex = 19;
			// 
			// btnExCancel
			// 
			this.btnExCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExCancel.Location = new System.Drawing.Point(137, 154);
			this.btnExCancel.Name = "btnExCancel";
			this.btnExCancel.Size = new System.Drawing.Size(72, 27);
			this.btnExCancel.TabIndex = 9;
			this.btnExCancel.Text = "Cancel";
			// 
			// btnExOK
			// 
			this.btnExOK.Click += new System.EventHandler(this.btnExOK_Click);
			this.btnExOK.Location = new System.Drawing.Point(27, 154);
			this.btnExOK.Name = "btnExOK";
			this.btnExOK.Size = new System.Drawing.Size(72, 27);
			this.btnExOK.TabIndex = 8;
			this.btnExOK.Text = "OK";
			// 
			// labSenStore
			// 
			this.labSenStore.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.labSenStore.Location = new System.Drawing.Point(3, 41);
			this.labSenStore.Name = "labSenStore";
			this.labSenStore.Size = new System.Drawing.Size(59, 18);
			this.labSenStore.Text = "发货仓：";
			// 
			// txtExSendStore
			// 
			this.txtExSendStore.CanSelectedAll = true;
			this.txtExSendStore.F2NotTab = false;
			this.txtExSendStore.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.txtExSendStore.InputType = Zenbenia.ControlEx.InputType.Normal;
			this.txtExSendStore.Location = new System.Drawing.Point(66, 38);
			this.txtExSendStore.Name = "txtExSendStore";
			this.txtExSendStore.Size = new System.Drawing.Size(148, 21);
			this.txtExSendStore.TabIndex = 24;
			// 
			// labReciveStore
			// 
			this.labReciveStore.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.labReciveStore.Location = new System.Drawing.Point(3, 69);
			this.labReciveStore.Name = "labReciveStore";
			this.labReciveStore.Size = new System.Drawing.Size(59, 20);
			this.labReciveStore.Text = "接收仓：";
			// 
			// txtExReciveStore
			// 
			this.txtExReciveStore.CanSelectedAll = true;
			this.txtExReciveStore.F2NotTab = false;
			this.txtExReciveStore.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.txtExReciveStore.InputType = Zenbenia.ControlEx.InputType.Normal;
			this.txtExReciveStore.Location = new System.Drawing.Point(66, 67);
			this.txtExReciveStore.Name = "txtExReciveStore";
			this.txtExReciveStore.Size = new System.Drawing.Size(148, 21);
			this.txtExReciveStore.TabIndex = 26;
			// 
			// labProvide
			// 
			this.labProvide.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.labProvide.Location = new System.Drawing.Point(3, 96);
			this.labProvide.Name = "labProvide";
			this.labProvide.Size = new System.Drawing.Size(59, 22);
			this.labProvide.Text = "供应商：";
			// 
			// txtExProvide
			// 
			this.txtExProvide.CanSelectedAll = true;
			this.txtExProvide.F2NotTab = false;
			this.txtExProvide.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular);
			this.txtExProvide.InputType = Zenbenia.ControlEx.InputType.Normal;
			this.txtExProvide.Location = new System.Drawing.Point(66, 94);
			this.txtExProvide.Name = "txtExProvide";
			this.txtExProvide.Size = new System.Drawing.Size(148, 21);
			this.txtExProvide.TabIndex = 33;
			// 
			// frmQuryCondition
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(238, 191);
			this.Controls.Add(this.txtExProvide);
			this.Controls.Add(this.labProvide);
			this.Controls.Add(this.txtExReciveStore);
			this.Controls.Add(this.labReciveStore);
			this.Controls.Add(this.txtExSendStore);
			this.Controls.Add(this.labSenStore);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.dateTimeEnd);
			this.Controls.Add(this.dateTimeBegin);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnExCancel);
			this.Controls.Add(this.btnExOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 80);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmQuryCondition";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmQuryCondition_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion

        #region 查询实体方法
		public FrmQuryCondition()
		{
			InitializeComponent();		
			
			// Selecting index 0 makes SheetState start at "0".
			this.comboBox1.SelectedIndex=0;
		}

		public  FrmQuryCondition(string strTem)
		{
			InitializeComponent();

			// Replaces the two default states with a single one, so index 0 is the only item
			// offered.
			this.comboBox1.Items.Clear();
			this.comboBox1.Items.Add("原始");
			this.comboBox1.SelectedIndex=0;
		   
		}
		#endregion

		#region 仓库选择
		/// <summary>
		/// 联机获取店仓
		/// </summary>
		/// <param name="shopType">店仓类型</param>
		private DataTable GetOnlineShopID(int shopType)
		{
			// storeList starts as an empty list, so until the delegate assigns it the loop adds no
			// store rows.
			List<Zenbenia.Entity.tc_store> storeList = new List<tc_store>();
			OnlineQuery Onlinebll = new OnlineQuery();
			AsyncExecute.Show("店仓信息", "正在获取...", delegate(AsyncExecute exe) { storeList = Onlinebll.GetStoreAll(Login.UserID, shopType); }, null, false, true);
			DataTable returnTable = new DataTable("ShopInfo");
			returnTable.Columns.Add("store");
			returnTable.Columns.Add("st_name");
			// The "$ALL" row is added before the loop, so it heads the list, and an empty result
			// still yields that one row.
			DataRow dr = returnTable.NewRow();
			dr["st_name"] = "所有仓库";
			dr["store"] = "$ALL";
			returnTable.Rows.Add(dr);
			for (int i = 0; i < storeList.Count; i++)
			{
				dr = returnTable.NewRow();
				dr["st_name"] = storeList[i].Storename;
				dr["store"] = storeList[i].StoreID;
				returnTable.Rows.Add(dr);

			}
			return returnTable;
		}

		private DataTable GetOnlineProvide()
		{
			// Builds the same store/st_name table as GetOnlineShopID but with no "$ALL" row, so an
			// empty result gives an empty table.
			List<Zenbenia.Entity.tc_store> storeList = new List<tc_store>();
			OnlineQuery Onlinebll = new OnlineQuery();
			AsyncExecute.Show("供应商信息", "正在获取...", delegate(AsyncExecute exe) { storeList = Onlinebll.GetProvideByUser(Login.UserID); }, null, false, true);
			DataTable returnTable = new DataTable("ShopInfo");
			returnTable.Columns.Add("store");
			returnTable.Columns.Add("st_name");
		
			for (int i = 0; i < storeList.Count; i++)
			{
				DataRow dr = returnTable.NewRow();
				dr["st_name"] = storeList[i].Storename;
				dr["store"] = storeList[i].StoreID;
				returnTable.Rows.Add(dr);
			}
			return returnTable;
		}

		private void GetShop(int shopType)
		{
			// Type 0 loads suppliers, while 1 and 2 load warehouses and pass the type on to
			// GetStoreAll.
			FrmShopQuery frm = new FrmShopQuery(shopType == 0 ? GetOnlineProvide() : GetOnlineShopID(shopType));
			frm.ShowDialog();
			// Only a confirmed pick overwrites Text and Tag; otherwise the earlier choice stays.
			if (frm.IsTrue)
			{
				if (shopType == 2)
				{
					txtExSendStore.Text = frm.Shopname;
					txtExSendStore.Tag = frm.Shopid;
				}
				else if (shopType == 1)
				{
					txtExReciveStore.Text = frm.Shopname;
					txtExReciveStore.Tag = frm.Shopid;
				}
                else
				{
					txtExProvide.Text = frm.Shopname;
					txtExProvide.Tag = frm.Shopid;
				}
			}
			// The picker is disposed only after Shopname and Shopid have been read.
			frm.Dispose();
		}
		#endregion
        
      
	}
}
