// Stand-in for DevExpress WinForms (XtraBars, XtraBars.Docking): a working replacement built on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// BarManager.EndInit turns each Bar's links into a MenuStrip, StatusStrip or ToolStrip inside
    /// a BarDockControl, built on System.Windows.Forms. Each BarItem keeps the strip items it made
    /// and pushes later setting changes to them. DockPanel is a docked Panel that draws its own
    /// header.
    /// </summary>
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    [Flags] public enum BarCanDockStyle { Top = 4, Bottom = 16, Standalone = 32 }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarStaticItemSize { None, Content, Spring }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container.Add(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public string PaintStyleName { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    /// <summary>A command or text of the bars. Its settings can be read and set at any time; the strip items made from it follow them.</summary>
    public class BarItem : Component
    {
        readonly List<ToolStripItem> links = new List<ToolStripItem>();
        string caption, hint;
        Image glyph;
        bool enabled = true;
        BarItemVisibility visibility;

        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public string Caption { get => caption; set { caption = value; UpdateLinks(); } }
        /// <summary>Shown as the item's tool tip.</summary>
        public string Hint { get => hint; set { hint = value; UpdateLinks(); } }
        public Image Glyph { get => glyph; set { glyph = value; UpdateLinks(); } }
        public bool Enabled { get => enabled; set { enabled = value; UpdateLinks(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; UpdateLinks(); } }

        public event ItemClickEventHandler ItemClick;
        /// <summary>Clicks the item as the user does: raises ItemClick if the item is enabled.</summary>
        public void PerformClick() { if (Enabled) ItemClick?.Invoke(this, new ItemClickEventArgs(this)); }

        internal ToolStripItem CreateLink(bool inMenu)
        {
            ToolStripItem link = NewLink(inMenu);
            links.Add(link);
            UpdateLink(link);
            return link;
        }
        protected virtual ToolStripItem NewLink(bool inMenu) => new ToolStripLabel();
        protected virtual void UpdateLink(ToolStripItem link)
        {
            link.Text = Caption;
            link.Image = Glyph;
            link.ToolTipText = Hint;
            link.Enabled = Enabled;
            link.Visible = Visibility == BarItemVisibility.Always || Visibility == BarItemVisibility.OnlyInRuntime;
        }
        void UpdateLinks() { foreach (ToolStripItem link in links) UpdateLink(link); }
    }

    public class BarButtonItem : BarItem
    {
        protected override ToolStripItem NewLink(bool inMenu)
        {
            ToolStripItem link = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            link.Click += (s, e) => PerformClick();
            return link;
        }
        protected override void UpdateLink(ToolStripItem link)
        {
            base.UpdateLink(link);
            if (link is ToolStripButton) link.DisplayStyle = Glyph != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
        }
    }

    public class BarSubItem : BarItem
    {
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        protected override ToolStripItem NewLink(bool inMenu)
        {
            var menu = new ToolStripMenuItem();
            menu.DropDownItems.AddRange(BarManager.CreateLinks(LinksPersistInfo, true));
            return menu;
        }
    }

    public class BarEditItem : BarItem
    {
        public RepositoryItem Edit { get; set; }
        public int Width { get; set; }
        protected override ToolStripItem NewLink(bool inMenu)
        {
            // Only a progress-bar editor becomes a hosted control. Any other Edit falls back to a
            // plain label showing the caption, unlike DevExpress, which shows the editor itself in
            // the bar.
            if (!(Edit is RepositoryItemProgressBar)) return base.NewLink(inMenu);
            var bar = new ToolStripProgressBar { Width = Width };
            // Mono's finaliser of a never-disposed ToolStripControlHost calls into X11 after it has shut down, and crashes.
            GC.SuppressFinalize(bar);
            return bar;
        }
    }

    public class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public int Width { get; set; }
        protected override ToolStripItem NewLink(bool inMenu) => new ToolStripStatusLabel
        {
            Spring = AutoSize == BarStaticItemSize.Spring,
            TextAlign = TextAlignment == StringAlignment.Near ? ContentAlignment.MiddleLeft
                : TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter,
        };
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public Point FloatLocation { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public BarOptions OptionsBar { get; } = new BarOptions();
        public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
        /// <summary>The strip the bar became when its BarManager's initialisation ended; null before.</summary>
        public ToolStrip Strip { get; internal set; }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool DrawSizeGrip { get; set; }
    }

    /// <summary>
    /// Turns its Bars into strips when its initialisation ends (EndInit, after the Designer has placed every control): the main menu
    /// into a MenuStrip, the status bar into a StatusStrip, other bars into ToolStrips, each inside its dock control. The first four
    /// plain BarDockControls in DockControls are docked top, bottom, left and right, as the Designer adds them.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }
        public BarManager(IContainer container) { container.Add(this); }

        /// <summary>
        /// These options are only stored and no strip reads them, so the bars cannot be customised
        /// at runtime, unlike DevExpress.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool ShowFullMenus { get; set; }
        public bool ShowFullMenusAfterDelay { get; set; }
        public int MaxItemId { get; set; }
        public BarAndDockingController Controller { get; set; }
        public Docking.DockManager DockManager { get; set; }
        public Control Form { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => CreateStrips();

        void CreateStrips()
        {
            var sides = new Dictionary<BarDockStyle, BarDockControl>();
            var order = new[] { (BarDockStyle.Top, DockStyle.Top), (BarDockStyle.Bottom, DockStyle.Bottom), (BarDockStyle.Left, DockStyle.Left), (BarDockStyle.Right, DockStyle.Right) };
            foreach (BarDockControl control in DockControls.Where(c => !(c is StandaloneBarDockControl)).Take(4))
            {
                control.Dock = order[sides.Count].Item2;
                sides[order[sides.Count].Item1] = control;
            }
            // Docked strips stack from the last added outwards, so the lowest DockRow is added last.
            foreach (Bar bar in Bars.OrderByDescending(b => b.DockRow))
            {
                BarDockControl target = bar.DockStyle == BarDockStyle.Standalone ? bar.StandaloneBarDockControl
                    : sides.TryGetValue(bar.DockStyle, out BarDockControl side) ? side : null;
                // A bar whose DockStyle is None, or whose side has no dock control, is not shown
                // at all, unlike DevExpress, where None makes the bar float.
                if (target == null) continue;
                ToolStrip strip = bar == MainMenu ? new MenuStrip() : bar == StatusBar ? new StatusStrip() : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
                strip.Text = bar.Text;
                strip.Items.AddRange(CreateLinks(bar.LinksPersistInfo, bar == MainMenu));
                target.AddStrip(strip);
                bar.Strip = strip;
                if (strip is MenuStrip menu && Form is Form form) form.MainMenuStrip = menu;
            }
        }

        internal static ToolStripItem[] CreateLinks(List<LinkPersistInfo> links, bool inMenu)
        {
            var items = new List<ToolStripItem>();
            foreach (LinkPersistInfo link in links)
            {
                if (link.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(link.Item.CreateLink(inMenu));
            }
            return items.ToArray();
        }
    }

    /// <summary>Holds strips, stacked from the top, and is as high as they are.</summary>
    public class BarDockControl : Control
    {
        internal void AddStrip(ToolStrip strip)
        {
            strip.Dock = DockStyle.Top;
            Controls.Add(strip);
            strip.SizeChanged += (s, e) => FitStrips();
            FitStrips();
        }
        void FitStrips() { Height = Controls.Cast<Control>().Sum(c => c.Height); }
    }

    public class StandaloneBarDockControl : BarDockControl
    {
        public bool AutoSizeInLayoutControl { get; set; }
    }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class DockManager : Component, ISupportInitialize
    {
        public DockManager() { }
        public DockManager(IContainer container) { container.Add(this); }
        public BarAndDockingController Controller { get; set; }
        public Control Form { get; set; }
        public List<DockPanel> HiddenPanels { get; } = new List<DockPanel>();
        public List<DockPanel> RootPanels { get; } = new List<DockPanel>();
        public List<string> TopZIndexControls { get; } = new List<string>();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class DockPanelOptions
    {
        /// <summary>
        /// These options are only stored; the panel offers no docking, floating or close button for
        /// them to switch off.
        /// </summary>
        public bool AllowDockBottom { get; set; } = true;
        public bool AllowDockTop { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
    }

    /// <summary>A panel docked to a side of the form, with its Text in a header; a Hidden one is not shown.</summary>
    public class DockPanel : Panel
    {
        const int HeaderHeight = 19;
        DockingStyle dock;
        DockVisibility visibility;

        public DockPanel()
        {
            Padding = new Padding(2, HeaderHeight + 2, 2, 2);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }
        public new DockingStyle Dock
        {
            get => dock;
            set
            {
                dock = value;
                // Float maps to DockStyle.None, which leaves the panel where it is inside its
                // parent, unlike DevExpress, which moves a floating panel into its own window.
                base.Dock = value == DockingStyle.Left ? DockStyle.Left : value == DockingStyle.Right ? DockStyle.Right
                    : value == DockingStyle.Top ? DockStyle.Top : value == DockingStyle.Bottom ? DockStyle.Bottom
                    : value == DockingStyle.Fill ? DockStyle.Fill : DockStyle.None;
            }
        }
        public DockVisibility Visibility
        {
            get => visibility;
            // AutoHide keeps the panel fully shown, unlike DevExpress, which collapses it to a tab
            // at the form's edge.
            set { visibility = value; Visible = value != DockVisibility.Hidden; }
        }
        public Guid ID { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        public Size FloatSize { get; set; }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var header = new Rectangle(0, 0, Width, HeaderHeight);
            using (var brush = new SolidBrush(SystemColors.ControlDark)) e.Graphics.FillRectangle(brush, header);
            header.Inflate(-4, 0);
            TextRenderer.DrawText(e.Graphics, Text, Font, header, SystemColors.ControlLightLight, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }
    }
}
