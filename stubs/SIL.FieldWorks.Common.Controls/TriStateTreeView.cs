// Stand-in for SIL FieldWorks' TriStateTreeView, which is not served: a TreeView with check boxes whose nodes are checked,
// unchecked or mixed. Checking or unchecking a node does the same to all nodes below it; a node with children is checked
// when all of them are, unchecked when none are, and mixed otherwise (shown ticked with grey text). Only the members the
// MediaManager importer calls are here. Unchecked and UncheckedNormal are the same state.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SIL.FieldWorks.Common.Controls
{
    public class TriStateTreeView : TreeView
    {
        public enum CheckState
        {
            Unchecked = 0,
            UncheckedNormal = Unchecked,
            CheckedNormal = 1,
            Mixed = 2
        }

        private List<TreeNode> _changed;

        public TriStateTreeView()
        {
            CheckBoxes = true;
        }

        public CheckState GetChecked(TreeNode node)
        {
            if (node.Nodes.Count == 0)
            {
                return node.Checked ? CheckState.CheckedNormal : CheckState.Unchecked;
            }
            CheckState first = GetChecked(node.Nodes[0]);
            foreach (TreeNode child in node.Nodes)
            {
                if (GetChecked(child) != first)
                {
                    return CheckState.Mixed;
                }
            }
            return first;
        }

        /// <summary>
        /// Sets the node and all nodes below it, updates the nodes above it, then raises AfterCheck for each node that
        /// changed, so that handlers see the whole tree in its new state.
        /// </summary>
        public void SetChecked(TreeNode node, CheckState state)
        {
            List<TreeNode> changed = new List<TreeNode>();
            _changed = changed;
            try
            {
                SetSubtree(node, state != CheckState.Unchecked);
                for (TreeNode parent = node.Parent; parent != null; parent = parent.Parent)
                {
                    Show(parent);
                }
            }
            finally
            {
                _changed = null;
            }
            foreach (TreeNode changedNode in changed)
            {
                base.OnAfterCheck(new TreeViewEventArgs(changedNode, TreeViewAction.Unknown));
            }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (_changed != null)
            {
                _changed.Add(e.Node);
                return;
            }
            SetChecked(e.Node, e.Node.Checked ? CheckState.CheckedNormal : CheckState.Unchecked);
            base.OnAfterCheck(e);
        }

        private void SetSubtree(TreeNode node, bool isChecked)
        {
            node.Checked = isChecked;
            node.ForeColor = Color.Empty;
            foreach (TreeNode child in node.Nodes)
            {
                SetSubtree(child, isChecked);
            }
        }

        private void Show(TreeNode node)
        {
            CheckState state = GetChecked(node);
            node.Checked = state != CheckState.Unchecked;
            node.ForeColor = state == CheckState.Mixed ? SystemColors.GrayText : Color.Empty;
        }
    }
}
