// Stand-in for UnityEngine.Animator and AnimatorStateInfo: SetTrigger/Play set the current state. Clips are
// missing art: the host may bind a trigger/state to a method called after a delay (an animation event), and a
// trigger to the state it leads to.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public int nameHash { get { return Animator.StringToHash(state); } }
		public int fullPathHash { get { return nameHash; } }
		public int shortNameHash { get { return nameHash; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == nameHash; }
	}

	public class Animator : Behaviour
	{
		string state = "";
		Dictionary<string, string> nextState = new Dictionary<string, string>();
		List<string[]> events = new List<string[]>();

		// Host hooks. BindEvent: after SetTrigger/Play of that name (or on entering that state), method is called
		// on this object's scripts after delay seconds. BindState: SetTrigger(trigger) enters state.
		public void BindEvent(string stateOrTrigger, string method, float delay)
		{
			events.Add(new[] { stateOrTrigger, method, delay.ToString(System.Globalization.CultureInfo.InvariantCulture) });
		}
		public void BindState(string trigger, string state) { nextState[trigger] = state; }
		public string currentState { get { return state; } }

		public void SetTrigger(string name) { Enter(name); }
		public void ResetTrigger(string name) { }
		public void Play(string stateName) { Enter(stateName); }
		public void Play(string stateName, int layer) { Enter(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName); }

		void Enter(string name)
		{
			string s;
			state = nextState.TryGetValue(name, out s) ? s : name;
			foreach (string[] e in events)
			{
				if (e[0] != name && e[0] != state) continue;
				string method = e[1];
				Engine.Schedule(this, float.Parse(e[2], System.Globalization.CultureInfo.InvariantCulture), () =>
				{
					if (go.activeInHierarchy) go.SendMessage(method);
				});
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

		// A layer prefix ("Base layer.") is dropped, so a state's short name and full path hash the same.
		public static int StringToHash(string name)
		{
			int dot = name.IndexOf('.');
			if (dot >= 0 && name.Substring(0, dot).ToLowerInvariant() == "base layer") name = name.Substring(dot + 1);
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}
	}
}
