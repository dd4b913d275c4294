/*
 * Supplies the editor control that works with RepositoryItemVectorEdit. Its static constructor
 * registers the editor, its EditorTypeName matches the repository item's, and Properties returns
 * the settings typed as that item.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
namespace MEPIFCDictEdit.Controls.VectorEdit
{
  [ToolboxItem(true), DesignTimeVisible(true), DisplayName("Vector Edit")]
  public class VectorEditCtrl : PopupContainerEdit
  {
    static VectorEditCtrl() 
    {
      RepositoryItemVectorEdit.RegisterVectorEdit();
    }

    public VectorEditCtrl()
    {
      ;
    }

    public override string EditorTypeName
    { get { return RepositoryItemVectorEdit.VectorEditTypeName; } }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public new RepositoryItemVectorEdit Properties
    {
      // Returns null if the underlying properties are of some other repository type.
      get { return base.Properties as RepositoryItemVectorEdit; }
    }
  }
}
