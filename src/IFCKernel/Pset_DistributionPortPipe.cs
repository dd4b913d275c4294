namespace IFCKernel
{
	/// <summary>
	/// IFC's property set Pset_DistributionPortPipe: the properties of a pipe port.
	/// </summary>
	public static class Pset_DistributionPortPipe
	{
		/// <summary>
		/// How the end of a pipe port is treated for its connection.
		/// </summary>
		public enum PEnum_PipeEndStyleTreatment
		{
			BRAZED,
			COMPRESSION,
			FLANGED,
			GROOVED,
			OUTSIDESLEEVE,
			SOLDERED,
			SWEDGE,
			THREADED,
			WELDED,
			OTHER,
			NONE,
			UNSET
		}
	}
}
