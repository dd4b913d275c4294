/*
 * Reads an XML document of IFCPSet elements, each tagged with numeric domain and type attributes,
 * and builds property-set templates, enum value tables and images from it on demand. The
 * constructor rejects a document with an unnamed or duplicate-named set before any lookup can run.
 * GetTemplateFor, GetImagesFor and GetTemplateByName first store a domain/type pair in the
 * container's current fields, and GetTemplate copies that pair into each template it builds. Built
 * templates and enums are cached per XPath string, so repeated lookups through the same path
 * return the same instance.
 */
using System;
using System.IO;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Drawing;

namespace MEPIFCDictEdit.Data.IFCPropertySetTemplates
{
    #region IFCPropertySetTemplate
    /// <summary>
    /// A template is a dictionary of its properties keyed by property name; its internal fields are
    /// filled only by GetTemplate when the set is first read.
    /// </summary>
    public class IFCPropertySetTemplate : Dictionary<string, IFCProperty>
    {
        public static readonly int ProxyDomain = -1;
        public static readonly int ProxyPartType = -1;

        internal int _MEPDomain = -1;
        internal int _MEPPartType = -1;
        internal string _Name = String.Empty;
        internal IFCPropertySetTemplates _Owner = null;

        public IFCPropertySetTemplates Owner
        {
            get { return _Owner; }
        }

        public string Name
        {
            get { return _Name; }
        }

        public int MEPDomain
        {
            get { return _MEPDomain; }
        }

        public int MEPPartType
        {
            get { return _MEPPartType; }
        }

        public string XPathExpression
        {
            get
            {
                return string.Format("/IFCPSets/IFCPSet[@domain=\"{0}\"][@type=\"{1}\"]",
                    _MEPDomain, _MEPPartType);
            }
        }
    }

    #endregion

    #region IFCPropertySetTemplates

    /// <summary>
    /// A read-only XPath document that also serves as the factory and cache for templates, enums
    /// and images built from its sets.
    /// </summary>
    public class IFCPropertySetTemplates : XPathDocument
    {
        private XPathNavigator navigator;

        private Hashtable propertyMapCache = new Hashtable();
        private Hashtable enumCache = new Hashtable();

        private int currentMEPDomain = -1;
        private int currentMEPPartType = -1;

        /// <summary>
        /// The constructor throws from CheckValidity, so an instance exists only when every set has
        /// a unique, non-blank name.
        /// </summary>
        public IFCPropertySetTemplates(TextReader reader)
            : base(reader)
        {
            navigator = this.CreateNavigator();
            this.CheckValidity();
        }

        public int CurrentMEPDomain
        {
            get { return currentMEPDomain; }
            set { currentMEPDomain = value; }
        }

        public int CurrentMEPPartType
        {
            get { return currentMEPPartType; }
            set { currentMEPPartType = value; }
        }
 
        /// <summary>
        /// With the default -1 values this selects sets whose domain and type attributes are the
        /// text "-1".
        /// </summary>
        public string CurrentXPathExpression
        {
            get
            {
                return string.Format("/IFCPSets/IFCPSet[@domain=\"{0}\"][@type=\"{1}\"]",
                    currentMEPDomain, currentMEPPartType);
            }
        }
        
        public ImageArray GetImagesFor(int mepDomain, int mepType)
        {
            this.currentMEPDomain = mepDomain;
            this.currentMEPPartType = mepType;
            return this.GetImages();
        }

        /// <summary>
        /// Uses the first set matching the current pair and returns null when none matches.
        /// Otherwise the array is sized to the number of image children, and each child's inner XML
        /// is Base64-decoded into a Bitmap.
        /// </summary>
        public ImageArray GetImages()
        {
            ImageArray ret = null;

            string xPath = this.CurrentXPathExpression;

            XPathNavigator nav = this.navigator.SelectSingleNode(xPath);

            if (nav == null)
            {
                return ret;
            }

            XPathNodeIterator nit = nav.Select("image");

            if (nit != null)
            {
                ret = new ImageArray(nit.Count);

                while (nit.MoveNext())
                {
                    byte[] b = Convert.FromBase64String(nit.Current.InnerXml);
                    ret.Add(new Bitmap(new MemoryStream(b, false)));
                }
            }

            return ret;
        }

