/*
 * Holds application-wide display strings in static fields, set once by the static constructor
 * before any field is first read.
 */
namespace PrinoVex.ExportImportMigration
{
	using System.Runtime.CompilerServices;
	static class MessageClass
    {
		//MessageBox Titles
		public static string strAppTitle;
		public static string strVersion;
		public static string strDisplayVersion;
		public static string strExchServerName;
		public static string strCompanyName;
		public static string strProcessing;

		/// <summary>
		/// Runs once per process; the fields stay public and writable afterwards.
		/// </summary>
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		static MessageClass()
		{
			strAppTitle = "PrinoVex Exchange Export"; 
			strVersion = "v2.1.0.0"; 
			strDisplayVersion = "v2.1"; 
			strCompanyName = "PrinoVex Software";
			strProcessing = "Loading Active Directory Configuration ...";

		
		}
	}
}
