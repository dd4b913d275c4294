// Stand-in for DevExpress WinForms (Utils, LookAndFeel, Skins, Data): a working replacement built on System.Windows.Forms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum DefaultBoolean { True, False, Default }
    public enum Locations { Default, Left, Top, Right, Bottom }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }

    public class ToolTipItem { public string Text { get; set; } }
    public class SuperToolTip { public List<ToolTipItem> Items { get; } = new List<ToolTipItem>(); }

    /// <summary>Colours, font and text alignment of a painted element; Changed is raised when the font or colours change.</summary>
    public class AppearanceObject
    {
        Font font; Color foreColor, backColor;
        public event EventHandler Changed;
        public Font Font { get => font; set { font = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color ForeColor { get => foreColor; set { foreColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color BackColor { get => backColor; set { backColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }
    public class AppearanceOptions { public bool UseFont { get; set; } }
    public class TextOptions { public HorzAlignment HAlignment { get; set; } }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        /// <summary>
        /// These settings are stored but never applied to painting in this stub, unlike DevExpress,
        /// where they choose the theme the controls are drawn with.
        /// </summary>
        public bool UseWindowsXPTheme { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container.Add(this); }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}

namespace DevExpress.Skins
{
    public class SkinManager
    {
        // The stand-in draws no skins, so there is nothing to switch off.
        public static void DisableFormSkins() { }
        public static void DisableMdiFormSkins() { }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
