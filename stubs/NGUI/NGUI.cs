// Stand-in for the NGUI widgets that the game uses: roots and panels, labels and textures that the
// console host shows, the click sound's volume, tweens that run over their duration and send their
// finish message, and buttons that send their function to a target.
using AnimationOrTween;
using UnityEngine;

public class UIRoot : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1.0f;

	void OnClick()
	{
		if (enabled && audioClip != null) Engine.Show("sound: " + audioClip.name + (volume > 0.0f ? "" : " (muted)"));
	}
}

/// <summary>
/// Runs its factor from 0 to 1 (forward) or back (reverse) over duration seconds, turns itself off
/// at the end and sends callWhenFinished to eventReceiver, as NGUI does.
/// </summary>
public class UITweener : MonoBehaviour
{
	public float duration = 1.0f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	private float factor;
	private Direction direction = Direction.Forward;

	public void Play(bool forward = true)
	{
		direction = forward ? Direction.Forward : Direction.Reverse;
		enabled = true;
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void ResetToBeginning()
	{
		factor = direction == Direction.Forward ? 0.0f : 1.0f;
		onUpdate(factor);
	}

	void Update()
	{
		float step = duration > 0.0f ? Time.deltaTime / duration : 1.0f;
		factor = Mathf.Clamp01(factor + step * (int)direction);
		onUpdate(factor);
		if ((direction == Direction.Forward && factor >= 1.0f) || (direction == Direction.Reverse && factor <= 0.0f))
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	protected virtual void onUpdate(float value) { }
}

/// <summary>Fades the widgets under it.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1.0f;
	public float to = 1.0f;

	protected override void onUpdate(float value)
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
		{
			Color c = w.color;
			c.a = Mathf.Lerp(from, to, value);
			w.color = c;
		}
	}
}

/// <summary>Moves its object between two local positions.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void onUpdate(float value) { transform.localPosition = Vector3.Lerp(from, to, value); }
}

/// <summary>Sends functionName to target (its own object when none) on a click, or on a press or release where trigger says so.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) send();
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) send();
	}

	private void send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
