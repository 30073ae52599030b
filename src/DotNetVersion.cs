using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Webradio2
{
	/// <summary>
	/// The .NET versions present: the folders beside the running framework's folder whose names
	/// are versions (v2.0.50727, v4.0.30319 on Windows; 4.0, 4.5 under Mono).
	/// </summary>
	public static class DotNetVersion
	{
		public static string FrameworkVersions()
		{
			List<string> versions = new List<string>();
			try
			{
				string frameworks = Path.GetDirectoryName(RuntimeEnvironment.GetRuntimeDirectory().TrimEnd(Path.DirectorySeparatorChar));
				foreach (string dir in Directory.GetDirectories(frameworks))
				{
					Version version;
					string name = Path.GetFileName(dir).TrimStart('v');
					if (Version.TryParse(name, out version))
						versions.Add(version.ToString(2));
				}
			}
			catch
			{
			}
			if (versions.Count == 0)
				versions.Add(Environment.Version.ToString(2));
			versions.Sort();
			return String.Join(",", versions.ToArray());
		}
	}
}
