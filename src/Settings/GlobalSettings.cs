/*
 * Eagerly created singleton that holds the directory of this assembly and the path of the
 * dictionary file being edited, which the editor's load, save and new commands set.
 */
using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;

namespace MEPIFCDictEdit.Settings
{
	public class GlobalSettings
	{
		#region Static Fields
		private static GlobalSettings m_settings = new GlobalSettings();
		#endregion
		#region Fields
		// startup path
		private string m_app_path;
		private string m_current_file_name;
		#endregion
		#region Properties
		public static GlobalSettings Instance {get{return GlobalSettings.m_settings;}}
		/// <summary>
		/// Appends the platform directory separator, so a file name can be concatenated directly.
		/// </summary>
		public string AppPathWithSlash {get{return this.m_app_path + Path.DirectorySeparatorChar;}}
		public string AppPath {get{return this.m_app_path;}}
		public string CurrentFileName {
			get{ return m_current_file_name; } 
			set{ m_current_file_name = value; }
		}
		#endregion
		public GlobalSettings()
		{
			// Uses the directory of the executing assembly's file, not the process's working
			// directory.
			this.m_app_path = Path.GetDirectoryName(this.GetType().Assembly.Location);
		}
	}
}
