/*
 * Search panel that shows markers in a tree grouped by type, with groups sorted by their Russian
 * label. Every assignment of MarkerControls and every keystroke in the search box calls
 * UpdateData, which rebuilds one node per MarkerIconType, records each node's index after sorting,
 * and then adds the visible markers whose caption contains the search text as case-insensitive
 * children. Type nodes that end up with no children are then removed. Double-clicking a marker
 * node raises DoChangeMarkerControl with that marker as sender.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace OblivionMap
{
    public class SearchMarkerControl : UserControl
    {
        private TreeView treeObjects;
        private TextBox txtSearch;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Raised with the chosen MarkerControl as sender, only when a child node, not a type
        /// group, is double-clicked.
        /// </summary>
        public EventHandler DoChangeMarkerControl;
        private List<MarkerControl> m_MarkerControls;
        /// <summary>
        /// Node image indexes equal the MarkerIconType numeric values, so the assigned list must
        /// hold icons in enum order.
        /// </summary>
        public ImageList IconsList
        {
            set 
            {
                treeObjects.ImageList = value;
            }
        }
        /// <summary>
        /// Maps each type to its group node's index after sorting; FillObjects depends on it, so
        /// FillObjTypes must run first.
        /// </summary>
        Dictionary<MarkerIconType, int> m_ObjTypesInd;
        public SearchMarkerControl()
        {
            InitializeComponent();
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
            this.txtSearch = new TextBox();
            this.treeObjects = new TreeView();
            this.SuspendLayout();
            // 
            // txtSearch
            // 
            this.txtSearch.Dock = DockStyle.Top;
            this.txtSearch.Location = new Point(0, 0);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new Size(202, 20);
            this.txtSearch.TabIndex = 0;
            this.txtSearch.TextChanged += new EventHandler(this.txtSearch_TextChanged);
            // 
            // treeObjects
            // 
            this.treeObjects.Dock = DockStyle.Fill;
            this.treeObjects.Location = new Point(0, 20);
            this.treeObjects.Name = "treeObjects";
            this.treeObjects.ShowNodeToolTips = true;
            this.treeObjects.Size = new Size(202, 157);
            this.treeObjects.TabIndex = 4;
            this.treeObjects.AfterCheck += new TreeViewEventHandler(this.treeObjects_AfterCheck);
            this.treeObjects.DoubleClick += new EventHandler(this.treeObjects_DoubleClick);
            this.treeObjects.BeforeCheck += new TreeViewCancelEventHandler(this.treeObjects_BeforeCheck);
            // 
            // SearchControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.treeObjects);
            this.Controls.Add(this.txtSearch);
            this.Name = "SearchControl";
            this.Size = new Size(202, 177);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public List<MarkerControl> MarkerControls
        {
            get 
            {
                return m_MarkerControls;
            }
            set 
            { 
                m_MarkerControls = value;
                UpdateData();
            }
        }
        void ClearEmptyObjTypeNodes()
        {
            // Walks backwards so that RemoveAt does not shift nodes not yet visited; removing the
            // dictionary entry keeps the map in step with the remaining groups.
            for (int i = treeObjects.Nodes.Count - 1; i > -1; i--)
            {
                if (!(treeObjects.Nodes[i].Nodes.Count > 0))
                {
                    m_ObjTypesInd.Remove((MarkerIconType)treeObjects.Nodes[i].Tag);
                    treeObjects.Nodes.RemoveAt(i);
                }
            }
        }
        void ClearObjects()
        {
            foreach (TreeNode node in treeObjects.Nodes)
            {
                node.Nodes.Clear();
            }
        }
        void FillObjects()
        {
            ClearObjects();
            if (m_MarkerControls != null)
            {
                TreeNode node,tn;
                foreach (MarkerControl navObj in this.m_MarkerControls)
                {
                    // An empty search box matches every visible marker, because every string
                    // contains the empty string.
                    if (navObj.MarkerVisible&&(navObj.Caption.ToLower().Contains(txtSearch.Text.ToLower())))
                    {
                        node = new TreeNode();
                        node.Text = (navObj.Caption??"")+" ["+MarkerControl.GetMarkerIconTypeRusDescription(navObj.ObjectType)+"]";
                        node.Tag = navObj;
                        node.ImageIndex = (int)navObj.ObjectType;
                        node.SelectedImageIndex = node.ImageIndex;
                        // Looked up before any group is removed, so the stored sorted indexes are
                        // still valid here.
                        tn = treeObjects.Nodes[m_ObjTypesInd[navObj.ObjectType]];
                        tn.Nodes.Add(node);                        
                    }
                }
                ClearEmptyObjTypeNodes();
            }
        }
        void FillObjTypes()
        {
            treeObjects.Nodes.Clear();
            TreeNode node;
            MarkerIconType[] ets;
            ets = (MarkerIconType[])Enum.GetValues(typeof(MarkerIconType));
            foreach (MarkerIconType ObjType in ets)
            {
                node = new TreeNode(MarkerControl.GetMarkerIconTypeRusDescription(ObjType));
                node.Tag = ObjType;
                node.ImageIndex = (int)ObjType;
                node.SelectedImageIndex = (int)ObjType;
                treeObjects.Nodes.Add(node);
            }
            // Sorting by label reorders the groups, which is why the indexes are recorded only
            // afterwards.
            treeObjects.Sort();
            this.m_ObjTypesInd = new Dictionary<MarkerIconType, int>();
            int i = 0;
            foreach(TreeNode typeNode in treeObjects.Nodes)
            {
                m_ObjTypesInd.Add((MarkerIconType)typeNode.Tag, i++);
            }
        }
        private void treeObjects_AfterCheck(object sender, TreeViewEventArgs e)
        {
        }

        private void treeObjects_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
        }
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            UpdateData();
        }
        private void treeObjects_DoubleClick(object sender, EventArgs e)
        {
            if ((treeObjects.SelectedNode != null) &&
                 (treeObjects.SelectedNode.Parent != null) && 
                 (DoChangeMarkerControl != null))
            {
                DoChangeMarkerControl((MarkerControl)treeObjects.SelectedNode.Tag, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Rebuilds the whole tree from scratch, so any expansion or selection state is lost on
        /// each call.
        /// </summary>
        public void UpdateData()
        {
            FillObjTypes();
            FillObjects();
        }
    }
}
