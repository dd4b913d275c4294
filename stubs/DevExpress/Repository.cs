// Stand-in for DevExpress WinForms (XtraEditors repository items and editor registration): a working replacement built on System.Windows.Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor; editors showing it follow its changes (Changed, held back between BeginUpdate and EndUpdate).</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        /// <summary>
        /// Repository items hold editor settings and raise an internal Changed event when ReadOnly,
        /// TextEditStyle, Sorted or the combo items change; the event is held back while an update
        /// count is open. CreateEditor looks the item's EditorTypeName up in the static editor
        /// registry and hands the new editor the item as its Properties.
        /// </summary>
        bool readOnly;
        int updateCount;

        internal event EventHandler Changed;

        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public string NullText { get; set; } = "";
        public bool ReadOnly { get => readOnly; set { readOnly = value; OnChanged(); } }
        public virtual string EditorTypeName => "";

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (--updateCount == 0) OnChanged(); }
        internal void OnChanged() { if (updateCount == 0) Changed?.Invoke(this, EventArgs.Empty); }

        public virtual void Assign(RepositoryItem item)
        {
            Name = item.Name;
            AutoHeight = item.AutoHeight;
            Enabled = item.Enabled;
            NullText = item.NullText;
            ReadOnly = item.ReadOnly;
        }

        /// <summary>A new editor of the type registered for EditorTypeName, with this item as its Properties.</summary>
        public BaseEdit CreateEditor()
        {
            var editor = (BaseEdit)Activator.CreateInstance(EditorRegistrationInfo.Default.Editors[EditorTypeName].EditorType);
            editor.SetProperties(this);
            return editor;
        }
    }

    public class MaskProperties
    {
        /// <summary>
        /// Only RegEx is acted on; any other MaskType lets all text through in Accepts, unlike
        /// DevExpress, which enforces numeric, date and other masks.
        /// </summary>
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool IgnoreMaskBlank { get; set; } = true;

        /// <summary>Whether the mask lets <paramref name="text"/> through (a RegEx mask must match the whole text).</summary>
        public bool Accepts(string text) =>
            MaskType != MaskType.RegEx || (text.Length == 0 && IgnoreMaskBlank) || Regex.IsMatch(text, "^(?:" + EditMask + ")$");
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public override string EditorTypeName => "TextEdit";
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        TextEditStyles textEditStyle;

        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnChanged(); } }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public bool PopupSizeable { get; set; } = true;
        public bool ShowPopupCloseButton { get; set; } = true;

        public event CancelEventHandler QueryPopUp;
        public event EventHandler Popup;
        public event CloseUpEventHandler CloseUp;
        internal void RaiseQueryPopUp(object editor, CancelEventArgs e) => QueryPopUp?.Invoke(editor, e);
        internal void RaisePopup(object editor) => Popup?.Invoke(editor, EventArgs.Empty);
        internal void RaiseCloseUp(object editor, CloseUpEventArgs e) => CloseUp?.Invoke(editor, e);
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        bool sorted;

        public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(this); }
        public override string EditorTypeName => "ComboBoxEdit";
        public ComboBoxItemCollection Items { get; }
        public bool Sorted { get => sorted; set { sorted = value; OnChanged(); } }

        /// <summary>Raised with the editor (a ComboBoxEdit) as sender.</summary>
        public event EventHandler SelectedIndexChanged;
        internal void RaiseSelectedIndexChanged(object editor) => SelectedIndexChanged?.Invoke(editor, EventArgs.Empty);
    }

    public class ComboBoxItemCollection : IEnumerable
    {
        readonly List<object> items = new List<object>();
        readonly RepositoryItem owner;
        int updateCount;

        internal ComboBoxItemCollection(RepositoryItem owner) { this.owner = owner; }
        public int Count => items.Count;
        public object this[int index] => items[index];
        public int IndexOf(object item) => item == null ? -1 : items.IndexOf(item);
        public void Add(object item) { items.Add(item); Changed(); }
        public void AddRange(ICollection collection) { foreach (object item in collection) items.Add(item); Changed(); }
        public void Clear() { items.Clear(); Changed(); }
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (--updateCount == 0) Changed(); }
        void Changed() { if (updateCount == 0) owner.OnChanged(); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName => "PopupContainerEdit";
        public PopupContainerControl PopupControl { get; set; }

        /// <summary>Raised with the editor as sender: the text it shows for e.EditValue.</summary>
        public event QueryDisplayTextEventHandler QueryDisplayText;
        /// <summary>Raised with the editor as sender when the drop-down closes: e.Value becomes the editor's value.</summary>
        public event QueryResultValueEventHandler QueryResultValue;
        internal void RaiseQueryDisplayText(object editor, QueryDisplayTextEventArgs e) => QueryDisplayText?.Invoke(editor, e);
        internal void RaiseQueryResultValue(object editor, QueryResultValueEventArgs e) => QueryResultValue?.Invoke(editor, e);
    }

    public class RepositoryItemGridLookUpEdit : RepositoryItemPopupBase
    {
        GridView view;

        public override string EditorTypeName => "GridLookUpEdit";
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        /// <summary>The settings of the drop-down grid.</summary>
        public GridView View => view ?? (view = new GridView());
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public override string EditorTypeName => "CheckEdit";
        public bool AllowGrayed { get; set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public override string EditorTypeName => "PictureEdit";
        public PictureSizeMode SizeMode { get; set; }
    }

    /// <summary>
    /// No EditorTypeName is given, so CreateEditor finds no registered editor and throws. This is
    /// unlike DevExpress, whose progress bar item names its own editor.
    /// </summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
    }

    public class PersistentRepository : Component
    {
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { container.Add(this); }
        public List<RepositoryItem> Items { get; } = new List<RepositoryItem>();
    }
}

