// Stand-in for DevExpress WinForms (XtraLayout): a working replacement built on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout.Utils
{
    /// <summary>
    /// EndInit and each resize lay out the LayoutControl's items with plain controls. Each
    /// top-level item's control is placed at the item's Designer location, a row's last item is
    /// stretched to the right edge, and visible item texts are drawn as labels.
    /// </summary>
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
        public int Bottom { get; }
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public bool TextVisible { get; set; } = true;
        public Point Location { get; set; }
        public Size Size { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
        public ItemTextOptions OptionsItemText { get; } = new ItemTextOptions();
        public Utils.Padding Spacing { get; set; }
    }
    public class ItemTextOptions { public int TextToControlDistance { get; set; } }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
        public ContentAlignment ControlAlignment { get; set; }
        /// <summary>
        /// The text always sits left of the control; TextLocation is never read, unlike DevExpress.
        /// </summary>
        public Locations TextLocation { get; set; }
        public Size TextSize { get; set; }
        public int TextToControlDistance { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool FillControlToClientArea { get; set; } = true;
        public Size MaxSize { get; set; }
        public Size MinSize { get; set; }
        public Utils.Padding Padding { get; set; } = new Utils.Padding(5, 5, 5, 5);
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public ToolTipOptions OptionsToolTip { get; } = new ToolTipOptions();
        internal Rectangle TextBounds;
    }
    public class ToolTipOptions
    {
        public ToolTipIconType IconToolTipIconType { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
    }

    /// <summary>
    /// Places the controls of its Root group's items where the Designer put the items, the last item of a row reaching the right
    /// edge; an item with TextVisible shows its Text as a label left of its control.
    /// </summary>
    public class LayoutControl : Control, ISupportInitialize
    {
        const int Margin2 = 2;

        public LayoutControl() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }
        public LayoutControlGroup Root { get; set; }
        public bool AllowCustomizationMenu { get; set; }
        public bool AutoScroll { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { PerformLayout(); }

        /// <summary>
        /// Only items directly in Root are placed. Items inside nested groups get no bounds, unlike
        /// DevExpress, which lays out nested groups too.
        /// </summary>
        IEnumerable<LayoutControlItem> LaidItems => Root?.Items.OfType<LayoutControlItem>() ?? Enumerable.Empty<LayoutControlItem>();

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            foreach (LayoutControlItem item in LaidItems)
            {
                var r = new Rectangle(item.Location.X + Margin2, item.Location.Y + Margin2, item.Size.Width, item.Size.Height);
                if (!LaidItems.Any(o => o != item && o.Location.Y == item.Location.Y && o.Location.X > item.Location.X))
                    r.Width = Math.Max(0, ClientSize.Width - Margin2 - r.X);
                r = new Rectangle(r.X + item.Padding.Left, r.Y + item.Padding.Top,
                    Math.Max(0, r.Width - item.Padding.Left - item.Padding.Right), Math.Max(0, r.Height - item.Padding.Top - item.Padding.Bottom));
                int textWidth = 0;
                if (item.TextVisible)
                    textWidth = Math.Max(item.TextSize.Width, TextRenderer.MeasureText(item.Text ?? "", Font).Width) + item.TextToControlDistance;
                item.TextBounds = new Rectangle(r.X, r.Y, textWidth, r.Height);
                if (item.Control == null) continue;
                int width = r.Width - textWidth;
                if (item.MaxSize.Width > 0) width = Math.Min(width, item.MaxSize.Width);
                int height = Math.Min(item.Control.Height, r.Height);
                item.Control.Bounds = new Rectangle(r.X + textWidth, r.Y + (r.Height - height) / 2, Math.Max(0, width), height);
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (LayoutControlItem item in LaidItems.Where(i => i.TextVisible))
                TextRenderer.DrawText(e.Graphics, item.Text, Font, item.TextBounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
