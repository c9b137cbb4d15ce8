// Stand-in for the Google Play services plugin: a sign-in stand-in. connect signs in at once and
// sends player_connected; scores and achievements are kept for the session, and the show calls and
// native dialogs print on the screen. No Google service is reached.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CEvent
{
	public string name;
	public object data;
	public CEvent(string name, object data) { this.name = name; this.data = data; }
}

/// <summary>The plugin's event listeners, with or without a CEvent. The plugin's enums are the game's
/// googlePlayDefines.cs, which Stubs.csproj compiles.</summary>
public class EventDispatcher : MonoBehaviour
{
	private readonly Dictionary<string, List<System.Action>> plain = new Dictionary<string, List<System.Action>>();
	private readonly Dictionary<string, List<System.Action<CEvent>>> withData = new Dictionary<string, List<System.Action<CEvent>>>();

	public void addEventListener(string eventName, System.Action handler) { listeners(plain, eventName).Add(handler); }
	public void addEventListener(string eventName, System.Action<CEvent> handler) { listeners(withData, eventName).Add(handler); }
	public void removeEventListener(string eventName, System.Action handler) { listeners(plain, eventName).Remove(handler); }
	public void removeEventListener(string eventName, System.Action<CEvent> handler) { listeners(withData, eventName).Remove(handler); }

	private static List<T> listeners<T>(Dictionary<string, List<T>> table, string eventName)
	{
		if (!table.TryGetValue(eventName, out List<T> list)) table[eventName] = list = new List<T>();
		return list;
	}

	public void dispatch(string eventName, object data = null)
	{
		foreach (System.Action f in listeners(plain, eventName).ToList()) f();
		CEvent e = new CEvent(eventName, data);
		foreach (System.Action<CEvent> f in listeners(withData, eventName).ToList()) f(e);
	}
}

/// <summary>One object of T for the whole run, made on first use and kept across scene loads.</summary>
public class Singletone<T> : EventDispatcher where T : MonoBehaviour
{
	private static T made;

	public static T instance
	{
		get
		{
			if (made == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				made = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return made;
		}
	}

	public static bool IsDestroyed { get { return made == null; } }
}

public class GooglePlayResult
{
	public bool isSuccess;
	public string message;
	public string achievementId;
	public GooglePlayResult(bool isSuccess, string message) { this.isSuccess = isSuccess; this.message = message; }
}

public class GooglePlayConnection : Singletone<GooglePlayConnection>
{
	private static GPConnectionState current = GPConnectionState.STATE_UNCONFIGURED;

	public static GPConnectionState state { get { return IsDestroyed ? GPConnectionState.STATE_UNCONFIGURED : current; } }

	public void start(int clientsToUse)
	{
		if (current == GPConnectionState.STATE_UNCONFIGURED) current = GPConnectionState.STATE_DISCONNECTED;
	}

	public void connect()
	{
		if (current == GPConnectionState.STATE_CONNECTED) return;
		current = GPConnectionState.STATE_CONNECTED;
		dispatch("player_connected");
	}

	void Awake() { current = GPConnectionState.STATE_UNCONFIGURED; }

	void OnDestroy() { current = GPConnectionState.STATE_UNCONFIGURED; }
}

public class GooglePlayManager : Singletone<GooglePlayManager>
{
	/// <summary>The best score submitted to each leaderboard this session.</summary>
	public readonly Dictionary<string, int> scores = new Dictionary<string, int>();
	/// <summary>The achievements reported this session, by id.</summary>
	public readonly Dictionary<string, GPAchievementState> achievements = new Dictionary<string, GPAchievementState>();

	public void loadPlayer()
	{
		dispatch("player_loaded", new GooglePlayResult(true, "player loaded"));
	}

	public void submitScore(string leaderboardId, int score)
	{
		if (!scores.TryGetValue(leaderboardId, out int best) || score > best) scores[leaderboardId] = score;
		dispatch("score_submited", new GooglePlayResult(true, "score submitted"));
	}

	public void reportAchievement(string achievementId)
	{
		achievements[achievementId] = GPAchievementState.STATE_UNLOCKED;
		dispatch("achievement_updated", new GooglePlayResult(true, "unlocked") { achievementId = achievementId });
	}

	public void showLeaderBoardsUI()
	{
		Engine.Show("leaderboards: " + (scores.Count == 0 ? "(no scores)" : string.Join(", ", scores.Select(s => s.Key + " " + s.Value))));
	}

	public void showAchivmentsUI()
	{
		Engine.Show("achievements: " + (achievements.Count == 0 ? "(none)" : string.Join(", ", achievements.Keys)));
	}
}

public static class AndroidNative
{
	public static void showMessage(string title, string message) { Engine.Show("dialog: " + title + " - " + message); }
}
