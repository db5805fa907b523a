// Stand-in for the Unity engine (not the real one): objects, components and transforms, enough for
// the game's scripts to run on the host in Engine.cs.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objName = "";
		internal bool destroyed;
		public virtual string name { get => objName; set => objName = value; }
		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

		public static void Destroy(Object obj) {
			if (obj is GameObject go) Host.doomed.Add(go);
			else if (obj is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); c.destroyed = true; }
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go != null) go.kept = true;
		}

		public static Object Instantiate(Object original) {
			var map = new Dictionary<Object, Object>();
			GameObject root = original is Component oc ? oc.gameObject : (GameObject)original;
			GameObject copy = Copy(root, null, map);
			copy.name = root.name + "(Clone)";
			foreach (Object o in map.Values)
				if (o is Component && !(o is Transform))
					for (System.Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object mapped))
								f.SetValue(o, mapped);
			return map[original];
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(src.name) { layer = src.layer, activeSelf = src.activeSelf };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.parentT = parent;
			parent?.children.Add(go.transform);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.Where(c => !(c is Transform))) {
				var cc = (Component)c.MemberwiseClone();
				cc.gameObject = go;
				if (cc is MonoBehaviour mb) mb.started = false;
				go.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children.ToList()) Copy(child.gameObject, go.transform, map);
			return go;
		}

		public static Object[] FindObjectsOfType(System.Type type) {
			IEnumerable<Object> found = type == typeof(GameObject) ? Host.Active() : Host.Components<Component>().Where(type.IsInstanceOfType);
			Object[] all = found.ToArray();
			var result = (Object[])System.Array.CreateInstance(type, all.Length);
			all.CopyTo(result, 0);
			return result;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, kept;
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.live.Add(this);
		}
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			// As a scene would load it: serialized strings empty and lists present, not null.
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				bool list = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
				if (f.GetValue(c) == null && (list || f.FieldType == typeof(string)))
					f.SetValue(c, list ? System.Activator.CreateInstance(f.FieldType) : "");
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent)
				foreach (Component c in t.gameObject.components)
					if (c is T found) return found;
			return default;
		}
		public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.components).OfType<T>().ToArray();
		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		public static GameObject Find(string name) => Host.Active().FirstOrDefault(g => g.name == name);

		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (b.enabled && !b.destroyed) Host.Call(b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public static void print(object message) => System.Console.WriteLine(message);
	}

	public class Transform : Component {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal Vector3 lossyScale {
			get { Vector3 s = localScale; if (parentT != null) s.Scale(parentT.lossyScale); return s; }
		}
		public Vector3 position {
			get {
				if (parentT == null) return localPosition;
				Vector3 p = localPosition;
				p.Scale(parentT.lossyScale);
				return parentT.position + parentT.rotation * p;
			}
			set {
				if (parentT == null) { localPosition = value; return; }
				Vector3 p = parentT.rotation.inverse * (value - parentT.position), s = parentT.lossyScale;
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}
		public Quaternion rotation {
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : parentT.rotation.inverse * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public Transform parent { get => parentT; set => SetParent(value); }
		public void SetParent(Transform newParent) {
			Vector3 p = position;
			Quaternion r = rotation;
			parentT?.children.Remove(this);
			parentT = newParent;
			newParent?.children.Add(this);
			position = p;
			rotation = r;
		}

		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Translate(Vector3 v) => position += rotation * v;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void RotateAround(Vector3 point, Vector3 axis, float degrees) {
			Quaternion q = Quaternion.AngleAxis(degrees, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 f = worldPosition - position;
			if (f.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(f, worldUp);
		}
	}
}
