using System.Resources;

namespace MEPIFCLocalizer
{
	/// <summary>
	/// The plug-in's localized strings, read from the strings file embedded in it.
	/// </summary>
	public class Localizer
	{
		public static readonly Localizer Instance = new Localizer();

		private readonly ResourceManager _strings = new ResourceManager("MEPIFCLocalizer.Strings", typeof(Localizer).Assembly);

		/// <summary>The string of the key, or the key itself when there is none.</summary>
		public string GetLocalizedString(string key)
		{
			return _strings.GetString(key) ?? key;
		}
	}

	/// <summary>The localizer the form makes active for the DevExpress editors.</summary>
	public class ThisGlobalLocalizer : DevExpress.XtraEditors.Controls.Localizer
	{
	}

	/// <summary>The localizer the form makes active for the DevExpress grids.</summary>
	public class ThisGridLocalizer : DevExpress.XtraGrid.Localization.GridLocalizer
	{
	}
}
