// Stand-in for the Unity engine's Animator. It runs, in plain data, the controller that a
// character's prefab gives it: states with a length and, where the character moves by root motion,
// a speed; transitions on parameter conditions or at a state's end, from a state or from any state;
// animation events that call a method of the object, with its argument, at a time in a state.
// Speed 0 holds it still.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimatorState
	{
		public string name;
		/// <summary>Seconds that the state plays.</summary>
		public float length = 1.0f;
		/// <summary>Units a second that root motion moves the object forward.</summary>
		public float speed;
		public bool loop;
		public List<AnimationEvent> events = new List<AnimationEvent>();
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public object parameter;
	}

	public enum AnimatorConditionMode { If, IfNot, Equals }

	public class AnimatorCondition
	{
		public string parameter;
		public AnimatorConditionMode mode;
		public float threshold;
	}

	public class AnimatorTransition
	{
		/// <summary>The state it leaves, or null for any state.</summary>
		public string from;
		public string to;
		/// <summary>Taken only once the state has played to its end.</summary>
		public bool atEnd;
		public List<AnimatorCondition> conditions = new List<AnimatorCondition>();
	}

	public class RuntimeAnimatorController : Object
	{
		public List<AnimatorState> states = new List<AnimatorState>();
		public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public bool IsName(string name) { return stateName == name; }
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1.0f;
		public bool applyRootMotion = true;
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private AnimatorState current;
		private float stateTime;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0.0f; }

		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			float now = GetFloat(name);
			floats[name] = dampTime <= 0.0f ? value : now + (value - now) * Mathf.Clamp01(deltaTime / dampTime);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorState s = state();
			return new AnimatorStateInfo
			{
				stateName = s == null ? null : s.name,
			};
		}

		/// <summary>The first state of the controller is where it starts.</summary>
		private AnimatorState state()
		{
			if (current == null && runtimeAnimatorController != null) current = runtimeAnimatorController.states.FirstOrDefault();
			return current;
		}

		private float value(string name)
		{
			if (bools.TryGetValue(name, out bool b)) return b ? 1.0f : 0.0f;
			if (ints.TryGetValue(name, out int i)) return i;
			return GetFloat(name);
		}

		private bool holds(AnimatorCondition c)
		{
			float v = value(c.parameter);
			switch (c.mode)
			{
				case AnimatorConditionMode.If: return v != 0.0f;
				case AnimatorConditionMode.IfNot: return v == 0.0f;
				default: return v == c.threshold;
			}
		}

		internal override void engineStep()
		{
			AnimatorState s = state();
			if (s == null || speed == 0.0f) return;
			float dt = Time.deltaTime * speed;
			float before = stateTime;
			stateTime += dt;
			foreach (AnimationEvent e in s.events.ToList())
			{
				if (e.time >= before && e.time < stateTime) gameObject.SendMessage(e.functionName, e.parameter, SendMessageOptions.DontRequireReceiver);
			}
			if (current != s) return;
			if (applyRootMotion && s.speed != 0.0f)
			{
				Rigidbody body = GetComponent<Rigidbody>();
				if (body == null || !body.isKinematic) transform.position += transform.forward * s.speed * dt;
			}
			bool ended = stateTime >= s.length;
			AnimatorTransition next = runtimeAnimatorController.transitions.FirstOrDefault(t =>
				(t.from == null ? t.to != s.name : t.from == s.name) && (!t.atEnd || ended) && t.conditions.All(holds));
			if (next != null) Play(next.to);
			else if (ended && s.loop) stateTime -= s.length;
			else if (ended) stateTime = s.length;
		}

		/// <summary>Goes to a state at once, from its start.</summary>
		public void Play(string stateName)
		{
			AnimatorState s = runtimeAnimatorController == null ? null : runtimeAnimatorController.states.FirstOrDefault(x => x.name == stateName);
			if (s == null) return;
			current = s;
			stateTime = 0.0f;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public Vector3 destination;
		private bool hasPath;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		/// <summary>Moves straight toward the destination on the ground, turning to face it.</summary>
		internal override void engineStep()
		{
			if (!hasPath) return;
			Vector3 to = destination - transform.position;
			to.y = 0.0f;
			if (to.magnitude <= Mathf.Max(stoppingDistance, 0.01f)) return;
			transform.rotation = Quaternion.LookRotation(to);
			transform.position = Vector3.MoveTowards(transform.position, transform.position + to, Mathf.Min(speed * Time.deltaTime, to.magnitude - stoppingDistance));
		}
	}
}

