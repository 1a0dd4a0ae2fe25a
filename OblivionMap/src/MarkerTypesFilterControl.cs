/*
 * Shows a tree of checkable marker types, one node per MarkerIconType value, and keeps
 * m_checkedTypes in step with the checks. It raises EventCheckedObjectTypeChanged with that same
 * list as sender. Batch changes clear m_bIsNeedPostEvent, so AfterCheck ignores each node and a
 * single event follows the whole batch.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OblivionMap
{
    public partial class MarkerTypesFilterControl : UserControl
    {
        List<MarkerIconType> m_checkedTypes =new List<MarkerIconType>();
        /// <summary>
        /// While false, treeObjTypes_AfterCheck neither edits the list nor raises the event.
        /// </summary>
        bool m_bIsNeedPostEvent = true;

        public List<MarkerIconType> CheckedTypes
        {
            get { return m_checkedTypes; }
        }

        public MarkerTypesFilterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must hold one image per enum value in enum order, because FillObjectTypesList uses each
        /// value's integer as its image index.
        /// </summary>
        public ImageList IconsList
        {
            set
            {
                treeObjTypes.ImageList = value;
            }
        }

        private void CheckUncheckAllTypes(bool IsCheck)
        {
            // Set so the per-node AfterCheck calls below do nothing; the list is edited here
            // instead.
            m_bIsNeedPostEvent = false;
            foreach (TreeNode node in treeObjTypes.Nodes)
            {
                node.Checked = IsCheck;
             
                // Removed first, so a type already in the list is not added twice.
                m_checkedTypes.Remove((MarkerIconType)node.Tag);
                if (IsCheck)
                    m_checkedTypes.Add((MarkerIconType)node.Tag);
            }

            EventCheckedObjectTypeChanged(m_checkedTypes, EventArgs.Empty);
            m_bIsNeedPostEvent = true;
        }

        private void chkbxAll_CheckedChanged(object sender, EventArgs e)
        {
            // Forced back to checked so the box acts as a button; the CheckedChanged that this
            // raises again returns at once, so the batch runs once.
            if (this.chkbxAll.Checked) return;
            this.chkbxAll.Checked = true;
            CheckUncheckAllTypes(true);           
        }

        private void chkbxUnCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors chkbxAll: the box snaps back to unchecked and clears every type.
            if (!this.chkbxUnCheckAll.Checked) return;
            this.chkbxUnCheckAll.Checked = false;
            CheckUncheckAllTypes(false);
        }

        /// <summary>
        /// Starts with every type checked and listed, and raises no event.
        /// </summary>
        public void FillObjectTypesList()
        {
            m_bIsNeedPostEvent = false;
            foreach (MarkerIconType type in Enum.GetValues(typeof(MarkerIconType)))
            {
                TreeNode node = this.treeObjTypes.Nodes.Add(MarkerControl.GetMarkerIconTypeRusDescription(type));
                node.Tag = type;
                node.ImageIndex = (int)type;
                node.SelectedImageIndex = node.ImageIndex;
                node.Checked = true;

                m_checkedTypes.Add(type);

            }
            m_bIsNeedPostEvent = true;
        }

        private void treeObjTypes_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_bIsNeedPostEvent)
            {
                if (e.Node.Checked)
                    m_checkedTypes.Add((MarkerIconType)e.Node.Tag);
                else
                    m_checkedTypes.Remove((MarkerIconType)e.Node.Tag);

                EventCheckedObjectTypeChanged(m_checkedTypes, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Invoked without a null check, so it must be assigned before the user changes any check
        /// or uses the select-all boxes.
        /// </summary>
        public EventHandler EventCheckedObjectTypeChanged;
    }
} 
