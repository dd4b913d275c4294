namespace AcadPreview.Enum
{
	/// <summary>
	/// The directions the preview can look from.
	/// </summary>
	public enum IsometricView
	{
		/// <summary>
		/// Top looks straight down with Y up. The corner views look down from that corner, e.g. SW
		/// along (-1,-1,1).
		/// </summary>
		Top,
		SW,
		SE,
		NE,
		NW
	}
}
