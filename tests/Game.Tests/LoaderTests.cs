/*
 * Runs the first scene, which looks for a main expansion file in the folder named by
 * GAME_OBB_PATH, in three cases: the file is present, the folder is missing, and the file is
 * removed while loading runs. The constructor points that variable at a folder inside DataFolder,
 * and each test creates that folder or leaves it out.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LoaderTests : Play
{
	private readonly string Obb;

	public LoaderTests()
	{
		Obb = Path.Combine(DataFolder, "obb");
		Environment.SetEnvironmentVariable("GAME_OBB_PATH", Obb);
	}

	private void start()
	{
		Application.LoadLevel(Views.FirstScene);
		Engine.Tick();
	}

	[Fact]
	public void TitleIsReachedWithAMainFile()
	{
		Directory.CreateDirectory(Obb);
		// An empty main.1.game.obb is enough to reach the title.
		File.WriteAllText(Path.Combine(Obb, "main.1.game.obb"), "");
		start();
		Assert.Equal("Loading...", label("LabelMessage"));
		Engine.Wait(2.0f);
		Assert.Equal(new[] { "Title" }, Engine.LoadedScenes);
	}

	[Fact]
	public void NoFolderShowsTheStorageMessage()
	{
		start();
		Engine.Wait(2.0f);
		Assert.Equal("Storage is not available.", label("LabelMessage"));
		Assert.Equal(new[] { "Loader" }, Engine.LoadedScenes);
	}

	[Fact]
	public void UnreadableMainFileShowsTheNetworkError()
	{
		Directory.CreateDirectory(Obb);
		string main = Path.Combine(Obb, "main.1.game.obb");
		File.WriteAllText(main, "");
		start();
		Engine.Wait(0.75f);
		// Deleting the file 0.75 seconds in, while the loader is still running, leads to the
		// network error instead of the title.
		File.Delete(main);
		Engine.Wait(1.0f);
		Assert.StartsWith("Network error", label("LabelMessage"));
		Assert.Equal(new[] { "Loader" }, Engine.LoadedScenes);
	}
}
