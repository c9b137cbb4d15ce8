// Stand-in for the expansion-file (OBB) downloader plugin. The expansion folder comes from the
// setting GAME_OBB_PATH, by default this stand-in's folder obb/ (copied beside the program), which
// holds a blank placeholder main expansion file. The store's download can't be had here: FetchOBB only shows
// that it was asked.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class GooglePlayDownloader
{
	/// <summary>The expansion folder, or null where it doesn't exist.</summary>
	public static string GetExpansionFilePath()
	{
		string folder = Environment.GetEnvironmentVariable("GAME_OBB_PATH");
		if (string.IsNullOrEmpty(folder)) folder = Path.Combine(AppContext.BaseDirectory, "GooglePlayDownloader", "obb");
		return Directory.Exists(folder) ? folder : null;
	}

	public static string GetMainOBBPath(string expansionFilePath) { return find(expansionFilePath, "main."); }

	public static string GetPatchOBBPath(string expansionFilePath) { return find(expansionFilePath, "patch."); }

	public static void FetchOBB() { Engine.Show("download of the expansion file asked for"); }

	private static string find(string folder, string prefix)
	{
		if (folder == null || !Directory.Exists(folder)) return null;
		return Directory.GetFiles(folder, prefix + "*.obb").OrderBy(f => f).FirstOrDefault();
	}
}
