// Stand-in for the Unity engine: objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies a prefab object with its components, field values and children into the running scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (GameObject go in copy.SelfAndChildren())
			{
				foreach (Component c in go.components)
				{
					Scene.Awake(c);
				}
			}
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name + (parent == null ? "(Clone)" : ""), false);
			copy.tag = original.tag;
			copy.layer = original.layer;
			foreach (Component c in original.components)
			{
				Component clone = (Component)c.MemberwiseCloneComponent();
				clone.gameObject = copy;
				if (clone is Transform t)
				{
					t.children = new List<Transform>();
					t.Attach(parent);
					copy.transform = t;
				}
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Only a GameObject is queued for removal. Passing a component does nothing here,
			// whereas Unity removes that component.
			GameObject go = obj as GameObject;
			if (go != null)
			{
				Scene.destroyed.Add(go);
			}
		}

		internal object MemberwiseCloneComponent()
		{
			return MemberwiseClone();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		// Stand-in only: a prefab is kept as a template and never runs.
		public bool isPrefab;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool withTransform)
		{
			this.name = name;
			if (withTransform)
			{
				transform = AddComponent<Transform>();
			}
			Scene.Objects.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			// Like the engine's serializer, a public GUIStyle field left null gets a new style.
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null)
				{
					f.SetValue(c, new GUIStyle());
				}
			}
			components.Add(c);
			if (Scene.loaded && !isPrefab)
			{
				Scene.Awake(c);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			foreach (GameObject go in SelfAndChildren())
			{
				T t = go.GetComponent<T>();
				if (t != null)
				{
					return t;
				}
			}
			return null;
		}

		internal IEnumerable<GameObject> SelfAndChildren()
		{
			yield return this;
			foreach (Transform child in transform.children)
			{
				foreach (GameObject go in child.gameObject.SelfAndChildren())
				{
					yield return go;
				}
			}
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// The options are ignored, so a message with no receiver goes unreported, whereas
			// Unity logs an error under RequireReceiver.
			foreach (Component c in components.ToArray())
			{
				Scene.Send(c, methodName, value);
			}
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Scene.Live())
			{
				if (go.tag == tag)
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return gameObject.GetComponentInChildren<T>();
		}

		internal bool awoken;
		internal bool started;

		// Stand-in only: what an engine component does as it wakes.
		internal virtual void Wake()
		{
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		// Keeps the world position, as the engine does.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		internal void Attach(Transform parent)
		{
			parentTransform = parent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
		}

		public Vector3 position
		{
			// The world position is the parent's position plus the local offset. The parent's
			// rotation and scale play no part here, unlike in Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine)
		{
			Scene.Resume(new Scene.Routine { owner = this, body = routine });
		}

		public void StopAllCoroutines()
		{
			Scene.routines.RemoveAll(r => r.owner == this);
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
