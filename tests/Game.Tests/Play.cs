using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the engine afresh with its own data folder and the game's views, as the
/// program does, and plays through the same calls as the console host.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string DataFolder;

	protected Play()
	{
		DataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataFolder);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataFolder);
		Engine.Reset();
		SaveDataManager.createInstance();
		GameResult.PopUpMessageId = 0;
		Views.registerAll();
	}

	public void Dispose()
	{
		Engine.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		Environment.SetEnvironmentVariable("GAME_OBB_PATH", null);
		Directory.Delete(DataFolder, true);
	}

	/// <summary>Loads the title, which makes the SceneManager, and lets it start.</summary>
	protected SceneManager startAtTitle()
	{
		Application.LoadLevel("Title");
		Engine.Wait(0.1f);
		return GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SceneManager>();
	}

	protected static void tap(string name) { Assert.True(Host.Tap(name), "no tappable " + name); }

	protected static string label(string name)
	{
		UILabel l = Engine.Objects().Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<UILabel>()).LastOrDefault(x => x != null);
		Assert.NotNull(l);
		return l.text;
	}

	protected static T find<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}
}
