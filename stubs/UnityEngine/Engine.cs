// A plain stand-in for the Unity engine: its frame loop, which calls the scripts' message methods by name as Unity does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> sObjects = new List<GameObject>();

		// One frame in Unity's order: Start once before a script's first update, FixedUpdate, the physics step,
		// Update, then OnGUI; the frame's button events end with it.
		public static void Frame (float deltaTime = 0.02f) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> scripts = Components<MonoBehaviour>();
			foreach(MonoBehaviour script in scripts.Where(script => !script.mStarted)) {
				script.mStarted = true;
				Send(script, "Start");
			}
			scripts.ForEach(script => Send(script, "FixedUpdate"));
			Components<Rigidbody2D>().ForEach(body => body.Step(deltaTime));
			scripts.ForEach(script => Send(script, "Update"));
			GUI.Boxes.Clear();
			scripts.ForEach(script => Send(script, "OnGUI"));
			Input.ClearButtonEvents();
		}

		// Empties the scene and restarts the clock.
		public static void Clear () {
			sObjects.Clear();
			Time.time = 0;
		}

		internal static List<T> Components<T> () {
			return sObjects.SelectMany(o => o.mComponents.OfType<T>()).ToList();
		}

		static void Send (MonoBehaviour script, string message) {
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null) {
				method.Invoke(script, null);
			}
		}
	}
}
