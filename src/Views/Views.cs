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
		Engine.RegisterScene(FirstScene, MenuViews.loader);
		Engine.RegisterScene("Title", MenuViews.title);
		Engine.RegisterScene("CharacterSelect", MenuViews.characterSelect);
		Engine.RegisterScene("Shop", ShopView.shop);
	}
}
