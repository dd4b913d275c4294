/*
 * Holds read-only descriptions of template properties, whose fields are set by code in the same
 * assembly. It also holds a hashtable for enumeration values that keeps reverse and image lookups
 * updated through its indexer.
 */
using System;
using System.Collections;
using DevExpress.XtraBars;

namespace MEPIFCDictEdit.Data.IFCPropertySetTemplates
{
  public class IFCProperty
  {
    internal IFCPropertySetTemplate _owner;
    internal string _name;
    internal IFCKernel.IfcValue.ValueType _type;
    internal string _label;
    internal bool _isenum;
    internal bool _hasDefaultValue;
    internal string _defaultValue;

    public IFCPropertySetTemplate Owner { get { return _owner; } }
    public string Name { get { return _name; } }
    public IFCKernel.IfcValue.ValueType Type { get { return _type; } }
    public bool IsEnum { get { return _isenum; } }
    public string Label { get { return _label; } }
    public bool HasDefaultValue { get { return _hasDefaultValue; } }
    public object DefaultValue { get { return _defaultValue; } }
    public string XPathExpression { get { return string.Format("{0}/IFCProp[@name=\"{1}\"]", Owner.XPathExpression, _name); } }
  }
  public class IFCEnumProperty : Hashtable
  {
    private Hashtable _inverse = new Hashtable();
    private Hashtable _images = new Hashtable();
    public override object this[object key]
    {
      get { return base[key]; }
      // Each assignment maps the value back to its key and resets that key's image index to -1. If
      // two keys share a value, Inverse keeps the later key.
      set { base[key] = value; _inverse[value] = key; _images[key] = -1; }
    }
    public Hashtable Inverse {  get { return _inverse; } }
    public Hashtable Images { get { return _images; } }
  }
}
