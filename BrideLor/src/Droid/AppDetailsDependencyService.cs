/*
 * Registers an Android implementation of IAppDetails with the Xamarin.Forms dependency service. It
 * reads the published version from the Play Store listing by taking the trimmed text between the
 * softwareVersion marker and the next closing tag.
 */
using System;
using System.Net;
using BrideLor;
using BrideLor.Droid;
using Xamarin.Forms;

[assembly: Dependency(typeof(AppDetailsDependencyService))]
namespace BrideLor.Droid
{
	public class AppDetailsDependencyService : IAppDetails
	{
		/// <summary>
		/// Blocking download of the store page. Any network or parsing failure returns "0".
		/// </summary>
		public string GetAppVersion()
		{
			try
			{
				string appVersion = string.Empty;
				string pkg = "com.zallaria.perform";
				string queryString = "https://play.google.com/store/apps/details?id=" + pkg + "&hl=en";

				using (var webClient = new WebClient())
				{
					string beforeVersionString = "itemprop=\"softwareVersion\">";
					string afterVersionStrings = "</";
					string s = webClient.DownloadString(queryString);
					// For example, ...softwareVersion"> 3.2.1 </div> yields "3.2.1" after Trim.
					int markerIndex = s.IndexOf(beforeVersionString, StringComparison.InvariantCultureIgnoreCase);
					if (markerIndex < 0)
						return "0";
					int len1 = markerIndex + beforeVersionString.Length;
					// If no "</" follows the marker, len2 is -1, so Substring throws on the
					// negative length and the catch returns "0".
					int len2 = s.IndexOf(afterVersionStrings, len1, StringComparison.Ordinal);
					appVersion = s.Substring(len1, len2 - len1).Trim();
				}

				return appVersion;
			}
			catch
			{
				return "0";
			}
		}
	}
}
