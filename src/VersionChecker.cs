using System;
using System.Net;
using System.Windows.Forms;

namespace Webradio2
{
	/// <summary>
	/// Asks the update server for the newest version and tells the user when it is newer than the
	/// running one.
	/// </summary>
	public static class VersionChecker
	{
		public static void CheckForNewVersion(string url, string name)
		{
			string newest;
			try
			{
				newest = new WebClient().DownloadString(url).Trim();
			}
			catch
			{
				// No answer, no message.
				return;
			}
			if (IsNewer(newest, Application.ProductVersion))
				MessageBox.Show("A new version of " + name + " is available: " + newest, name, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// True only when both texts are versions and the first is the higher.
		/// </summary>
		public static bool IsNewer(string newest, string running)
		{
			Version newestVersion, runningVersion;
			if (!Version.TryParse(newest, out newestVersion) || !Version.TryParse(running, out runningVersion))
				return false;
			return newestVersion > runningVersion;
		}
	}
}
