using System;

namespace MEPIFCIntegration
{
	/// <summary>
	/// The MEPIFC product's components.
	/// </summary>
	[Flags]
	public enum ComponentId
	{
		ID_MEP_DictEdit = 1
	}

	/// <summary>
	/// Keeps which of the product's components are loaded; each one registers itself when it starts.
	/// </summary>
	public class Integrator
	{
		public static readonly Integrator Instance = new Integrator();

		public ComponentId Components { get; set; }
	}
}
