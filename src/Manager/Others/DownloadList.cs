/*
 * A small modal dialog lets the user tick which of three download categories to fetch. The caller
 * reads the three read-only check properties together with the DialogResult once the dialog
 * closes. OK comes from the OK button or Enter, Cancel comes from Escape, and Abort comes from the
 * cancel button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zenbenia.Skins;
using Zenbenia.ControlEx;
using Zenbenia.Config;

namespace Zenbenia.POS.Manager.Others
{
    public class DownloadList : Form
    {
        private IContainer components;
        private CheckBox cheBase;
        private CheckBox cheComm;
        private CheckBox cheBig;
        private Button btnCancel;
        private Button btnOk;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public DownloadList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each property reads the check box state directly; nothing is copied when the dialog
        /// closes.
        /// </summary>
        public bool CheckBigFile
        {
            get { return cheBig.Checked; }
        }

        public bool CheckCommonFile
        {
            get { return cheComm.Checked; }
        }

        public bool CheckBase
        {
            get { return cheBase.Checked; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.cheBase = new System.Windows.Forms.CheckBox();
            this.cheComm = new System.Windows.Forms.CheckBox();
            this.cheBig = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cheBase
            // 
            this.cheBase.Location = new System.Drawing.Point(35, 15);
            this.cheBase.Name = "cheBase";
            this.cheBase.Size = new System.Drawing.Size(92, 19);
            this.cheBase.TabIndex = 0;
            this.cheBase.Text = "基础数据";
            // 
            // cheComm
            // 
            this.cheComm.Location = new System.Drawing.Point(35, 40);
            this.cheComm.Name = "cheComm";
            this.cheComm.Size = new System.Drawing.Size(120, 19);
            this.cheComm.TabIndex = 1;
            this.cheComm.Text = "常用文件";
            // 
            // cheBig
            // 
            this.cheBig.Location = new System.Drawing.Point(35, 65);
            this.cheBig.Name = "cheBig";
            this.cheBig.Size = new System.Drawing.Size(92, 19);
            this.cheBig.TabIndex = 2;
            this.cheBig.Text = "大文件";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnCancel.Location = new System.Drawing.Point(117, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(54, 20);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(21, 98);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(54, 20);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // downloadList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(190, 123);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cheBig);
            this.Controls.Add(this.cheComm);
            this.Controls.Add(this.cheBase);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(30, 80);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "downloadList";
            this.Text = "download List";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.downloadList_KeyDown);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// KeyPreview is set, so Escape (27) and Enter (13) reach this handler even while a check
        /// box has focus; Escape yields Cancel, not the Abort that the cancel button returns.
        /// </summary>
        private void downloadList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyValue)
            {
                case 27: 
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    break;
                case 13: 
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    break;
            }
        }

    }
}
