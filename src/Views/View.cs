/*
 * Shared builders that every view file uses to make objects, UI widgets, tweens and data assets.
 * View.asset fills a ScriptableObject's Data array row by row, and View.set assigns manager fields
 * by name through reflection. Images and sounds are empty objects made from a name. Heroes fixes
 * the player order used for all per-player field names.
 */
using UnityEngine;

/// <summary>
/// ビュー作成の共通処理: シーンやプレハブの中身（ラベル、ボタン、テクスチャ、トゥイーン、データ）を
/// エディタの代わりにコードで組み立てる。画像と音声は空のプレースホルダー
/// </summary>
public static class View
{
	/// <summary>
	/// 主人公（プレイヤー1〜3）の名前
	/// </summary>
	public static readonly string[] Heroes = { "Ren", "Aki", "Sora" };

	/// <summary>
	/// オブジェクトを作成（親があれば子にする）
	/// </summary>
	public static GameObject obj(string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		// worldPositionStays is false, so the local position, rotation and scale stay as made.
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>
	/// 画面のルート（UIRoot）とその上のスクリプトを作成
	/// </summary>
	public static T root<T>(string name, string tag = null) where T : Component
	{
		GameObject go = obj(name, null, tag);
		// UIRoot is added before T, so T's Awake can already find it on its object.
		go.AddComponent<UIRoot>();
		return go.AddComponent<T>();
	}

	public static UILabel label(Transform parent, string name, string text = "")
	{
		UILabel l = obj(name, parent).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	public static UITexture texture(Transform parent, string name, Texture image = null)
	{
		UITexture t = obj(name, parent).AddComponent<UITexture>();
		// With no image given, the texture gets a blank one named after the object.
		if (image == null) image = blank(name);
		t.mainTexture = image;
		return t;
	}

	/// <summary>
	/// タップできるボタン: GUIレイヤーのコライダーとUIButtonMessage、クリック音のUIPlaySound
	/// </summary>
	public static GameObject button(Transform parent, string name, GameObject target, string function, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
	{
		GameObject go = obj(name, parent);
		// tappable runs first, so the button has its GUI layer, collider and message before the
		// click sound is added.
		tappable(go, target, function, trigger);
		go.AddComponent<UIPlaySound>().audioClip = clip("Click");
		return go;
	}

	/// <summary>
	/// 既存のオブジェクトをボタンにする
	/// </summary>
	public static UIButtonMessage tappable(GameObject go, GameObject target, string function, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick)
	{
		go.layer = LayerMask.NameToLayer("GUI");
		// An existing collider is kept. This lets a caller resize the SphereCollider afterwards,
		// as StageViews does for its Next button.
		if (go.GetComponent<Collider>() == null) go.AddComponent<SphereCollider>();
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		message.trigger = trigger;
		return message;
	}

	/// <summary>
	/// GUIカメラ（正投影: 1単位が画面の1点）。画面の点がGUIに当たるかをこのカメラからの光線で調べる
	/// </summary>
	public static Camera guiCamera(Transform parent, string name, Vector3 localPosition)
	{
		GameObject go = obj(name, parent);
		go.transform.localPosition = localPosition;
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// フェードのトゥイーン（終了時にreceiverへfinishedを送る）
	/// </summary>
	public static TweenAlpha fade(GameObject go, float duration, float from, float to, GameObject receiver = null, string finished = null, bool playing = false)
	{
		TweenAlpha tween = go.AddComponent<TweenAlpha>();
		tween.duration = duration;
		tween.from = from;
		tween.to = to;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = finished;
		// Tweens start disabled unless playing is true, so a fade runs only once something enables
		// it.
		tween.enabled = playing;
		return tween;
	}

	/// <summary>
	/// データアセット: 行をcountだけ作りfillで埋める
	/// </summary>
	public static A asset<A, D>(int count, System.Action<D, int> fill) where A : ScriptableObject, new() where D : new()
	{
		// A must declare a public field named "Data" of type D[]; otherwise the GetField call
		// below yields null and SetValue throws. A count of 0 gives an empty array.
		A a = ScriptableObject.CreateInstance<A>();
		D[] rows = new D[count];
		for (int i = 0; i < count; i++)
		{
			rows[i] = new D();
			fill(rows[i], i);
		}
		typeof(A).GetField("Data").SetValue(a, rows);
		return a;
	}

	/// <summary>
	/// 番号つきのフィールドに名前で設定（エディタでの割り当ての代わり）
	/// </summary>
	public static void set(Component target, string field, object value)
	{
		// Only public instance fields are found. A missing name throws a NullReferenceException,
		// and a value of the wrong type throws an ArgumentException.
		target.GetType().GetField(field).SetValue(target, value);
	}

	/// <summary>
	/// 空の画像（プレースホルダー）
	/// </summary>
	public static Texture blank(string name)
	{
		return new Texture(name);
	}

	/// <summary>
	/// 空の音声（プレースホルダー）
	/// </summary>
	public static AudioClip clip(string name)
	{
		return new AudioClip(name);
	}
}
