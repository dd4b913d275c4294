namespace IFCKernel
{
	/// <summary>
	/// IFC values: the types a property value can have.
	/// </summary>
	public static class IfcValue
	{
		/// <summary>
		/// The IFC value types. The grid shows a type as its name without "Ifc" and parses it back with "Ifc" in front,
		/// so every value has an Ifc… name. Enum.GetName binary-searches the values sorted in declaration order,
		/// so the aliases stand where Mono's search lands on the Ifc… name (a test checks this).
		/// </summary>
		public enum ValueType
		{
			None = IfcValue,
			IfcValue = 0,
			IfcBoolean = 1,
			IfcLogical = 2,
			IfcCountMeasure = 3,
			IfcNumericMeasure = 4,
			IfcRatioMeasure = 5,
			IfcPositiveRatioMeasure = 6,
			IfcVolumeMeasure = 7,
			IfcAreaMeasure = 8,
			IfcMassDensityMeasure = 9,
			IfcMassFlowRateMeasure = 10,
			IfcVolumetricFlowRateMeasure = 11,
			IfcMassMeasure = 12,
			IfcPlaneAngleMeasure = 13,
			IfcPositivePlaneAngleMeasure = 14,
			IfcSolidAngleMeasure = 15,
			IfcLengthMeasure = 16,
			IfcNonNegativeLengthMeasure = 17,
			IfcPositiveLengthMeasure = 18,
			IfcPressureMeasure = 19,
			IfcThermodynamicTemperatureMeasure = 20,
			IfcTimeMeasure = 21,
			IfcPowerMeasure = 22,
			IfcInteger = 23,
			Int32Value = IfcInteger,
			IfcReal = 24,
			DoubleValue = IfcReal,
			IfcIdentifier = 25,
			UnicodeText = IfcLabel,
			ValueDataString = IfcLabel,
			IfcLabel = 26,
			IfcTimeStamp = 27,
			IfcElectricCurrentMeasure = 28,
			IfcText = 29,
			IfcVectorOrDirection = 30
		}
	}
}
