using UnityEngine;

/// <summary>
/// イベント管理（タグ EventManager のオブジェクトに付け、マップ管理がタグで探して持つ）
/// </summary>
public class EventManager : MonoBehaviour
{
}
