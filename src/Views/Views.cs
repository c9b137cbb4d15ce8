/*
 * Maps each scene name to the builder that makes its objects, so loading a name runs the matching
 * view method. FirstScene names the loader that starts play.
 */
using UnityEngine;

/// <summary>
/// 各シーンのビューをシーン名で登録する
/// </summary>
public static class Views
{
	/// <summary>
	/// 最初に読み込むシーン
	/// </summary>
	public const string FirstScene = "Loader";

	public static void registerAll()
	{
		// RegisterScene stores by name, so registering a name twice keeps only the later builder.
		Engine.RegisterScene(FirstScene, MenuViews.loader);
		Engine.RegisterScene("Title", MenuViews.title);
		Engine.RegisterScene("CharacterSelect", MenuViews.characterSelect);
		Engine.RegisterScene("Setting", MemoryViews.setting);
		Engine.RegisterScene("Memory", MemoryViews.memory);
		Engine.RegisterScene("Status", MemoryViews.status);
		Engine.RegisterScene("Help", MemoryViews.help);
		Engine.RegisterScene("Credit", MemoryViews.credit);
		Engine.RegisterScene("StageSelect", StageSelectView.stageSelect);
		Engine.RegisterScene("GameResult", ResultView.gameResult);
		// This registers prefabs, not a scene, and it runs before the stage builders are
		// registered.
		MapViews.registerPrefabs();
		Engine.RegisterScene("Gallery", GalleryViews.gallery);
		Engine.RegisterScene("BackNumber", GalleryViews.backNumber);
		// Adds the 22 stage scenes, Stage1-1 through Stage6-1 and StageEx.
		StageViews.register();
		Engine.RegisterScene("Story", StageViews.story);
		Engine.RegisterScene("MainGame", BattleViews.mainGame);
		Engine.RegisterScene("Shop", ShopView.shop);
	}
}
