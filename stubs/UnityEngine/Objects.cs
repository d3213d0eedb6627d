// A plain stand-in for the Unity engine: the scene objects and components that src/ calls, written from those callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum PrimitiveType { Quad }

	public enum LightShadows { None, Soft }

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> mComponents = new List<Component>();

		public GameObject () : this("New Game Object") {}

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.sObjects.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			mComponents.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return mComponents.OfType<T>().FirstOrDefault();
		}

		// A quad is drawn by a MeshRenderer.
		public static GameObject CreatePrimitive (PrimitiveType type) {
			GameObject primitive = new GameObject(type.ToString());
			primitive.AddComponent<MeshRenderer>();
			return primitive;
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool mStarted;
	}

	// Enumerating a transform gives its children, as in Unity.
	public class Transform : Component, IEnumerable {
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		private Vector3 mPosition;
		private Transform mParent;
		private readonly List<Transform> mChildren = new List<Transform>();

		// Moving a transform carries its children along.
		public Vector3 position {
			get { return mPosition; }
			set {
				foreach(Transform child in mChildren) {
					child.position += value - mPosition;
				}
				mPosition = value;
			}
		}

		// The child keeps its world position.
		public void SetParent (Transform parent) {
			if(mParent != null) {
				mParent.mChildren.Remove(this);
			}
			mParent = parent;
			parent.mChildren.Add(this);
		}

		// Follows a path of child names such as "GUI/Health Bar"; null where a name is missing.
		public Transform Find (string path) {
			Transform found = this;
			foreach(string name in path.Split('/')) {
				found = found == null ? null : found.mChildren.Find(child => child.gameObject.name == name);
			}
			return found;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn*(position - point);
			rotation = turn*rotation;
		}

		public IEnumerator GetEnumerator () {
			return mChildren.GetEnumerator();
		}
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		private readonly Vector3[] mPositions = new Vector3[2];

		public void SetPosition (int index, Vector3 position) { mPositions[index] = position; }
		public Vector3 GetPosition (int index) { return mPositions[index]; }
	}

	public class Light : Component {
		public float intensity = 1;
		public float range = 10;
		public LightShadows shadows;
	}

	// Holds the parameters only; no state machine consumes a trigger, so one reads true once set.
	public class Animator : Component {
		private readonly Dictionary<string, bool> mParameters = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) { mParameters[name] = value; }
		public void SetTrigger (string name) { mParameters[name] = true; }

		public bool GetBool (string name) {
			bool value;
			return mParameters.TryGetValue(name, out value) && value;
		}
	}

	// An orthographic camera: the screen's height spans twice orthographicSize, centred on the camera.
	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject camera = Engine.sObjects.Find(o => o.tag == "MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float unitsPerPixel = 2*orthographicSize/Screen.height;
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x - Screen.width/2f)*unitsPerPixel,
				centre.y + (position.y - Screen.height/2f)*unitsPerPixel, centre.z + position.z);
		}
	}
}
