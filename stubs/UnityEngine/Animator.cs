// Stand-in for UnityEngine.Animator and AnimatorStateInfo: SetTrigger sets the current state. Clips are
// missing art: the host may bind a trigger/state to a method called after a delay (an animation event).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public int nameHash { get { return Animator.StringToHash(state); } }
	}

	public class Animator : Behaviour
	{
		string state = "";
		List<string[]> events = new List<string[]>();

		// Host hook. BindEvent: after SetTrigger of that name, method is called
		// on this object's scripts after delay seconds.
		public void BindEvent(string stateOrTrigger, string method, float delay)
		{
			events.Add(new[] { stateOrTrigger, method, delay.ToString(System.Globalization.CultureInfo.InvariantCulture) });
		}
		public string currentState { get { return state; } }

		// The default state starts on enable: events bound to "" fire then.
		void OnEnable() { if (state == "") Enter(""); }
		public void SetTrigger(string name) { Enter(name); }

		void Enter(string name)
		{
			state = name;
			foreach (string[] e in events)
			{
				if (e[0] != name) continue;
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
