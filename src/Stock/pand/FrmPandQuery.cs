/*
 * Looks up the counted quantities of one stock-count order by shelf and/or barcode and shows them
 * in a grid grouped by shelf, with a subtotal row after each group. The constructor binds the grid
 * to _lst, switches the scanner on and routes Enter in either text box to GetData. DelayLoad
 * downloads the order's detail rows through _pandBll and saves them with savePandDetail. Each
 * later query, whether by Enter or by scan, goes through GetData. GetData rebuilds _lst, _total
 * and _shelfCount from scratch, rebinds the grid and writes the two totals to their labels.
 */
#region Using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Zenbenia.Business;
using Zenbenia.ControlEx;
using Zenbenia.Entity;
using Zenbenia.Skins;
using Zenbenia.Config;
using Zenbenia;
#endregion

namespace Zenbenia.POS.Stock.pand
{
    public partial class FrmPandQuery : BaseForm
    {
        #region PandForm

        /// <summary>
        /// Business object shared by the download in QueryPandDtData and the lookup in GetData.
        /// </summary>
        PandBLL _pandBll = new PandBLL();

        /// <summary>
        /// Supplies the Refno that keys every download, save and lookup. The parameterless
        /// constructor leaves it as an empty new instance.
        /// </summary>
        tc_Pand _pandOrder = new tc_Pand();


        /// <summary>
        /// Sum of all group subtotals from the last GetData, shown in labQuantity.
        /// </summary>
        int _total=0;


        /// <summary>
        /// Number of shelf header rows added by the last GetData, shown in lblshelfCount.
        /// </summary>
        int _shelfCount=0;

        /// <summary>
        /// The grid's data source. GetData clears and refills this same instance rather than
        /// replacing it.
        /// </summary>
        List<tc_PandDt> _lst=new List<tc_PandDt>();

        /// <summary>
        /// 0 fills the barcode box from a scan and 1 fills the shelf box. It keeps its last value
        /// when neither box has focus.
        /// </summary>
        int _queryType=0;
        public FrmPandQuery()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Sets up the form for a given order: Enter handlers, scanner power, and the grid bound to
        /// the still-empty _lst.
        /// </summary>
        public FrmPandQuery(tc_Pand pandOrder)
        {
            InitializeComponent();
            this._pandOrder = pandOrder;
            this.txtbarcode.KeyDown += new KeyEventHandler(text_keydown);
            this.txtShelf.KeyDown += new KeyEventHandler(text_keydown);
            this.lblNO.Text = _pandOrder.Refno;

            base.POS_ScanPowerOn();
            // Runs after InitializeComponent, so it overrides the "F2:查询" text set there.
            base.OKText = "";
            this.bindingSourceEx1.DataSource = this._lst;
            this.bindingSourceEx1.ResetBindings(true);

            this.dataGridEx1.CanDelete = false;
            this.dataGridEx1.IsAutoSize = true;
        }


        protected override void DelayLoad()
        {
            this.QueryPandDtData();
        }


        /// <summary>
        /// Picks the target box from focus, puts the decoded scan into it and runs the query. An
        /// empty decode leaves both boxes and the grid untouched.
        /// </summary>
        protected override void HScan()
        {
            if (this.txtbarcode.Focused)
            {
                this._queryType = 0;
            }
            else if (this.txtShelf.Focused)
            {
                this._queryType = 1;
            }

            string decoder = Utility.GetScanString(base.POS_ScanBarcode());

            if (!string.IsNullOrEmpty(decoder))
            {
                if (this._queryType == 0)
                {
                    this.txtbarcode.Text = decoder;
                }
                else
                {
                    this.txtShelf.Text = decoder;
                }

                this.GetData();
            }
        }


        protected override void Help()
        {
            StringBuilder mContent = new StringBuilder();
            mContent.Append("OK:查询\n\n");
            mContent.Append("R:关闭本界面,返回上一级界面\n\n");
            this.HelpMessage = mContent.ToString();

            base.Help();
        }


