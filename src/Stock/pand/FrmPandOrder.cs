/*
 * A list form shows stock-count orders that the business layer fetches online and opens a detail
 * screen for the selected one. On delayed load, on F3 or on the OK link, a search dialog collects
 * a store and a date range. The list is then cleared, and the query runs inside an AsyncExecute
 * progress dialog before the result is rebound to the grid and counted. Accepting (HAccept) opens
 * either a recount screen or a store-count query screen for the current row, depending on the mode
 * passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.Entity;

namespace Zenbenia.POS.Stock.pand
{
    public class FrmPandOrder : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private LabelEx labQuantity;
        private LabelEx labelEx2;
        private DataGridEx dataGridEx1;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private BindingSourceEx bindingSourceEx1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;

        /// <summary>
        /// Mode set by the constructor: 0 opens FrmpandShelf for a row, 1 opens FrmPandQuery, and
        /// any other value opens nothing.
        /// </summary>
        int _mothods = 0;
        PandBLL _pandBLL = new PandBLL();
        /// <summary>
        /// Each query replaces this list with a new one, so the binding source must be pointed at
        /// the new list after every fetch.
        /// </summary>
        List<tc_Pand> _pandOrderlst = new List<tc_Pand>();
        /// <summary>
        /// Criteria from the last accepted search dialog, with the dates held as yyyy-MM-dd
        /// strings.
        /// </summary>
        string _store = string.Empty;
        string _dateBeg = string.Empty;
        string _dateEnd = string.Empty;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridEx.FieldType fieldType1 = new DataGridEx.FieldType();
            this.bindingSourceEx1 = new Zenbenia.ControlEx.BindingSourceEx();
            this.dataGridEx1 = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.labelEx2 = new Zenbenia.ControlEx.LabelEx();
            this.labQuantity = new Zenbenia.ControlEx.LabelEx();
            this.PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.labQuantity);
            this.PanConent.Controls.Add(this.labelEx2);
            this.PanConent.Controls.Add(this.dataGridEx1);
            // 
            // bindingSourceEx1
            // 
            this.bindingSourceEx1.AmountField = "";
            this.bindingSourceEx1.AmountFormat = "f2";
            this.bindingSourceEx1.QuantityField = "";
            // 
            // dataGridEx1
            // 
            this.dataGridEx1.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.dataGridEx1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridEx1.CanDelete = true;
            this.dataGridEx1.DataSource = this.bindingSourceEx1;
            fieldType1.FieldsName = "GdSum";
            fieldType1.FieldsType = Zenbenia.ControlEx.InputType.Number;
            fieldType1.Shield = false;
            this.dataGridEx1.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[] { fieldType1 };
            this.dataGridEx1.Location = new System.Drawing.Point(0, 0);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.Readonly = false;
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(240, 226);
            this.dataGridEx1.TabIndex = 2;
            this.dataGridEx1.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.MappingName = "tc_Pand";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "单据编号";
            this.dataGridTextBoxColumn1.MappingName = "Refno";
            this.dataGridTextBoxColumn1.Width = 100;
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "店仓";
            this.dataGridTextBoxColumn2.MappingName = "StoreName";
            this.dataGridTextBoxColumn2.Width = 55;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "盘点类型";
            this.dataGridTextBoxColumn3.MappingName = "PandtypeName";
            this.dataGridTextBoxColumn3.Width = 70;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "制单";
            this.dataGridTextBoxColumn4.MappingName = "BillerName";
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.HeaderText = "制单日期";
            this.dataGridTextBoxColumn5.MappingName = "BillDate";
            this.dataGridTextBoxColumn5.Width = 70;
            // 
            // labelEx2
            // 
            this.labelEx2.Background = null;
            this.labelEx2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx2.Location = new System.Drawing.Point(4, 228);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(80, 17);
            this.labelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx2.Text = "单据数:";
            // 
            // labQuantity
            // 
            this.labQuantity.Background = null;
            this.labQuantity.Location = new System.Drawing.Point(53, 228);
            this.labQuantity.Name = "labQuantity";
            this.labQuantity.Size = new System.Drawing.Size(156, 16);
            this.labQuantity.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labQuantity.Text = "0";
            // 
            // frmPandOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "frmPandOrder";
            this.OKText = "F3:查询";
            this.OKVisible = true;
            this.Text = "";
            this.Title = "盘点单";
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Leaves the mode at 0 and does not bind the list to the grid until a query succeeds.
        /// </summary>
        public FrmPandOrder():base()
        {
            InitializeComponent();
        }

        /// <param name="mothods">0:进入再盘界面，1：进入店仓盘点查询界面</param>
        public FrmPandOrder(int mothods)
        {
            InitializeComponent();
            this._mothods = mothods;
            if (this._mothods == 0)
            {
                Title = "盘点";
            }
            else
            {
                Title = "店仓盘点查询";
            }

            // Binding the empty list up front gives the grid a source before any query runs;
            // deletion is turned off here even though the designer enables it.
            bindingSourceEx1.DataSource = _pandOrderlst;
            this.dataGridEx1.CanDelete = false;
            bindingSourceEx1.ResetBindings(true);
        }

        protected override void Help()
        {
            StringBuilder str = new StringBuilder();
            str.Append("F3:查询盘点店仓单\n\n");
            str.Append("OK:查看盘点单据明细\n\n");
            str.Append("R:关闭本界面,返回上一级界面\n\n");
            this.HelpMessage = str.ToString();

            base.Help();
        }
  
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base form handles keys first, then F3 reruns the search; other keys are left to
            // the base.
            base.OnKeyDown(e);
            switch (e.KeyValue)
            {
                case (int)Keys.F3:
                    clearData();
                    QueryPandData();
                    break;
            }
        }

        protected override void HAccept()
        {
           OKBtnClick();
        }

        protected override void link_OK_Click(object sender, EventArgs e)
        {
            clearData();
            QueryPandData();
        }
       
        /// <summary>
        /// 查询盘点单
        /// </summary>
        private void QueryPandData()
        {
            ShowQueryForm();
        }
       
        /// <summary>
        /// 清空数据
        /// </summary>
        private void clearData()
        {
            this.labQuantity.Text = "0";
        }

        /// <summary>
        /// 选中单据，打开明细界面
        /// </summary>
        private void OKBtnClick()
        {
            // The source is whichever list was last bound; an empty list opens nothing, and the
            // grid's current row indexes into it.
            List<tc_Pand> pandlst = bindingSourceEx1.DataSource as List<tc_Pand>;
            if (pandlst.Count > 0)
            {
                if (_mothods == 0)
                {
                    //盘点叫货
                    FrmpandShelf qshelfOrderList = new FrmpandShelf(pandlst[this.dataGridEx1.CurrentRowIndex]);
                    // The detail form is shown modally and is disposed once it closes.
                    qshelfOrderList.ShowDialog();
                    qshelfOrderList.Dispose();
                }
                else if (_mothods == 1)
                {
                    //盘点申请单查询
                    FrmPandQuery qshelfOrderList = new FrmPandQuery(pandlst[this.dataGridEx1.CurrentRowIndex]);
                    qshelfOrderList.ShowDialog();
                    qshelfOrderList.Dispose();
                }
            }
        }

        protected override void DelayLoad()
        {
            // Opening the search dialog here asks the user for criteria without needing F3.
            ShowQueryForm();
        }

        /// <summary>
        /// 弹出查询条件窗口
        /// </summary>
        private void ShowQueryForm()
        {
            FrmSearchPand queryForm = new FrmSearchPand();
            if (queryForm.ShowDialog() == DialogResult.OK)
            {
                // The time of day is dropped, so the range covers whole days.
                _dateBeg = queryForm.BeginTime.Date.ToString("yyyy-MM-dd");
                _dateEnd = queryForm.EndTime.Date.ToString("yyyy-MM-dd");
                _store = queryForm.SendStore;
                try
                {
                    clearData();
                    // Old results are cleared and rebound before the fetch, so the grid is empty
                    // while it runs and stays empty if it throws.
                    _pandOrderlst.Clear();
                    bindingSourceEx1.ResetBindings(true);
                    AsyncExecute.Show("下载数据", "正在获取数据。。。",
                        delegate(AsyncExecute exe)
                        {
                            _pandOrderlst = _pandBLL.Online_QuerypandOrder(_store, _dateBeg, _dateEnd);
                        });

                    // These lines read _pandOrderlst straight away, relying on the delegate having
                    // already run and assigned the new list.
                    bindingSourceEx1.DataSource = _pandOrderlst;
                    bindingSourceEx1.ResetBindings(true);
                    this.labQuantity.Text = _pandOrderlst.Count.ToString();
                    this.dataGridEx1.Focus();
                }
                catch (System.Exception)
                {
                    // Any exception in the block, including one from rebinding, is reported as a
                    // failure to reach the server.
                    AsyncExecute.ShowDialog("信息提示", "下载失败，无法连接服务器！",
                        AlarmIcon.Exclamation);
                }
            }
            // The search dialog is disposed whether or not it was accepted.
            queryForm.Dispose();
        }
    }
}
