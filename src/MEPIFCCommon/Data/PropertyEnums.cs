namespace MEPIFCCommon.Data
{
	/// <summary>
	/// The kind of a dictionary row (the Type column holds it as a short). The names of one kind share its value.
	/// </summary>
	public enum PropertyType : short
	{
		UNDEFINED = 0,
		/// <summary>The row that names the IFC property set.</summary>
		ctPSet = 1,
		/// <summary>A template or user property.</summary>
		ctProperty = 2,
		Option = ctProperty,
		USER_PROPERTY = ctProperty,
		PropertyScalar = ctProperty,
		PropertyClassificationScalar = ctProperty,
		Bool = 3,
		PropertyClassificationScalarBool = Bool,
		RotateAroundX = 4,
		RotateAroundY = 5,
		RotateAroundZ = 6,
		/// <summary>The translation row, its value a string[3] of expressions.</summary>
		ctClassification = 7,
		Translation = ctClassification,
		PropertyVector = ctClassification,
		/// <summary>A port row.</summary>
		ctPort = 8,
		Port = ctPort,
		MEP_PORT_PROPERTY = ctPort,
		PropertyScalarEnum = 9,
		PropertyClassificationScalarEnum = PropertyScalarEnum,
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
		GENERAL,
		User = GENERAL
	}

	/// <summary>
	/// Whether a row's value evaluated; below Valid it did not.
	/// </summary>
	public enum DictionaryDataStatus
	{
		Invalid = -1,
		Valid = 0
	}
}