        /// <summary>
        /// Switches the scanner off, pairing with the POS_ScanPowerOn call in the constructor.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            this.txtbarcode.KeyDown -= new KeyEventHandler(text_keydown);
            base.POS_ScanPowerOff();
            base.OnClosed(e);
        }


        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
        }

        private void text_keydown(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter.
            if (e.KeyValue == 13)
            {
                this.GetData();
            }
        }

        #region 盘点在线查询


        /// <summary>
        /// Fetches the order's detail rows online and then saves them under the same Refno, both
        /// inside the AsyncExecute progress dialog. The local list only carries the rows from the
        /// fetch to the save.
        /// </summary>
        private void QueryPandDtData()
        {
            string mTitle = "数据查询";
            string mText = "正在下载数据。。。";
            List<tc_PandDt> pandDtlst = new List<tc_PandDt>();
            try
            {
                AsyncExecute.Show(mTitle, mText, new AsyncRunHandler(delegate(AsyncExecute exe)
                {

                    //在线获取盘点小票信息
                    pandDtlst = this._pandBll.Online_GetPandOrderDt(this._pandOrder.Refno);
                    //将盘点小票信息保存到本地
                    _pandBll.savePandDetail(pandDtlst, this._pandOrder.Refno);
                }), null, false, true);
            }
            catch
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "数据获取失败!");

            }
        }

        /// <summary>
        /// Builds display rows from the rows returned by GetPandDetail_1. Example with rows A/x 2,
        /// A/y 3, B/z 4 and no barcode: header A, x 2, y 3, "小计:5", header B, z 4. Then the closing
        /// step after the loop adds "小计:4", giving _total 9 and _shelfCount 2.
        /// </summary>
        private void GetData()
        {

            string mTitle = "数据查询";
            string mText = "正在获取数据。。。";
            List<tc_PandDt> pandDtlst = new List<tc_PandDt>();
            string shelf = this.txtShelf.Text;
            string sku = this.txtbarcode.Text;
            string tempshelf = string.Empty;
            tc_PandDt pandDt1;
            tc_PandDt pandDt2;
            tc_PandDt pandDt3;
            int sum = 0;
            _total = 0;
            _shelfCount = 0;
            // Clearing here means that the early return and a failed lookup both leave an empty
            // grid.
            this._lst.Clear();

            try
            {
                // With both boxes empty, the grid and the labels are reset to 0 before the prompt
                // is shown.
                if (string.IsNullOrEmpty(shelf) && string.IsNullOrEmpty(sku))
                {
                    this.bindingSourceEx1.ResetBindings(true);
                    this.labQuantity.Text = this._total.ToString();
                    this.lblshelfCount.Text = this._shelfCount.ToString();
                    MessageDialog.Instance.ShowInfoDialog("系统提示", "请输入货架或者条码。");
                    return;
                }

                AsyncExecute.Show(mTitle, mText, new AsyncRunHandler(delegate(AsyncExecute exe)
                {
                    pandDtlst = this._pandBll.GetPandDetail_1(this._pandOrder.Refno, shelf, sku);
                    for (int i = 0; i < pandDtlst.Count; i++)
                    {
                        // An empty barcode keeps every row. Otherwise only rows whose Sku equals
                        // the typed barcode are kept.
                        if (string.IsNullOrEmpty(sku) || sku == pandDtlst[i].Sku)
                        {
                            // A new group starts whenever the shelf differs from the previous kept
                            // row's shelf. Rows for one shelf must therefore be adjacent, or that
                            // shelf gets a second header.
                            if (tempshelf != pandDtlst[i].Shelf)
                            {
                                pandDt1 = new tc_PandDt();
                                pandDt1.Shelf = pandDtlst[i].Shelf;
                                tempshelf = pandDtlst[i].Shelf;
                                this._lst.Add(pandDt1);
                                _shelfCount++;

                            }
                            pandDt2 = new tc_PandDt();
                            pandDt2.Sku = pandDtlst[i].Sku;
                            pandDt2.Pname = pandDtlst[i].Pname;
                            pandDt2.Qty = pandDtlst[i].Qty;
                            // Qty is stored as text and parsed to add to the running group sum.
                            sum += int.Parse(pandDtlst[i].Qty);
                            this._lst.Add(pandDt2);

                            // The bounds check keeps i + 1 in range. The last row's group is
                            // closed after the loop instead.
                            if (i < pandDtlst.Count - 1)
                            {
                                if (pandDtlst[i].Shelf != pandDtlst[i + 1].Shelf)
                                {
                                    pandDt3 = new tc_PandDt();
                                    // A subtotal row has only Qty set, so its label and number
                                    // appear in the quantity column.
                                    pandDt3.Qty = "小计:" + sum.ToString();
                                    this._lst.Add(pandDt3);
                                    tempshelf = pandDtlst[i].Shelf;
                                    this._total += sum;
                                    sum = 0;
                                }
                            }
                        }
                    }
                    // This closes the last group with its subtotal, unless the last kept row has
                    // one already. When no row was kept nothing is added, so the screen shows 0
                    // shelves and 0 quantity.
                    if (this._lst.Count > 0 && !this._lst[this._lst.Count - 1].Qty.StartsWith("小计:"))
                    {
                        pandDt3 = new tc_PandDt();
                        pandDt3.Qty = "小计:" + sum.ToString();
                        this._lst.Add(pandDt3);
                        this._total += sum;
                    }
                }), null, false, true);


                // The message depends on which box has focus, so a shelf search reports a missing
                // shelf and otherwise a missing product.
                if (this._lst.Count <= 0)
                {
                    if (this.txtShelf.Focused)
                    {
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "没有相应的货架信息。");
                    }
                    else
                    {
                        MessageDialog.Instance.ShowInfoDialog("系统提示", "没有相关商品数据。");
                    }
                }

                this.bindingSourceEx1.DataSource = this._lst;
                this.bindingSourceEx1.ResetBindings(true);

                this.labQuantity.Text = this._total.ToString();
                this.lblshelfCount.Text = this._shelfCount.ToString();
            }
            catch
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "数据获取失败!");

            }
        }

        #endregion

        #endregion

        #region 自动生成代码
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each grid column's MappingName is a tc_PandDt property. Header, item and subtotal rows
        /// each fill only some of these, so the other cells stay blank.
        /// </summary>
        private void InitializeComponent()
        {
            Zenbenia.ControlEx.DataGridEx.FieldType fieldType1 = new Zenbenia.ControlEx.DataGridEx.FieldType();
            this.lblshelfCount = new Zenbenia.ControlEx.LabelEx();
            this.labelEx7 = new Zenbenia.ControlEx.LabelEx();
            this.labQuantity = new Zenbenia.ControlEx.LabelEx();
            this.labelEx5 = new Zenbenia.ControlEx.LabelEx();
            this.bindingSourceEx1 = new Zenbenia.ControlEx.BindingSourceEx();
            this.dataGridEx1 = new Zenbenia.ControlEx.DataGridEx();
            this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.lblNO = new Zenbenia.ControlEx.LabelEx();
            this.labelEx1 = new Zenbenia.ControlEx.LabelEx();
            this.labelEx2 = new Zenbenia.ControlEx.LabelEx();
            this.txtbarcode = new Zenbenia.ControlEx.TextboxEx();
            this.txtShelf = new Zenbenia.ControlEx.TextboxEx();
            this.labelEx3 = new Zenbenia.ControlEx.LabelEx();
            this.PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.txtShelf);
            this.PanConent.Controls.Add(this.labelEx3);
            this.PanConent.Controls.Add(this.txtbarcode);
            this.PanConent.Controls.Add(this.labelEx2);
            this.PanConent.Controls.Add(this.lblshelfCount);
            this.PanConent.Controls.Add(this.labelEx7);
            this.PanConent.Controls.Add(this.labQuantity);
            this.PanConent.Controls.Add(this.labelEx5);
            this.PanConent.Controls.Add(this.dataGridEx1);
            this.PanConent.Controls.Add(this.lblNO);
            this.PanConent.Controls.Add(this.labelEx1);
            // 
            // lblshelfCount
            // 
            this.lblshelfCount.Background = ((System.Drawing.Image)(null));
            this.lblshelfCount.Location = new System.Drawing.Point(55, 230);
            this.lblshelfCount.Name = "lblshelfCount";
            this.lblshelfCount.Size = new System.Drawing.Size(45, 17);
            this.lblshelfCount.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lblshelfCount.Text = "0";
            // 
            // labelEx7
            // 
            this.labelEx7.Background = ((System.Drawing.Image)(null));
            this.labelEx7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx7.Location = new System.Drawing.Point(3, 230);
            this.labelEx7.Name = "labelEx7";
            this.labelEx7.Size = new System.Drawing.Size(54, 17);
            this.labelEx7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx7.Text = "货架数:";
            // 
            // labQuantity
            // 
            this.labQuantity.Background = ((System.Drawing.Image)(null));
            this.labQuantity.Location = new System.Drawing.Point(172, 230);
            this.labQuantity.Name = "labQuantity";
            this.labQuantity.Size = new System.Drawing.Size(64, 17);
            this.labQuantity.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labQuantity.Text = "0";
            // 
            // labelEx5
            // 
            this.labelEx5.Background = ((System.Drawing.Image)(null));
            this.labelEx5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx5.Location = new System.Drawing.Point(120, 230);
            this.labelEx5.Name = "labelEx5";
            this.labelEx5.Size = new System.Drawing.Size(54, 17);
            this.labelEx5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx5.Text = "总数量:";
            // 
            // bindingSourceEx1
            // 
            this.bindingSourceEx1.AmountField = "";
            this.bindingSourceEx1.AmountFormat = "f2";
            this.bindingSourceEx1.QuantityField = "";
            // 
            // dataGridEx1
            // 
            this.dataGridEx1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dataGridEx1.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.dataGridEx1.CanDelete = true;
            this.dataGridEx1.DataSource = this.bindingSourceEx1;
            fieldType1.FieldsName = "GdSum";
            fieldType1.FieldsType = Zenbenia.ControlEx.InputType.LabelInput;
            fieldType1.Shield = false;
            this.dataGridEx1.FieldTypeCollection = new Zenbenia.ControlEx.DataGridEx.FieldType[] {
                fieldType1};
            this.dataGridEx1.IsAutoSize = false;
            this.dataGridEx1.Location = new System.Drawing.Point(0, 53);
            this.dataGridEx1.Name = "dataGridEx1";
            this.dataGridEx1.Readonly = false;
            this.dataGridEx1.RowHeadersVisible = false;
            this.dataGridEx1.Size = new System.Drawing.Size(240, 174);
            this.dataGridEx1.TabIndex = 1;
            this.dataGridEx1.TableStyles.Add(this.dataGridTableStyle1);
            // 
            // dataGridTableStyle1
            // 
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn1);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn2);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn3);
            this.dataGridTableStyle1.GridColumnStyles.Add(this.dataGridTextBoxColumn4);
            this.dataGridTableStyle1.MappingName = "tc_PandDt";
            // 
            // dataGridTextBoxColumn1
            // 
            this.dataGridTextBoxColumn1.HeaderText = "货架";
            this.dataGridTextBoxColumn1.MappingName = "Shelf";
            // 
            // dataGridTextBoxColumn2
            // 
            this.dataGridTextBoxColumn2.HeaderText = "条码";
            this.dataGridTextBoxColumn2.MappingName = "Sku";
            this.dataGridTextBoxColumn2.Width = 100;
            // 
            // dataGridTextBoxColumn3
            // 
            this.dataGridTextBoxColumn3.HeaderText = "名称";
            this.dataGridTextBoxColumn3.MappingName = "Pname";
            this.dataGridTextBoxColumn3.Width = 100;
            // 
            // dataGridTextBoxColumn4
            // 
            this.dataGridTextBoxColumn4.HeaderText = "数量";
            this.dataGridTextBoxColumn4.MappingName = "Qty";
            this.dataGridTextBoxColumn4.Width = 80;
            // 
            // lblNO
            // 
            this.lblNO.Background = ((System.Drawing.Image)(null));
            this.lblNO.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblNO.Location = new System.Drawing.Point(38, 3);
            this.lblNO.Name = "lblNO";
            this.lblNO.Size = new System.Drawing.Size(199, 14);
            this.lblNO.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.lblNO.Visible = false;
            // 
            // labelEx1
            // 
            this.labelEx1.Background = ((System.Drawing.Image)(null));
            this.labelEx1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx1.Location = new System.Drawing.Point(3, 3);
            this.labelEx1.Name = "labelEx1";
            this.labelEx1.Size = new System.Drawing.Size(63, 14);
            this.labelEx1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx1.Text = "编号: ";
            this.labelEx1.Visible = false;
            // 
            // labelEx2
            // 
            this.labelEx2.Background = ((System.Drawing.Image)(null));
            this.labelEx2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx2.Location = new System.Drawing.Point(12, 31);
            this.labelEx2.Name = "labelEx2";
            this.labelEx2.Size = new System.Drawing.Size(77, 14);
            this.labelEx2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx2.Text = "条码: ";
            // 
            // txtbarcode
            // 
            this.txtbarcode.CanSelectedAll = true;
            this.txtbarcode.F2NotTab = false;
            this.txtbarcode.InputType = Zenbenia.ControlEx.InputType.TextInput;
            this.txtbarcode.Location = new System.Drawing.Point(53, 29);
            this.txtbarcode.Name = "txtbarcode";
            this.txtbarcode.Size = new System.Drawing.Size(175, 23);
            this.txtbarcode.TabIndex = 0;
            // 
            // txtShelf
            // 
            this.txtShelf.CanSelectedAll = true;
            this.txtShelf.F2NotTab = false;
            this.txtShelf.InputType = Zenbenia.ControlEx.InputType.TextInput;
            this.txtShelf.Location = new System.Drawing.Point(53, 4);
            this.txtShelf.Name = "txtShelf";
            this.txtShelf.Size = new System.Drawing.Size(175, 23);
            this.txtShelf.TabIndex = 9;
            // 
            // labelEx3
            // 
            this.labelEx3.Background = ((System.Drawing.Image)(null));
            this.labelEx3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.labelEx3.Location = new System.Drawing.Point(14, 9);
            this.labelEx3.Name = "labelEx3";
            this.labelEx3.Size = new System.Drawing.Size(77, 14);
            this.labelEx3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.labelEx3.Text = "货架: ";
            // 
            // frmPandQuery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.Name = "frmPandQuery";
            this.OKText = "F2:查询";
            this.OKVisible = true;
            this.Text = "frmPandQuery";
            this.Title = "盘点在线查询";
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region 自动生成变量
        private Zenbenia.ControlEx.LabelEx lblshelfCount;
        private Zenbenia.ControlEx.LabelEx labelEx7;
        private Zenbenia.ControlEx.LabelEx labQuantity;
        private Zenbenia.ControlEx.LabelEx labelEx5;
        private Zenbenia.ControlEx.DataGridEx dataGridEx1;
        private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
        private Zenbenia.ControlEx.LabelEx lblNO;
        private Zenbenia.ControlEx.LabelEx labelEx1;
        private Zenbenia.ControlEx.LabelEx labelEx2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
        private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
        private Zenbenia.ControlEx.TextboxEx txtbarcode;
        private Zenbenia.ControlEx.BindingSourceEx bindingSourceEx1;
        private System.ComponentModel.IContainer components;
        private Zenbenia.ControlEx.TextboxEx txtShelf;
        private Zenbenia.ControlEx.LabelEx labelEx3;
        #endregion
    }
}
