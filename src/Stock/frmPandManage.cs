/*
 * Lists stock-take records from PandBLL in a grid with a record count, and opens
 * FrmPandOrderDetail for the selected row. The constructor binds the empty list, then FindData
 * passes a query callback and a rebinding callback to AsyncExecute.Show. The OK key (HAccept) and
 * the OK link both go to FindDetail. Records whose state is "已上传" open the detail form with the
 * record alone. Any other record opens it with its shelf, an optional style list and mode 2, and
 * the count the form reports is written back into the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.Entity;
using Zenbenia.DAL.util;
using System.Data.SqlServerCe;

namespace Zenbenia.POS.Stock
{
    public class frmPandManage : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private Zenbenia.ControlEx.DataGridEx dataGridEx1;
        private Zenbenia.ControlEx.BindingSourceEx bindingSourceEx1;
        private Zenbenia.ControlEx.LabelEx labelEx2;
        private Zenbenia.ControlEx.LabelEx labelEx1;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;

        /// <summary>
        /// ExecuteFind replaces this list, and BindData and FindDetail read it. Grid row indexes
        /// are used directly as indexes into it, so the binding source must hold this same list.
        /// </summary>
        List<tc_Pand> lst = new List<tc_Pand>();
        PandBLL _pandbll = new PandBLL();

        public frmPandManage()
        {
            InitializeComponent();
            // Gives the grid a source before FindData swaps in the queried list.
            bindingSourceEx1.DataSource = lst;
            // Runs after InitializeComponent, so it overrides the designer's CanDelete = true.
            dataGridEx1.CanDelete = false;
            FindData();
        }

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
            this.bindingSourceEx1 = new Zenbenia.ControlEx.BindingSourceEx();
            this.dataGridEx1 = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.labelEx1 = new Zenbenia.ControlEx.LabelEx();
            this.labelEx2 = new Zenbenia.ControlEx.LabelEx();
            this.PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.labelEx2);
            this.PanConent.Controls.Add(this.labelEx1);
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
            this.dataGridEx1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridEx1.CanDelete = true;
            this.dataGridEx1.DataSource = this.bindingSourceEx1;
            this.dataGridEx1.FieldTypeCollection = null;
            this.dataGridEx1.IsAutoSize = false;
            this.dataGridEx1.Location = new System.Drawing.Point(0, 1);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.Readonly = false;
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(240, 224);
            this.dataGridEx1.TabIndex = 0;
            this.dataGridEx1.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn6);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn5);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.MappingName = "tc_Pand";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "编号";
            this.dataGridTextBoxColumn1.MappingName = "Refno";
            this.dataGridTextBoxColumn1.Width = 65;
            // 
            // dataGridTextBoxColumn6
            // 
            this.dataGridTextBoxColumn6.HeaderText = "门店";
            this.dataGridTextBoxColumn6.MappingName = "StoreName";
            // 
            // dataGridTextBoxColumn5
            // 
            this.dataGridTextBoxColumn5.HeaderText = "货架";
            this.dataGridTextBoxColumn5.MappingName = "Shelf";
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "盘点日期";
            this.dataGridTextBoxColumn2.MappingName = "BillDate";
            this.dataGridTextBoxColumn2.Width = 75;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "状态";
            this.dataGridTextBoxColumn3.MappingName = "TranState";
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "数量";
            this.dataGridTextBoxColumn4.MappingName = "PandGdSum";
            this.dataGridTextBoxColumn4.Width = 40;
            // 
            // labelEx1
            // 
            this.labelEx1.Background = null;
            this.labelEx1.Location = new System.Drawing.Point(2, 227);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(42, 17);
            this.labelEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx1.Text = "合计:";
            // 
            // labelEx2
            // 
            this.labelEx2.Background = null;
            this.labelEx2.Location = new System.Drawing.Point(50, 227);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(186, 17);
            this.labelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx2.Text = "共0条记录";
            // 
            // frmPandManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "frmPandManage";
            this.OKText = "OK:明细";
            this.OKVisible = true;
            this.Text = "";
            this.Title = "盘点-数据管理";
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Empties the shared list when the form closes.
            if (lst.Count > 0)
            {
                lst.Clear();
            }
            base.OnClosed(e);
        }

        protected override void HAccept()
        {
            FindDetail();
            base.HAccept();
        }

        protected override void Help()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("OK:查看盘点详细列表\n");
            sb.Append("未上传单据可以续盘\n\n");
            sb.Append("R:关闭本界面,返回上一级界面\n\n");
            this.HelpMessage = sb.ToString();
            base.Help();
        }

        protected override void link_OK_Click(object sender, EventArgs e)
        {
            FindDetail();
        }

        private void FindData()
        {
            try
            {
                // The first callback reassigns lst and the second rebinds it. Binding must follow
                // the query, because the binding source still holds the old list object until
                // BindData runs.
                AsyncExecute.Show("查找盘点数据", "正在执行查找。。。", exe =>
                {
                    ExecuteFind();
                }, () =>
                {
                    BindData();
                });
            }
            catch (Exception ex)
            {
                // Errors that AsyncExecute.Show itself throws are shown as an information dialog.
                AsyncExecute.ShowDialog("提示", ex.Message, Zenbenia.ControlEx.AlarmIcon.Information);
            }
        }

        private void ExecuteFind()
        {
            lst = _pandbll.query_pandData();
        }
        
        private void BindData()
        {
            bindingSourceEx1.DataSource = lst;
            // Passing true also refreshes the grid's columns after the data source is swapped.
            bindingSourceEx1.ResetBindings(true);

            // For example, three records give "共3条记录".
            labelEx2.Text = string.Format("共{0}条记录", lst.Count);
        }

        private void FindDetail()
        {
            try
            {
                // With an empty list there is no row to open.
                if (lst.Count <= 0) { return; }
                // Stops when the current row has nothing in its first cell.
                if (dataGridEx1[dataGridEx1.CurrentRowIndex, 0] == null) { return; }

                if (lst[dataGridEx1.CurrentRowIndex].TranState == "已上传")
                {
                    Zenbenia.POS.Stock.pand.FrmPandOrderDetail frm = new Zenbenia.POS.Stock.pand.FrmPandOrderDetail(lst[dataGridEx1.CurrentRowIndex]);
                    frm.ShowDialog();
                    frm.Dispose();
                }
                else
                {
                    string[] tmpStyle = null;

                    // Only PandType "2" or "6" fetches a style list online; any other type passes
                    // null.
                    if (lst[dataGridEx1.CurrentRowIndex].PandType == "2" || lst[dataGridEx1.CurrentRowIndex].PandType == "6")
                    {
                        tmpStyle = _pandbll.Online_GetPandStyle(lst[dataGridEx1.CurrentRowIndex].Refno);
                    }

                    Zenbenia.POS.Stock.pand.FrmPandOrderDetail frm1 = new Zenbenia.POS.Stock.pand.FrmPandOrderDetail
                        (lst[dataGridEx1.CurrentRowIndex], lst[dataGridEx1.CurrentRowIndex].Shelf, tmpStyle, 2);
                    frm1.ShowDialog();
                    frm1.Dispose();
                    // Copies the total the detail form reports into the row, so the 数量 column
                    // shows it after the refresh.
                    lst[dataGridEx1.CurrentRowIndex].PandGdSum = frm1._TempTotalQty;
                    bindingSourceEx1.ResetBindings(true);
                }
            }
            catch
            {
                // Any failure while looking up the row or running the detail form ends in this
                // generic message.
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "数据取得失败。");
            }
        }
    }
}
