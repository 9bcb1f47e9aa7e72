/*
 * Lets the user choose shelves from stocktake sheets and upload them to the server. On load, the
 * rows from PandBLL.GetPand become a two-level tree: one node per reference number with its
 * shelves below it. Each shelf node carries the reference number in Tag and the shelf name in
 * Text. F4, the OK link and btnExOK_Click all run Upload, which collects the checked shelves, asks
 * for confirmation and hands them to UploadPand. UploadPand sends each shelf's detail rows in a
 * background step, marks a shelf as uploaded locally only after the server accepts it, and closes
 * the form once every shelf has gone through.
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

namespace Zenbenia.POS.Stock
{
    /// <summary>
    /// 盘点单上传
    /// </summary>
    public class frmPandUpLoadCondition : BaseForm
    {

        private IContainer components;

        private TreeView tvPand;

        private string _masterID = string.Empty;

        

        public frmPandUpLoadCondition()
        {
            InitializeComponent();
            // Both constructors attach the same two key handlers, and OnClosed detaches them
            // again.
            this.KeyDown += new KeyEventHandler(this.frmPandUpLoadCondition_KeyDown);
            this.tvPand.KeyDown+=new KeyEventHandler(tvPand_KeyDown);
            
        }


        public frmPandUpLoadCondition(string masterid)
        {
            InitializeComponent();
            _masterID = masterid;
            this.KeyDown += new KeyEventHandler(this.frmPandUpLoadCondition_KeyDown);
            this.tvPand.KeyDown += new KeyEventHandler(tvPand_KeyDown);
        }
 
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
            this.tvPand = new System.Windows.Forms.TreeView();
            this.PanConent.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanConent
            // 
            this.PanConent.Controls.Add(this.tvPand);
            this.PanConent.Location = new System.Drawing.Point(0, 48);
            this.PanConent.Size = new System.Drawing.Size(240, 238);
            // 
            // tvPand
            // 
            this.tvPand.CheckBoxes = true;
            this.tvPand.Location = new System.Drawing.Point(3, 3);
            this.tvPand.Name = "tvPand";
            this.tvPand.Size = new System.Drawing.Size(231, 232);
            this.tvPand.TabIndex = 4;
            this.tvPand.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvPand_AfterCheck);

            // 
            // frmPandUpLoadCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ExitVisible = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.HelpVisible = true;
            this.MinimizeBox = false;
            this.Name = "frmPandUpLoadCondition";
            this.OKText = "F4:上传";
            this.OKVisible = true;
            this.Text = "上传盘点单";
            this.Title = "上传盘点单";
            this.PanConent.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the help text line by line; base.Help then shows HelpMessage, so the message must
        /// be set before that call.
        /// </summary>
        protected override void Help()
        {
            StringBuilder str = new StringBuilder();
            str.Append("F4:上传盘点单\n\n");
           
            str.Append("OK:选择货架\n\n");

            str.Append("R:关闭本界面,返回上一级界面\n\n");

            this.HelpMessage = str.ToString();

            base.Help();
        }

        /// <summary>
        /// 确定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void link_OK_Click(object sender, EventArgs e)
        {
            Upload();
        }


        private void frmPandUpLoadCondition_KeyDown(object sender, KeyEventArgs e)
        {
            // Key value 115 is the F4 key code and 27 is the Escape key code. At form level Enter
            // (13) does nothing, because tvPand_KeyDown uses Enter to toggle a shelf's check box.
            switch (e.KeyValue)
            {
                case 115:   //F4
                    this.Upload();
                    break;
                case 27:    //R
                    this.Close();
                    break;
                case 13:
                    break;
                default: break;
            }
        } 

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            this.KeyDown -= new KeyEventHandler(this.frmPandUpLoadCondition_KeyDown);
            this.tvPand.KeyDown -= new KeyEventHandler(tvPand_KeyDown);
        }
 
        /// <summary>
        /// Loading runs base.OnLoad first and then rebuilds the tree from scratch. Any failure
        /// while fetching or building shows a warning and closes the form, so the form never stays
        /// open with a partial tree.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            PandBLL pand = new PandBLL();
            List<tc_Pand> PandList = new List<tc_Pand>();
            try
            {
                
                this.tvPand.Nodes.Clear();
                PandList = pand.GetPand(string.Empty);  //显示所有
               
                AddTreeNode(PandList);
                // The tree is expanded so that shelf nodes, the only nodes Upload reads, are
                // visible and checkable right away.
                this.tvPand.ExpandAll();

            }
            catch
            {
                MessageBox.Show("数据取得失败！", "错误", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                this.Close();
            }
        }
       

        /// <summary>
        /// OK事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExOK_Click(object sender, EventArgs e)
        {
            this.Upload();
        }

        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 树型键盘确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvPand_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter toggles the selected node's check box. On a reference-number node this also
            // cascades to its shelves through tvPand_AfterCheck.
            if (e.KeyValue == 13 && tvPand.SelectedNode != null)
            {
                tvPand.SelectedNode.Checked = !tvPand.SelectedNode.Checked;
            }
        }
        /// <summary>
        /// 选择父节点时，所有子节点都选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvPand_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting a child's Checked raises AfterCheck again for that child. Shelf nodes have
            // no children, so the cascade stops after one level.
            if (e.Node.Nodes.Count > 0)
            {
                foreach (TreeNode nd in e.Node.Nodes)
                {
                    nd.Checked = e.Node.Checked;
                }
            }
        }

        /// <summary>
        /// 树形加载
        /// </summary>
        /// <param name="lst"></param>
        private void AddTreeNode(List<tc_Pand> lst)
        {
            // strRefNo tracks the reference number of the current parent node. A new parent is
            // created only when the number changes, so rows must arrive grouped by Refno. For
            // example, the rows A/s1, A/s2, B/s3 give parent A with s1 and s2, and parent B with
            // s3. If the rows come as A, B, A, two separate A parents are created.
            string strRefNo = string.Empty;
            TreeNode newNode1 = new TreeNode();
            TreeNode newNode2;

            for (int i = 0; i < lst.Count; i++)
            {
                if (strRefNo != lst[i].Refno)
                {
                    newNode1 = new TreeNode();
                    newNode1.Tag = lst[i].Refno;
                    newNode1.Text = "编号: " + lst[i].Refno;
                    this.tvPand.Nodes.Add(newNode1);
                    strRefNo = lst[i].Refno;
                }
                newNode2 = new TreeNode();
                // Each shelf node stores its parent's reference number in Tag so that Upload and
                // UploadPand can work on shelf nodes alone.
                newNode2.Tag = strRefNo;
                newNode2.Text = lst[i].Shelf;
                newNode1.Nodes.Add(newNode2);
            }
        }

        /// <summary>
        /// 上传事件
        /// </summary>
        private void Upload()
        {
            List<TreeNode> lstTreeNode = new List<TreeNode>();
            

            //判断子节点是否有人选择
            for (int i = 0; i < tvPand.Nodes.Count; i++)
            {
                // Only second-level (shelf) nodes are read. A checked parent counts only through
                // the children that its check cascaded to.
                for (int j = 0; j < tvPand.Nodes[i].Nodes.Count; j++)
                {
                    if (tvPand.Nodes[i].Nodes[j].Checked)
                    {
                        // Copies of the nodes are collected so that the list holds just the
                        // Tag/Text pairs, which are the reference number and the shelf.
                        TreeNode newNode2 = new TreeNode();
                        newNode2.Tag = tvPand.Nodes[i].Nodes[j].Tag;
                        newNode2.Text = tvPand.Nodes[i].Nodes[j].Text;
                        lstTreeNode.Add(newNode2);
                    }
                }
            }
            // If nothing is checked, the user is prompted to pick a shelf and nothing is sent.
            if (lstTreeNode.Count>0)
            {
                if (DialogResult.Yes == MessageBox.Show("是否上传货架盘点单？", "上传提示", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    UploadPand(lstTreeNode);
                }
            }
            else
            {
                MessageBox.Show("请选择上传货架！", "上传提示", MessageBoxButtons.OK, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1);
            }
            
        }
        /// <summary>
        /// 上传盘点单
        /// </summary>
        /// <param name="lstTreeNode"></param>
        private void UploadPand(List<TreeNode> lstTreeNode)
        {
            PandBLL pandBll = new PandBLL();
            List<tc_PandDt> pandDtLst = new List<tc_PandDt>();
            string storeid = string.Empty;
            bool flg = false;
            // Shelves are processed in order inside the background step. A failure stops the loop,
            // so shelves processed earlier stay uploaded and marked, and later ones are not sent.
            AsyncExecute.Show("上传数据", "正在上传盘点单。。。", exe =>
            {
                try
                {
                    for (int i = 0; i < lstTreeNode.Count; i++)
                    {
                       // For each shelf, the store ID is looked up from the reference number, the
                       // detail rows come from the reference number plus the shelf name, and these
                       // are posted together with Online_InsertPand.
                       storeid= pandBll.getstoreid((lstTreeNode[i].Tag).ToString());
                       pandDtLst = pandBll.GetPandDetail((lstTreeNode[i].Tag).ToString(), lstTreeNode[i].Text);
                       flg = pandBll.Online_InsertPand(pandDtLst,storeid);
                       if (flg)
                       {
                           // The local mark is written only after the server accepted the rows, so
                           // a refused shelf stays unmarked and can be uploaded again.
                           pandBll.UpdateUpPand((lstTreeNode[i].Tag).ToString(), lstTreeNode[i].Text);
                       }
                       else
                       {
                           // A refusal is turned into an exception so it takes the same path as a
                           // call that failed.
                           throw new Exception();
                       }
                    }
                }
                catch
                {
                    // Any error from any shelf, or a shelf the server refuses, aborts the remaining
                    // shelves and is rethrown with a single message for AsyncExecute to handle.
                    flg = false;
                    throw new Exception("上传失败，单据有问题或网络出现故障！");
                }
                
            }, null, false, true);
            // flg is true only when every shelf was accepted: any failure has cleared it above.
            if (flg)
            {
                MessageBox.Show("上传成功！", "上传提示", MessageBoxButtons.OK, MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);
                this.Close();
            } 
        }
    }
 }
