/*
 * Routes trigger hits of a weapon to the nearest ancestor's controller. A player's weapon reports
 * only objects tagged Enemy, and an NPC's only those tagged Player.
 */
using UnityEngine;

/// <summary>
/// キャラクターの武器: 子オブジェクトのトリガーコライダーをatackStartとatackEndがオン・オフする。
/// 当たった相手を持ち主のhitAtackに渡す（プレイヤーの武器は敵に、敵の武器はプレイヤーに当たる）
/// </summary>
public class Weapon : MonoBehaviour
{
	/// <summary>
	/// 当たり判定
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		// The walk starts at the parent and stops at the first controller found, even when the tag
		// doesn't match.
		for (Transform owner = transform.parent; owner != null; owner = owner.parent)
		{
			PlayerController player = owner.GetComponent<PlayerController>();
			if (player != null)
			{
				if (other.gameObject.tag == "Enemy") player.hitAtack(other.gameObject);
				return;
			}
			NPCController npc = owner.GetComponent<NPCController>();
			if (npc != null)
			{
				if (other.gameObject.tag == "Player") npc.hitAtack(other.gameObject);
				return;
			}
		}
	}
}