        public IFCPropertySetTemplate GetTemplateFor(int mepDomain, int mepType)
        {
            this.currentMEPDomain = mepDomain;
            this.currentMEPPartType = mepType;
            return this.GetTemplate();
        }

        /// <summary>
        /// Returns set names in document order; any XPath error is swallowed, leaving whatever was
        /// collected, possibly an empty list.
        /// </summary>
        public List<string> GetTemplateNames()
        {
            List<string> ret = new List<string>();

            try
            {
                XPathNodeIterator nit;
                nit = navigator.Select("/IFCPSets/IFCPSet");
                while (nit.MoveNext())
                {
                    ret.Add(nit.Current.GetAttribute("name", string.Empty));
                }
            }
            catch
            {
            }

            return ret;
        }

        /// <summary>
        /// Unlike GetTemplateFor, this filter leaves the current domain/type pair untouched.
        /// </summary>
        public List<string> GetTemplateNamesFor(int domain, int type)
        {
            List<string> ret = new List<string>();

            string xPath = string.Format(
                "/IFCPSets/IFCPSet[@domain=\"{0}\"][@type=\"{1}\"]",
                domain, type);

            try
            {
                XPathNodeIterator nit;
                nit = navigator.Select(xPath);
                
                while (nit.MoveNext())
                {
                    ret.Add(nit.Current.GetAttribute("name", string.Empty));
                }
            }
            catch
            {
            }

            return ret;
        }

        /// <summary>
        /// The current pair is set from the matched set's attributes before GetTemplate runs, so
        /// the template records its own domain and type; a missing or non-numeric attribute makes
        /// Convert.ToInt32 throw. The cache key is the name path, so the same set fetched by
        /// domain/type becomes a separate instance.
        /// </summary>
        public IFCPropertySetTemplate GetTemplateByName(string name)
        {
            IFCPropertySetTemplate ret = null;

            string xPath = string.Format("/IFCPSets/IFCPSet[@name={0}]", ToXPathLiteral(name));
            XPathNavigator nav = navigator.SelectSingleNode(xPath);
            
            if (nav == null)
            {
                return ret;
            }

            this.currentMEPDomain = Convert.ToInt32(nav.GetAttribute("domain", string.Empty));
            this.currentMEPPartType = Convert.ToInt32(nav.GetAttribute("type", string.Empty));

            return GetTemplate(xPath);
        }

        /// <summary>
        /// XPath 1.0 string literals have no escape character, so the quote style is chosen from
        /// the content. A value holding both quote kinds is split at each double quote: a"b'c
        /// becomes concat("a", '"', "b'c").
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
                value = string.Empty;

            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";

            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";

            return "concat(\"" + value.Replace("\"", "\", '\"', \"") + "\")";
        }


        /// <summary>
        /// A null path means the current domain/type selector. Only the first matching set is read.
        /// A miss returns null and is not cached, so it is queried again on the next call. The new
        /// template takes the current pair, which callers must have set beforehand.
        /// </summary>
        public IFCPropertySetTemplate GetTemplate(string xPath = null)
        {
            IFCPropertySetTemplate ret = null;

            xPath = xPath ?? this.CurrentXPathExpression;

            if (!propertyMapCache.ContainsKey(xPath))
            {
                XPathNavigator nav = navigator.SelectSingleNode(xPath);

                if (nav == null)
                {
                    return ret;
                }

                XPathNodeIterator nit = nav.Select("IFCProp");

                if (nit != null)
                {
                    ret = new IFCPropertySetTemplate();
                    ret._Owner = this;
                    ret._Name = nav.GetAttribute("name", string.Empty);
                    ret._MEPDomain = currentMEPDomain;
                    ret._MEPPartType = currentMEPPartType;

                    // A set with no IFCProp children still yields and caches an empty template.
                    if (nit.Count > 0)
                    {
                        while (nit.MoveNext())
                        {
                            IFCProperty prop = new IFCProperty();
                            prop._owner = ret; // Context

                            prop._name = nit.Current.GetAttribute("name", string.Empty);
                            prop._label = nit.Current.GetAttribute("label", string.Empty);

                            // The attribute is prefixed before a case-insensitive parse, so
                            // type="Real" is looked up as "IfcReal".
                            string type = "Ifc" + nit.Current.GetAttribute("type", string.Empty);
                            prop._type = IFCKernel.IfcValue.ValueType.IfcValue;

                            try
                            {
                                prop._type = (IFCKernel.IfcValue.ValueType)Enum.Parse(typeof(IFCKernel.IfcValue.ValueType), type, true);
                            }
                            catch
                            {
                                // something has gone wrong, but we need to cope
                                // because from time to time Autodesk documentation
                                // provides some not supported types
                                // so we set them to None
                                prop._type = IFCKernel.IfcValue.ValueType.None;
                            }

                            // Only a subtype of "enum", in any case, marks the property; GetEnum
                            // returns null for all others.
                            if (string.Equals(nit.Current.GetAttribute("subtype", string.Empty), "enum", StringComparison.InvariantCultureIgnoreCase))
                            {
                                prop._isenum = true;
                            }

                            string strVal = nit.Current.GetAttribute("value", string.Empty);

                            // An empty or absent value attribute both mean no default, so an
                            // explicit empty default cannot be expressed.
                            if (strVal != string.Empty)
                            {
                                prop._hasDefaultValue = true;
                                prop._defaultValue = strVal;
                            }


                            // Dictionary.Add throws on a repeated property name within one set,
                            // which aborts the build before anything is cached.
                            ret.Add(prop._name, prop);
                        }
                    }

                    this.propertyMapCache[xPath] = ret;
                    return ret;
                }
            }

            // Cache hit: the stored instance is returned, carrying the domain/type recorded when
            // it was first built.
            ret = this.propertyMapCache[xPath] as IFCPropertySetTemplate;
            return ret;

        }
        
