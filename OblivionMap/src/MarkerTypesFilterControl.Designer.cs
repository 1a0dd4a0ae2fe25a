using System;
using System.Windows.Forms;



namespace OblivionMap
{
    partial class MarkerTypesFilterControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeObjTypes = new System.Windows.Forms.TreeView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkbxUnCheckAll = new System.Windows.Forms.CheckBox();
            this.chkbxAll = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeObjTypes
            // 
            this.treeObjTypes.CheckBoxes = true;
            this.treeObjTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeObjTypes.Location = new System.Drawing.Point(0, 0);
            this.treeObjTypes.Name = "treeObjTypes";
            this.treeObjTypes.ShowLines = false;
            this.treeObjTypes.ShowNodeToolTips = true;
            this.treeObjTypes.ShowPlusMinus = false;
            this.treeObjTypes.ShowRootLines = false;
            this.treeObjTypes.Size = new System.Drawing.Size(245, 253);
            this.treeObjTypes.TabIndex = 3;
            this.treeObjTypes.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeObjTypes_AfterCheck);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chkbxUnCheckAll);
            this.panel3.Controls.Add(this.chkbxAll);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 253);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(245, 24);
            this.panel3.TabIndex = 4;
            // 
            // chkbxUnCheckAll
            // 
            this.chkbxUnCheckAll.AutoSize = true;
            this.chkbxUnCheckAll.Location = new System.Drawing.Point(22, 4);
            this.chkbxUnCheckAll.Name = "chkbxUnCheckAll";
            this.chkbxUnCheckAll.Size = new System.Drawing.Size(15, 14);
            this.chkbxUnCheckAll.TabIndex = 1;
            this.toolTip1.SetToolTip(this.chkbxUnCheckAll, "Снять выделение со всех");
            this.chkbxUnCheckAll.UseVisualStyleBackColor = true;
            this.chkbxUnCheckAll.CheckedChanged += new System.EventHandler(this.chkbxUnCheckAll_CheckedChanged);
            // 
            // chkbxAll
            // 
            this.chkbxAll.AutoSize = true;
            this.chkbxAll.Checked = true;
            this.chkbxAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkbxAll.Location = new System.Drawing.Point(3, 4);
            this.chkbxAll.Name = "chkbxAll";
            this.chkbxAll.Size = new System.Drawing.Size(15, 14);
            this.chkbxAll.TabIndex = 0;
            this.toolTip1.SetToolTip(this.chkbxAll, "Выделить все");
            this.chkbxAll.UseVisualStyleBackColor = true;
            this.chkbxAll.CheckedChanged += new System.EventHandler(this.chkbxAll_CheckedChanged);
            // 
            // ObjectTypesFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeObjTypes);
            this.Controls.Add(this.panel3);
            this.Name = "ObjectTypesFilterControl";
            this.Size = new System.Drawing.Size(245, 277);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TreeView treeObjTypes;
        private Panel panel3;
        private CheckBox chkbxUnCheckAll;
        private CheckBox chkbxAll;
        private ToolTip toolTip1;


    }
}
