/*
 * Shows the shelves of one stock-count order in a grid and lets the user find, open, add or delete
 * a shelf's count data. DelayLoad fills _shelflst from two sources: first the server's shelf list,
 * then the records saved on the handheld, each tagged with _state in its Remark. Scanning or
 * typing a shelf code selects the matching row. Enter on the grid opens that shelf in
 * FrmPandOrderDetail, F3 or OK adds a new shelf, and Backspace deletes the current row on the
 * server or the handheld depending on its Remark. Most changes to _shelflst are followed by
 * ResetBindings and a refresh of the shelf count label.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenbenia.ControlEx;
using Zenbenia.Entity;
using Zenbenia.Business;
using Zenbenia.POS;

namespace Zenbenia.POS.Stock.pand
{
    /// <summary>
    /// 货架明细
    /// </summary>
    public partial class FrmpandShelf : BaseForm
    {
        #region 私有变量
        /// <summary>
        /// The order whose shelves are listed; its Refno is the key for every server and handheld
        /// call made here.
        /// </summary>
        private Entity.tc_Pand _pandOrder = new Entity.tc_Pand();
        /// <summary>
        /// Backs the grid through bindingSourceEx1. The grid's CurrentRowIndex is used directly as
        /// an index into this list, so the list order must match the grid's row order.
        /// </summary>
        private List<tc_Pand> _shelflst = new List<tc_Pand>();
        private PandBLL _pandBll = new PandBLL();
        /// <summary>
        /// Loaded only for PandType "2" or "6"; in any other case it stays null and is passed to
        /// the detail form as null.
        /// </summary>
        private string[] _styleLst;
        /// <summary>
        /// Remark given to rows that are on the handheld; CBtnClik and OKBtnClick compare against
        /// it to tell these rows apart from rows whose Remark is 服务器.
        /// </summary>
        private string _state = "未上传";
         #endregion

        #region 构造函数

        public FrmpandShelf()
        {
            InitializeComponent();
        }

        public FrmpandShelf(Entity.tc_Pand pandOrder)
        {
            InitializeComponent();

            #region 启用枪扫描
            // The scanner is switched on here and switched off in OnClosed.
            this.POS_ScanPowerOn();
            #endregion

            // Deleting from the grid itself is turned off, so rows are removed only through
            // CBtnClik on Backspace.
            dataGridEx1.CanDelete = false;        
            this._pandOrder = pandOrder;
            this.lblOrderNO.Text = pandOrder.Refno;           
            this.txtShelf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.text_keydown);
            // Binds the list while it is still empty; DelayLoad binds again after QueryPandDtData
            // has replaced the list.
            this.bindingSourceEx1.DataSource = this._shelflst;
        }
        #endregion

        #region 延时加载数据
        /// <summary>
        /// 延迟加载数据
        /// </summary>
        protected override void DelayLoad()
        {
            // QueryPandDtData assigns a new list object to _shelflst, so the binding source has to
            // be pointed at that object, not only reset.
            this.QueryPandDtData(); 
            this.bindingSourceEx1.DataSource = this._shelflst;
            this.bindingSourceEx1.ResetBindings(true);
         
        }
        #endregion

        #region F1帮助
        protected override void  Help()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("F3:新增货架盘点单\n\n");
            sb.Append("C:删除服务器货架数据\n\n");
            sb.Append("OK:查看货架明细\n\n");
            sb.Append("R:关闭本界面,返回上一级界面\n\n");
            this.HelpMessage = sb.ToString();
            base.Help();
        }
        #endregion    

        #region 事件方法

        #region 回车键
        /// <summary>
        /// 回车键事件
        /// </summary>
        protected override void  HAccept()
        {
            // Enter opens the current shelf only while the grid has focus; in the shelf box,
            // text_keydown handles Enter instead.
            if (this.dataGridEx1.Focused)
                this.OKBtnClick();
        }
        #endregion

        #region 确定按钮单击事件
        /// <summary>
        /// 确定按钮事件
        /// </summary>
        protected override void  link_OK_Click(object sender, EventArgs e)
        {
            // The OK button adds a new shelf, the same as F3; it does not open the current row.
            this.F3BtnClik();
             
        }
        #endregion

        # region 导航键点击事件
        /// <summary>
        /// 添加数据
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // 114 is F3 (add a shelf) and 8 is Backspace (delete the current row); 115, F4, is
            // caught but does nothing.
            switch (e.KeyValue)
            {
                case 114:
                    this.F3BtnClik();
                    break;
                case 8:
                    this.CBtnClik();
                    break;                
                case 115:
                   break;
            }
        }
        #endregion

        #region 窗体关闭
        protected override void OnClosed(EventArgs e)
        {
            // Removes the handler that the constructor attached, then turns the scanner off before
            // the base close runs.
            this.txtShelf.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.text_keydown);

            #region 禁用枪扫描
            this.POS_ScanPowerOff();
            #endregion

            base.OnClosed(e);
        }
        # endregion

        #region 扫描枪扫描
        /// <summary>
        /// 扫描枪扫描 
        /// </summary>
        protected override void HScan()
        {
            // Moving focus to the shelf box shows the scanned code there; an empty scan stops
            // before any search.
            this.txtShelf.Focus();
            this.txtShelf.Text = Utility.GetScanString(this.POS_ScanBarcode());

            if (String.IsNullOrEmpty(this.txtShelf.Text))
            {
                return;
            }

            findShelf();
        }
        #endregion
        #endregion

        #region 业务方法

        #region 查询盘点单数据
        /// <summary>
        /// 查询服务器，枪
        /// </summary>
        private void QueryPandDtData()
        {
            List<Entity.tc_Pand> pandlst = new List<Entity.tc_Pand>();
            try
            {
                //从服务器获取
                AsyncExecute.Show("下载数据", "正在获取数据。。。", exe =>
                {
                    // Replaces _shelflst with the server list. Handheld rows are appended after
                    // it, so server rows always come first in the grid.
                    this._shelflst = _pandBll.Online_GetBoxByMasterId(_pandOrder.Refno);
                   
                    if (_pandOrder.PandType == "2" || this._pandOrder.PandType == "6")
                    { this._styleLst = this._pandBll.Online_GetPandStyle(this._pandOrder.Refno); }

                    //从枪取数据
                    pandlst = this._pandBll.GetPand(this._pandOrder.Refno);
                    if (pandlst != null)
                    {
                        // Every handheld record gets _state as its Remark, so the same shelf code
                        // can appear twice: once from the server and once from the handheld.
                        // OKBtnClick checks for this case.
                        for (int i = 0; i < pandlst.Count; i++)
                        {
                            pandlst[i].Remark = this._state;
                            this._shelflst.Add(pandlst[i]);
                        }
                    }
                }, null, false, true, 1f);

                if (this._shelflst != null)
                {
                    // The count covers both server rows and handheld rows.
                    this.lblShelfQty.Text = this._shelflst.Count.ToString();
                }
            }
            catch
            {
                // Any exception during loading ends in this one generic error dialog, and the list
                // keeps whatever it held at that point.
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "数据取得失败!"); return;
            }
        }

        #endregion         

        #region OK键单击事件
        private void OKBtnClick()
        {
            string shelf = string.Empty;
            int NowRow = -1; //当前取到的行
            // When no row is current the index is -1, the list access below throws, and the catch
            // shows the error dialog.
            NowRow = this.dataGridEx1.CurrentRowIndex;
 
            try
            {
                if (this._shelflst.Count > 0)
                {
                    shelf = this._shelflst[NowRow].Shelf;

                    int j = 0;

                    // For a server row, look for another row with the same shelf code, such as a
                    // handheld row tagged with _state.
                    if (this._shelflst[NowRow].Remark == "服务器")
                    {  //查询已经保存到枪上的数据。

                        for (j = 0; j < this._shelflst.Count; j++)
                        {
                            if (shelf == this._shelflst[j].Shelf && NowRow != j)
                            {
                                // Yes opens the detail form in mode 1 and then removes the
                                // duplicate at j, whatever the form reports. No opens mode 2 and
                                // removes the duplicate only if the form reports a change.
                                if (DialogResult.Yes == MessageDialog.Instance.ShowQuentionDialog("系统提示", "枪上存在相同单号未上传的盘点单数据，是否覆盖?"))
                                {
                                    FrmPandOrderDetail frmOrderDetail = new FrmPandOrderDetail(this._pandOrder, shelf, this._styleLst, 1);
                                    frmOrderDetail.ShowDialog();
                                    if (frmOrderDetail._ModifyFig)
                                    {
                                        // The server row takes the _state Remark, and the
                                        // duplicate row is removed on the next step.
                                        this._shelflst[this.dataGridEx1.CurrentRowIndex].Remark = _state;
                                    }
                                    this._shelflst.RemoveAt(j);
                                    this.bindingSourceEx1.ResetBindings(true);
                                    this.lblShelfQty.Text = this._shelflst.Count.ToString();
                                    frmOrderDetail.Dispose();
                                }
                                else
                                {
                                        FrmPandOrderDetail frmOrderDetail = new FrmPandOrderDetail(this._pandOrder, shelf, this._styleLst, 2);
                                        frmOrderDetail.ShowDialog();
                                        if (frmOrderDetail._ModifyFig)
                                        {
                                            this._shelflst[this.dataGridEx1.CurrentRowIndex].Remark = this._state;
                                            this._shelflst.RemoveAt(j);
                                            this.bindingSourceEx1.ResetBindings(true);
                                            this.lblShelfQty.Text = this._shelflst.Count.ToString();
                                        }
                                        frmOrderDetail.Dispose();
                                }
                                // Only the first duplicate found is handled.
                                return;
                            }
                        }

                        // With no duplicate, the server shelf opens in mode 1 and is marked with
                        // _state if the form reports a change.
                        FrmPandOrderDetail frmNewPandOD = new FrmPandOrderDetail(this._pandOrder, shelf, this._styleLst, 1);
                        frmNewPandOD.ShowDialog();
                        if (frmNewPandOD._ModifyFig)
                        {
                            this._shelflst[this.dataGridEx1.CurrentRowIndex].Remark = _state;
                            this.bindingSourceEx1.ResetBindings(true);
                        }
                        frmNewPandOD.Dispose();
                    }
                    else
                    {
                        // Any row whose Remark is not 服务器 opens in mode 2; its Remark is reset to
                        // _state after a change, but the grid is not rebound here.
                        FrmPandOrderDetail frmOrder = new FrmPandOrderDetail(this._pandOrder, shelf, this._styleLst, 2);
                        frmOrder.ShowDialog();
                        if (frmOrder._ModifyFig)
                        {
                            this._shelflst[NowRow].Remark = this._state;
                        }
                        frmOrder.Dispose();
                    }
                }
            }
            catch
            {
                MessageDialog.Instance.ShowErrorsDialog("系统提示", "数据取到失败!"); return;
            }
        }
        #endregion                      

        #region 添加单据

        /// <summary>
        /// 添加单据
        /// </summary>
        private void F3BtnClik()
        {
            // The form gets the current list and reports its result back through _TotalQty and
            // _BoxNo.
            FrmPandOrderDetail pandod = new FrmPandOrderDetail(this._pandOrder, this._shelflst, this._styleLst);
            pandod.ShowDialog();           

            // A row is added only when the form records a nonzero total quantity. For example, if
            // the user leaves with a total of 0, nothing is added. The new row's shelf code comes
            // from _BoxNo, and it is tagged with _state.
            if (pandod._TotalQty != 0)
            {
                tc_Pand pandlist = new tc_Pand();
                pandlist.Shelf = pandod._BoxNo;
                pandlist.Remark = this._state;

                this._shelflst.Add(pandlist);
                bindingSourceEx1.ResetBindings(true);
                this.lblShelfQty.Text = this._shelflst.Count.ToString();
            }
            pandod.Dispose();
        }

        #endregion

        #region 扫描
        /// <summary>
        /// 扫描
        /// </summary>
        private void F4BtnClik()
        {
        }
        #endregion       

        #region 货架扫描
        /// <summary>
        /// 货架扫描
        /// </summary>        
        private void text_keydown(object sender, KeyEventArgs e)
        {
            // KeyValue 13 is Enter; the search runs only if Utility.azAZ09 accepts the text in the
            // box.
            if (e.KeyValue == 13 && Utility.azAZ09(this.txtShelf.Text))
            {
                this.findShelf();
            }
        }

        /// <summary>
        /// 查找货架
        /// </summary>
        /// <returns></returns>
        private bool findShelf()
        {
            int findRow = -1;

            // An empty box returns true without searching.
            if (!String.IsNullOrEmpty(this.txtShelf.Text))
            {
                for (int i = 0; i < this._shelflst.Count; i++)
                {
                    // The match is exact and case-sensitive; the first matching row gets focus,
                    // and its first cell is put into edit mode.
                    if (this._shelflst[i].Shelf == this.txtShelf.Text)
                    {
                        this.dataGridEx1.Focus();
                        this.dataGridEx1.EditCell(i, 0);

                        findRow = i;
                        break;
                    }
                }

                if (findRow == -1)
                {
                    MessageDialog.Instance.ShowInfoDialog("系统提示", "找不到该货架。");
                    return false;
                }
                // The box is cleared only after a match, so a code that was not found stays in the
                // box.
                this.txtShelf.Text = string.Empty;
            }
            return true;
        }
        #endregion

        #region 删除盘点数据
        /// <summary>
        /// 删除货架盘点数据
        /// </summary>
        private void CBtnClik()
        {
            bool flg = false;          

            try
            {
                // Backspace also deletes text in the shelf box, so no row is deleted while the box
                // has focus.
                if (this.txtShelf.Focused)
                {
                    return;
                }

                if (this.dataGridEx1.CurrentRowIndex >= 0)
                {
                    string BoxNo = this._shelflst[this.dataGridEx1.CurrentRowIndex].Shelf;

                    //服务器
                    if (this._shelflst[this.dataGridEx1.CurrentRowIndex].Remark == "服务器")
                    {
                        // Answering No returns at once; any other answer goes on to the delete.
                        if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", String.Format("是否删除服务器上{0}货架的盘点单数据？", BoxNo))) return;

                        AsyncExecute.Show("删除数据", "正在删除数据。。。", exe =>
                        {
                            //删除数据
                            flg = this._pandBll.Online_DeletePandBox(this._pandOrder.Refno, BoxNo);

                        }, null, false, true);

                        // If the server delete fails, nothing is removed and "删除失败" is shown.
                        if (flg)
                        {
                            this._shelflst.RemoveAt(this.dataGridEx1.CurrentRowIndex);
                            this.bindingSourceEx1.ResetBindings(true);
                        }
                        else
                        {
                            MessageDialog.Instance.ShowErrorsDialog("系统提示", "删除失败。"); return;
                        }
                    }
                    //枪端
                    else if (this._shelflst[this.dataGridEx1.CurrentRowIndex].Remark == this._state)
                    {
                        // Handheld rows are deleted locally with DeletePand, whose result is not
                        // checked; an exception from it leads to the catch.
                        if (DialogResult.No == MessageDialog.Instance.ShowQuentionDialog("系统提示", String.Format("是否删除枪上{0}货架的盘点单数据？", BoxNo))) return;

                        //删除数据
                        _pandBll.DeletePand(this._pandOrder.Refno, BoxNo);

                        this._shelflst.RemoveAt(this.dataGridEx1.CurrentRowIndex);
                        this.bindingSourceEx1.ResetBindings(true);
                    }
                    // A row whose Remark matches neither value stays in place, yet this count
                    // refresh and the success message still run.
                    this.lblShelfQty.Text = this._shelflst.Count.ToString();
                    MessageDialog.Instance.ShowInfoDialog("系统提示", "删除成功。");
                }
            }
            catch
            {

                MessageDialog.Instance.ShowErrorsDialog("系统提示", "删除失败。"); return;
            }
        }
        #endregion

        #endregion                                                   
      
    }
}
