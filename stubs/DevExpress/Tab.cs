// Stand-in for DevExpress WinForms (XtraTab): a working replacement built on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Bottom, Left, Right }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page) { PrevPage = prevPage; Page = page; }
        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    /// <summary>Tab pages; a page whose PageVisible is false leaves the tabs and comes back in its place when it is true again.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        readonly List<XtraTabPage> allPages = new List<XtraTabPage>();
        XtraTabPage selected, wanted;

        public event TabPageChangedEventHandler SelectedPageChanged;

        public TabHeaderLocation HeaderLocation
        {
            get => (TabHeaderLocation)Alignment;
            set => Alignment = (TabAlignment)value;
        }
        /// <summary>The shown page; setting a page not (yet) among the tabs selects it once it is there.</summary>
        public XtraTabPage SelectedTabPage
        {
            get => SelectedTab as XtraTabPage;
            set { wanted = value; if (TabPages.Contains(value)) { SelectedTab = value; SelectionChanged(); } }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { if (wanted != null) SelectedTabPage = wanted; }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is XtraTabPage page && !allPages.Contains(page)) { allPages.Add(page); page.Owner = this; }
        }
        protected override void OnSelectedIndexChanged(EventArgs e) { base.OnSelectedIndexChanged(e); SelectionChanged(); }
        void SelectionChanged()
        {
            XtraTabPage previous = selected;
            selected = SelectedTabPage;
            if (selected != previous) SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, selected));
        }

        internal void ShowPage(XtraTabPage page, bool show)
        {
            if (show == TabPages.Contains(page)) return;
            XtraTabPage current = SelectedTabPage;
            if (show) TabPages.Insert(allPages.TakeWhile(p => p != page).Count(p => TabPages.Contains(p)), page);
            else TabPages.Remove(page);
            if (current != page && current != null && SelectedTab != current) SelectedTab = current;
            SelectionChanged();
        }
    }

    public class XtraTabPage : TabPage
    {
        bool pageVisible = true;

        internal XtraTabControl Owner;
        public bool PageVisible
        {
            get => pageVisible;
            set { pageVisible = value; Owner?.ShowPage(this, value); }
        }
    }
}
