namespace MEPIFCCommon.Data
{
	/// <summary>
	/// The kind of a dictionary row (the Type column holds it as a short).
	/// </summary>
	public enum PropertyType : short
	{
		/// <summary>
		/// The default for an unset Type column.
		/// </summary>
		UNDEFINED = 0,
		/// <summary>The row that names the IFC property set.</summary>
		PSet = 1,
		/// <summary>A template or user property.</summary>
		Property = 2,
		Bool = 3,
		RotateAroundX = 4,
		RotateAroundY = 5,
		RotateAroundZ = 6,
		/// <summary>The translation row, its value a string[3] of expressions.</summary>
		Translation = 7,
		/// <summary>A port row.</summary>
		Port = 8,
		PropertyScalarEnum = 9,
		EXT_ENGINE_PROPERTY = 10,
		MEP_CONNECTOR_PROPERTY = 11,
		MEP_PIPE_PROPERTY = 12,
		MEP_DUCT_PROPERTY = 13
	}

	/// <summary>
	/// The group a dictionary row is shown in (the Group column holds it as a short).
	/// </summary>
	public enum PropertyGroup : short
	{
		Name,
		Classification,
		Attributes,
		GEOMETRIC,
		User
	}

	/// <summary>
	/// Whether a row's value evaluated; below Valid it did not.
	/// </summary>
	public enum DictionaryDataStatus
	{
		/// <summary>
		/// Stored as an int in the Status column.
		/// </summary>
		Invalid = -1,
		Valid = 0
	}
}