namespace DevExpress.XtraEditors.Registrator
{
    [AttributeUsage(AttributeTargets.Class)]
    public class UserRepositoryItemAttribute : Attribute
    {
        public UserRepositoryItemAttribute(string registerMethodName) { RegisterMethodName = registerMethodName; }
        public string RegisterMethodName { get; }
    }

    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, object painter,
            bool designTimeVisible, Image image, Type accessibleType)
        {
            // The view-info type, painter, design-time flag, image and accessible type are dropped
            // here, unlike DevExpress, whose EditorClassInfo keeps them.
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
        }
        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
    }

    public class EditorClassInfoCollection
    {
        readonly Dictionary<string, EditorClassInfo> byName = new Dictionary<string, EditorClassInfo>();
        /// <summary>Registers (or registers again) the editor named info.Name.</summary>
        public void Add(EditorClassInfo info) { byName[info.Name] = info; }
        public EditorClassInfo this[string name] => byName.TryGetValue(name, out EditorClassInfo info) ? info : null;
    }

    /// <summary>The editors by name: the built-in ones and those registered by the program (RepositoryItem.EditorTypeName names one).</summary>
    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();
        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        EditorRegistrationInfo()
        {
            Register("TextEdit", typeof(TextEdit), typeof(Repository.RepositoryItemTextEdit));
            Register("CheckEdit", typeof(CheckEdit), typeof(Repository.RepositoryItemCheckEdit));
            Register("ComboBoxEdit", typeof(ComboBoxEdit), typeof(Repository.RepositoryItemComboBox));
            Register("PictureEdit", typeof(PictureEdit), typeof(Repository.RepositoryItemPictureEdit));
            Register("PopupContainerEdit", typeof(PopupContainerEdit), typeof(Repository.RepositoryItemPopupContainerEdit));
            Register("GridLookUpEdit", typeof(GridLookUpEdit), typeof(Repository.RepositoryItemGridLookUpEdit));
        }
        void Register(string name, Type editor, Type properties) => Editors.Add(new EditorClassInfo(name, editor, properties, null, null, true, null, null));
    }
}
