// Stand-in for the weapon-trail effect plugin: WeaponTrail keeps the trail's time as the game reads
// and sets it, fading to nothing over its fade time; AnimationController holds the trails of a
// character. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class WeaponTrail : MonoBehaviour
{
	/// <summary>Seconds that the trail still shows; 0 is no trail.</summary>
	public float time;
	private float desiredTime;
	private float fadeTime = 1.0f;

	/// <summary>Sets the trail's time at once and the time it fades over.</summary>
	public void SetTime(float trailTime, float timeToTweenTo, float tweenSpeed)
	{
		time = trailTime;
		desiredTime = timeToTweenTo;
		fadeTime = tweenSpeed > 0.0f ? 1.0f / tweenSpeed : 0.0f;
	}

	public void StartTrail(float timeToTweenTo, float fadeInTime)
	{
		desiredTime = timeToTweenTo;
		if (time <= 0.0f) time = 0.01f;
		fadeTime = fadeInTime;
	}

	public void ClearTrail()
	{
		time = 0.0f;
		desiredTime = 0.0f;
	}

	void Update()
	{
		if (time == desiredTime) return;
		time = fadeTime <= 0.0f ? desiredTime : Mathf.MoveTowards(time, desiredTime, Time.deltaTime / fadeTime);
	}
}

public class AnimationController : MonoBehaviour
{
	private readonly List<WeaponTrail> trails = new List<WeaponTrail>();

	public void AddTrail(WeaponTrail trail)
	{
		if (!trails.Contains(trail)) trails.Add(trail);
	}
}