        /// <summary>
        /// Returns null for non-enum properties. Enum entries are read from the property's XPath
        /// plus /enum and cached under that XPath. Each value maps to its label, or to itself when
        /// the label is blank. A later entry with the same value overwrites an earlier one.
        /// </summary>
        public IFCEnumProperty GetEnum(IFCProperty property)
        {
            IFCEnumProperty ret = null;

            if (property.IsEnum)
            {
                if (!enumCache.ContainsKey(property.XPathExpression))
                {
                    XPathNodeIterator nit;
                    nit = navigator.Select(property.XPathExpression + "/enum");
                    ret = new IFCEnumProperty();

                    int image = -1;
                    while (nit.MoveNext())
                    {
                        string value = nit.Current.GetAttribute("value", string.Empty);
                        string label = nit.Current.GetAttribute("label", string.Empty);
                        if(label.Length == 0)
                        {
                            label = value;
                        }

                        ret[value] = label;

                        try
                        {
                            // A missing or non-numeric image attribute leaves the index at -1
                            // rather than failing the whole enum.
                            image = Convert.ToInt32(nit.Current.GetAttribute("image", string.Empty));
                        }
                        catch
                        {
                            image = -1;
                        }

                        ret.Images[value] = image;
                    }

                    // An enum with no entries is cached too, as an empty table.
                    enumCache[property.XPathExpression] = ret;
                    return ret;
                }
                else
                {
                    ret = enumCache[property.XPathExpression] as IFCEnumProperty;
                }
            }

            return ret;
        }

        /// <summary>
        /// Names are trimmed before checking, and StringDictionary keys are case-insensitive, so
        /// "Pump" and " pump" count as duplicates here even though GetTemplateByName matches names
        /// exactly.
        /// </summary>
        private void CheckValidity()
        {
            StringDictionary all = new StringDictionary();
            XPathNodeIterator nit = navigator.Select("/IFCPSets/IFCPSet");

            while (nit.MoveNext())
            {
                string n = nit.Current.GetAttribute("name", string.Empty).Trim();
                if (n.Length == 0)
                    throw new UnnamedIFCPSetException();

                if (all.ContainsKey(n))
                    throw new DuplicatedIFCPSetNameException();

                all.Add(n, n);
            }
        }
    }
    #endregion

    /// <summary>
    /// Thrown by CheckValidity when a set's name is blank after trimming; carries no message.
    /// </summary>
    public class UnnamedIFCPSetException : Exception
    {
        public UnnamedIFCPSetException()
        {
        }
    }

    /// <summary>
    /// Thrown by CheckValidity when two sets share a name, compared trimmed and case-insensitively.
    /// </summary>
    public class DuplicatedIFCPSetNameException : Exception
    {
        public DuplicatedIFCPSetNameException()
        {
        }
    }
}
