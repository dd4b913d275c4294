/*
 * Holds the identity of a node in a catalog tree (catalog, part, domain, part type and subtype)
 * and classifies it. A node with a domain and a nonzero type is a catalog entry when it has a part
 * ID, and a domain-type node when it has none.
 */
using System;
using Autodesk.Aec.Building.DatabaseServices;

namespace MEPIFCDictEdit.Data
{
	public class TreeNodeData
	{
		private System.Guid _CatalogID = System.Guid.Empty;
        private System.Guid _PartID = System.Guid.Empty;
        private Domain _Domain;
        private Autodesk.Aec.Building.DatabaseServices.Type _PartType;
        private string _PartSubType = string.Empty;

        public System.Guid CatalogID { get { return this._CatalogID; } set { this._CatalogID = value; } }
        public System.Guid PartID { get { return this._PartID; } set { this._PartID = value; } }
        public Domain Domain { get { return this._Domain; } set { this._Domain = value; } }
        public Autodesk.Aec.Building.DatabaseServices.Type PartType { get { return this._PartType; } set { this._PartType = value; } }
        public string PartSubType { get { return this._PartSubType; } set { this._PartSubType = value; } }

		public System.Guid DictionaryDataTableGuid
		{
			get
			{
				// A domain-type node maps to a proxy table ID generated from its numeric domain
				// and type. Every other node returns PartID as it is.
				return IsDomainType ? MEPIFCCommon.Data.IFCDictionaryDataSet.GenerateProxyTableName((int)this.Domain, (int)this.PartType) : this.PartID;
			}
		}

		public TreeNodeData()
		{
		}

        /// <summary>
        /// Copies every field from src; if src.PartSubType is null, ToCharArray throws.
        /// </summary>
        public TreeNodeData(TreeNodeData src) : this()
        {
            this.CatalogID = new System.Guid(src.CatalogID.ToByteArray());
            this.PartID = new System.Guid(src.PartID.ToByteArray());
            this.Domain = src.Domain;
            this.PartType = src.PartType;
            this.PartSubType = new string(src.PartSubType.ToCharArray());
        }

		public bool IsCatalogEntry
        {
            get { return (this.Domain != Domain.NoDomain && this.PartType != 0 && this.PartID != Guid.Empty); }
        }

        /// <summary>
        /// This check differs from IsCatalogEntry only in the PartID test, so no node is both. A
        /// node with NoDomain or type 0 is neither.
        /// </summary>
        public bool IsDomainType
        {
            get { return (this.Domain != Domain.NoDomain && this.PartType != 0 && this.PartID == Guid.Empty); }
        }
    }
}
