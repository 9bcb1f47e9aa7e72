/*
 * Shows a list of goods in an editable grid so the user can set each item's quantity (GdSum), with
 * a running total under the grid. The constructor binds the caller's list to the grid and fills
 * the labels, and each edit that changes a value recomputes the total. After the user confirms,
 * HOK copies the items whose quantity is at least 1 into returnGoods and closes the form, so the
 * caller reads returnGoods once the form has closed. Home puts the current row's quantity cell
 * into edit mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Zenbenia.ControlEx;
using Zenbenia.Entity;

namespace Zenbenia.POS.Stock.pand
{
    /// <summary>
    /// 商品数量更改现同列表
    /// </summary>
    public class FrmGoodsList : BaseForm
    {
		private IContainer components;
		private DataGridEx dataGridEx1;
		private Label labStyle;
		private BindingSourceEx bindingSourceEx1;
		private DataGridTableStyle dataGridTableStyle1;
		private DataGridTextBoxColumn dataGridTextBoxColumn1;
		private DataGridTextBoxColumn dataGridTextBoxColumn4;
		private DataGridTextBoxColumn dataGridTextBoxColumn5;
		private DataGridTextBoxColumn dataGridTextBoxColumn6;
		private Label labSum;
		private Label lblGoodsName;
        /// <summary>
        /// Exchange count passed by the caller. When it is above zero, the style and name labels
        /// are left unset and the help text gains an exchange rule.
        /// </summary>
        private int excangeSum;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridEx.FieldType fieldType1 = new DataGridEx.FieldType();
            labStyle = new Label();
            bindingSourceEx1 = new BindingSourceEx();
            dataGridEx1 = new DataGridEx();
            dataGridTableStyle1 = new DataGridTableStyle();
            dataGridTextBoxColumn1 = new DataGridTextBoxColumn();
            dataGridTextBoxColumn4 = new DataGridTextBoxColumn();
            dataGridTextBoxColumn5 = new DataGridTextBoxColumn();
            dataGridTextBoxColumn6 = new DataGridTextBoxColumn();
            labSum = new Label();
            lblGoodsName = new Label();
            PanConent.SuspendLayout();
            base.SuspendLayout();
            PanConent.Controls.Add(labSum);
            PanConent.Controls.Add(dataGridEx1);
            PanConent.Controls.Add(lblGoodsName);
            PanConent.Controls.Add(labStyle);
            labStyle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            labStyle.Location = new System.Drawing.Point(0, 5);
            labStyle.Name = "labStyle";
            labStyle.Size = new System.Drawing.Size(234, 25);
            labStyle.Text = "款号：";
            bindingSourceEx1.AmountField = "";
            bindingSourceEx1.AmountFormat = "f2";
            bindingSourceEx1.QuantityField = "";
            dataGridEx1.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            dataGridEx1.CanDelete = false;
            dataGridEx1.DataSource = bindingSourceEx1;
            fieldType1.FieldsName = "GdSum";
            fieldType1.FieldsType = InputType.Decimal;
            fieldType1.Shield = false;
            dataGridEx1.FieldTypeCollection = new DataGridEx.FieldType[] { fieldType1 };
            dataGridEx1.Location = new System.Drawing.Point(0, 44);
            dataGridEx1.Name = "dataGridEx1";
            dataGridEx1.Readonly = false;
            dataGridEx1.RowHeadersVisible = false;
            dataGridEx1.Size = new System.Drawing.Size(239, 181);
            dataGridEx1.TabIndex = 1;
            dataGridEx1.TableStyles.Add(dataGridTableStyle1);
            dataGridEx1.EditedCell += new EditedCellEventHandler(dataGridEx1_EditedCell);
            dataGridTableStyle1.GridColumnStyles.Add(dataGridTextBoxColumn1);
            dataGridTableStyle1.GridColumnStyles.Add(dataGridTextBoxColumn6);
            dataGridTableStyle1.GridColumnStyles.Add(dataGridTextBoxColumn4);
            dataGridTableStyle1.GridColumnStyles.Add(dataGridTextBoxColumn5);
            dataGridTableStyle1.MappingName = "goods";
            dataGridTextBoxColumn1.HeaderText = "条码";
            dataGridTextBoxColumn1.MappingName = "BarCode";
            dataGridTextBoxColumn1.Width = 90;
            dataGridTextBoxColumn4.HeaderText = "颜色名称";
            dataGridTextBoxColumn4.MappingName = "ColorName";
            dataGridTextBoxColumn4.Width = 60;
            dataGridTextBoxColumn5.HeaderText = "尺寸名称";
            dataGridTextBoxColumn5.MappingName = "SizeName";
            dataGridTextBoxColumn5.Width = 60;
            dataGridTextBoxColumn6.HeaderText = "数量";
            dataGridTextBoxColumn6.MappingName = "GdSum";
            dataGridTextBoxColumn6.Width = 40;
            labSum.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            labSum.Location = new System.Drawing.Point(4, 228);
            labSum.Name = "labSum";
            labSum.Size = new System.Drawing.Size(174, 18);
            labSum.Text = "数量：";
            lblGoodsName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            lblGoodsName.Location = new System.Drawing.Point(0, 25);
            lblGoodsName.Name = "lblGoodsName";
            lblGoodsName.Size = new System.Drawing.Size(234, 24);
            lblGoodsName.Text = "品名：";
            base.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            base.ClientSize = new System.Drawing.Size(240, 320);
            base.ExitVisible = true;
            base.FormBorderStyle = FormBorderStyle.None;
            base.HelpText = "";
            base.HelpVisible = true;
            base.Name = "frmGoodsList";
            base.OKVisible = true;
            PanConent.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        public List<goods> lst = new List<goods>();
        /// <summary>
        /// Only HOK adds to this list, after the user answers Yes, so it stays empty if the user
        /// declines.
        /// </summary>
        public List<goods> returnGoods = new List<goods>();

        /// <summary>
        /// 目录列表界面
        /// </summary>
        public FrmGoodsList()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 目录列表界面
        /// </summary>
        /// <param name="goodsList">款号列表</param>
        /// <param name="iExcangeSum">兑换数量</param>
        public FrmGoodsList(List<goods> goodsList, int iExcangeSum)
        {
            this.InitializeComponent();
            lst = goodsList;
            excangeSum = iExcangeSum;

            bindingSourceEx1.DataSource = lst;
            bindingSourceEx1.ResumeBinding();
            // The total is shown before any edit; for example, quantities 2, 0 and 3 give "数量：5".
            computeQuantity();

            if (excangeSum > 0) return;

            // Reached only when excangeSum is zero or less. Reading lst[0] needs a non-empty list,
            // otherwise this line throws.
            labStyle.Text = string.Format("款号：{0}", lst[0].StyleNo);
            lblGoodsName.Text = string.Format("品名：{0}", lst[0].GoodsName);

        }


        /// <summary>
        /// 计算总量
        /// </summary>
        private void computeQuantity()
        {
            int sum = 0;
            foreach (goods ff in lst)
            {
                sum += ff.GdSum;
            }
            labSum.Text = string.Format("数量：{0}", sum);            
        }

        private void dataGridEx1_EditedCell(int rowIndex, int colIndex)
        {
            // Edits that leave the value unchanged are skipped, so the total is recomputed only on
            // real changes.
            if (dataGridEx1.IsChangeCurrentValue == false) return;

            dataGridEx1.Focus();
            computeQuantity();
        }


        /// <summary>
        /// 保存数据
        /// </summary>
        protected override void HOK()
        {
            if (DialogResult.Yes == MessageBox.Show("是否保存数据?(Y/N)", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
                List<goods> bindlist = this.bindingSourceEx1.DataSource as List<goods>;
                for (int i = bindlist.Count, j = 0; j < i; j++)
                {
                    // Items with a quantity of 0 or below are dropped; for example, quantities 2,
                    // 0 and 3 return two items.
                    if (bindlist[j].GdSum >= 1)
                        returnGoods.Add(bindlist[j]);
                }

                this.Close();
            }
        }

        /// <summary>
        /// 进入界面
        /// </summary>
        protected override void Home()
        {
            try
            {
                if (dataGridEx1.CurrentRowIndex != -1)
                {
                    int index = dataGridEx1.CurrentRowIndex;
                    dataGridEx1.Focus();
                    // Column 1 is GdSum, the second column added to the table style.
                    dataGridEx1.EditCell(index, 1);
                }
            }
            catch { }
        }

        protected override void Help()
        {
            StringBuilder builder = new StringBuilder();
            if (excangeSum > 0)
            {
                builder.Append("商品兑换只能选择一个(商品)条码,并且数量必需等于兑换策略里的数量n\n");
            }
            builder.Append("Home:修改商品销售数量\n\n");
            builder.Append("C: 删除销售明细数据\n\n");
            builder.Append("R:关闭本界面,返回上一级界面\n\n");

            HelpMessage = builder.ToString();
        }
    }
}
