using UnityEngine;

/// <summary>
/// Gallery model that starts its arrival animation as soon as it is spawned.
/// </summary>
public class GalleryCharacter : MonoBehaviour {
	protected Animator CharacterAnimator;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		CharacterAnimator = GetComponent<Animator>();
		CharacterAnimator.SetBool("Arrive", true);
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update () {
	
	}
}
