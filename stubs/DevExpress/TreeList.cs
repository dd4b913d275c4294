// Stand-in for DevExpress WinForms (XtraTreeList): a working replacement built on System.Windows.Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class FocusedNodeChangedEventArgs : EventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
        public TreeListNode OldNode { get; }
        public TreeListNode Node { get; }
    }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class BeforeExpandEventArgs : EventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; }
        public bool CanExpand { get; set; } = true;
    }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance) { Node = node; Column = column; Appearance = appearance; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    /// <summary>
    /// A tree of nodes built with AppendNode, shown by a TreeView under a header with the first column's caption. A node with
    /// HasChildren shows an expand button before it has children; BeforeExpand is raised before a node opens, so that its handler can
    /// add them. NodeCellStyle is raised for each node as it is drawn (again after Invalidate), and the node is drawn in
    /// e.Appearance.Font (TreeListNode.Font).
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        const int HeaderHeight = 20;
        internal readonly TreeView View = new TreeView { Dock = DockStyle.Fill, HideSelection = false, DrawMode = TreeViewDrawMode.OwnerDrawText };
        TreeListNode focused;
        Form form;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            SetStyle(ControlStyles.ResizeRedraw, true);
            Controls.Add(View);
            View.AfterSelect += (s, e) => SetFocused(e.Node?.Tag as TreeListNode);
            View.BeforeExpand += (s, e) => { if (e.Node.Tag is TreeListNode node && !node.Opening(this)) e.Cancel = true; };
            View.DrawNode += DrawNode;
        }

        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public BehaviorOptions OptionsBehavior { get; } = new BehaviorOptions();
        public SelectionOptions OptionsSelection { get; } = new SelectionOptions();
        public ViewOptions OptionsView { get; } = new ViewOptions();

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeExpandEventHandler BeforeExpand;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub. In DevExpress, BeginInit holds back
        /// layout and repaints until the matching EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public override Rectangle DisplayRectangle => new Rectangle(0, HeaderHeight, Width, Math.Max(0, Height - HeaderHeight));

        /// <summary>Adds a node with the column values <paramref name="nodeData"/> (an object[]) under <paramref name="parentNode"/> (null: a root node).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            var node = new TreeListNode(this, parentNode, nodeData as object[] ?? new[] { nodeData });
            (parentNode?.Nodes ?? Nodes).Add(node);
            return node;
        }
        public void ClearNodes() => Nodes.Clear();

        /// <summary>The selected node; setting it selects the node and raises FocusedNodeChanged.</summary>
        public TreeListNode FocusedNode
        {
            get => focused;
            set { View.SelectedNode = value?.TreeNode; SetFocused(value); }
        }
        internal void SetFocused(TreeListNode node)
        {
            if (node == focused) return;
            TreeListNode old = focused;
            focused = node;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
        }
        internal bool RaiseBeforeExpand(TreeListNode node)
        {
            var e = new BeforeExpandEventArgs(node);
            BeforeExpand?.Invoke(this, e);
            return e.CanExpand;
        }

        void DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            if (!(e.Node.Tag is TreeListNode node)) { e.DrawDefault = true; return; }
            var appearance = new AppearanceObject { Font = e.Node.NodeFont ?? View.Font };
            NodeCellStyle?.Invoke(this, new GetCustomNodeCellStyleEventArgs(node, Columns.FirstOrDefault(), appearance));
            // This stub uses only the font set by a NodeCellStyle handler. ForeColor, BackColor
            // and TextOptions.HAlignment are ignored, whereas DevExpress paints the cell with
            // them.
            if (appearance.Font != null && !appearance.Font.Equals(e.Node.NodeFont ?? View.Font)) e.Node.NodeFont = appearance.Font;
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            if (selected) e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? View.Font, e.Bounds, selected ? SystemColors.HighlightText : View.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }

        // Repaints (and so restyles) the nodes when the tree or its form is invalidated.
        protected override void OnInvalidated(InvalidateEventArgs e) { base.OnInvalidated(e); View.Invalidate(); }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            form = FindForm();
            if (form != null) form.Invalidated += FormInvalidated;
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (form != null) form.Invalidated -= FormInvalidated;
            base.OnHandleDestroyed(e);
        }
        void FormInvalidated(object sender, InvalidateEventArgs e) => View.Invalidate();
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var header = new Rectangle(0, 0, Width, HeaderHeight);
            ControlPaint.DrawButton(e.Graphics, header, ButtonState.Normal);
            header.Inflate(-4, 0);
            // This stub draws only the first column's caption as the header and only each node's
            // first value as its text. The DevExpress TreeList shows a cell for every visible
            // column.
            TextRenderer.DrawText(e.Graphics, Columns.FirstOrDefault()?.Caption, Font, header, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
        internal void ColumnsChanged()
        {
            // If any column has a sort order, the TreeView sorts every level ascending by node
            // text, whatever column or direction was set. DevExpress sorts by that column's values
            // in the given direction.
            View.Sorted = Columns.Any(c => c.SortOrder != SortOrder.None);
            Invalidate(new Rectangle(0, 0, Width, HeaderHeight));
        }

        /// <summary>
        /// Editable is stored but never read in this stub; in DevExpress it lets cells open
        /// in-place editors.
        /// </summary>
        public class BehaviorOptions { public bool Editable { get; set; } = true; }
        public class SelectionOptions
        {
            public bool EnableAppearanceFocusedCell { get; set; } = true;
            public bool UseIndicatorForSelection { get; set; }
        }
        /// <summary>
        /// ShowIndicator is stored but no indicator column is drawn here, unlike DevExpress.
        /// </summary>
        public class ViewOptions { public bool ShowIndicator { get; set; } = true; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        readonly object[] values;
        TreeNode placeholder;

        internal TreeListNode(TreeList treeList, TreeListNode parent, object[] values)
        {
            TreeList = treeList;
            ParentNode = parent;
            this.values = values;
            TreeNode = new TreeNode(Convert.ToString(values.Length > 0 ? values[0] : null)) { Tag = this };
            Nodes = new TreeListNodes(treeList, this);
        }
        internal TreeNode TreeNode { get; }
        public TreeList TreeList { get; }
        public TreeListNode ParentNode { get; }
        public TreeListNodes Nodes { get; }
        public object Tag { get; set; }
        public object GetValue(int columnIndex) => values[columnIndex];

        /// <summary>True when the node has children or is said to have some: then it shows an expand button.</summary>
        public bool HasChildren
        {
            get => Nodes.Count > 0 || placeholder != null;
            set
            {
                if (value && Nodes.Count == 0 && placeholder == null) TreeNode.Nodes.Add(placeholder = new TreeNode());
                else if (!value && placeholder != null) DropPlaceholder();
            }
        }
        /// <summary>Setting true opens the node as a click on its button does: BeforeExpand first.</summary>
        public bool Expanded
        {
            get => TreeNode.IsExpanded;
            set { if (value) TreeNode.Expand(); else TreeNode.Collapse(); }
        }
        /// <summary>The font the node is shown in: the e.Appearance.Font that NodeCellStyle gave when the node was last drawn.</summary>
        public Font Font => TreeNode.NodeFont ?? TreeList.View.Font;

        internal void DropPlaceholder() { placeholder?.Remove(); placeholder = null; }
        internal bool Opening(TreeList treeList)
        {
            bool canExpand = treeList.RaiseBeforeExpand(this);
            if (Nodes.Count == 0) DropPlaceholder();
            return canExpand && Nodes.Count > 0;
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> nodes = new List<TreeListNode>();
        readonly TreeList treeList;
        readonly TreeListNode owner;

        internal TreeListNodes(TreeList treeList, TreeListNode owner) { this.treeList = treeList; this.owner = owner; }
        TreeNodeCollection ViewNodes => owner?.TreeNode.Nodes ?? treeList.View.Nodes;
        public int Count => nodes.Count;
        public TreeListNode this[int index] => nodes[index];
        internal void Add(TreeListNode node)
        {
            owner?.DropPlaceholder();
            nodes.Add(node);
            ViewNodes.Add(node.TreeNode);
        }
        public void Clear()
        {
            nodes.Clear();
            ViewNodes.Clear();
            if (treeList.FocusedNode != null && treeList.View.SelectedNode == null) treeList.SetFocused(null);
        }
        public IEnumerator<TreeListNode> GetEnumerator() => nodes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        string caption;
        SortOrder sortOrder;

        internal TreeList TreeList;
        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get => caption; set { caption = value; TreeList?.ColumnsChanged(); } }
        public SortOrder SortOrder { get => sortOrder; set { sortOrder = value; TreeList?.ColumnsChanged(); } }
        /// <summary>
        /// Visible and VisibleIndex are stored but never read in this stub, so hiding or reordering
        /// a column changes nothing on screen, unlike DevExpress.
        /// </summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public ColumnOptions OptionsColumn { get; } = new ColumnOptions();

        public class ColumnOptions
        {
            public bool AllowEdit { get; set; } = true;
            public bool AllowMove { get; set; } = true;
            public bool AllowSort { get; set; } = true;
            public bool ShowInCustomizationForm { get; set; } = true;
            public bool AllowMoveToCustomizationForm { get; set; } = true;
        }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        readonly TreeList treeList;
        internal TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }
        public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn column in columns) Add(column); }
        protected override void InsertItem(int index, TreeListColumn item)
        {
            base.InsertItem(index, item);
            item.TreeList = treeList;
            treeList.ColumnsChanged();
        }
    }
}
