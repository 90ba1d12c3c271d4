// Stand-in for Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour), Unity 3 API: the
// engine is not here. Only the members that the scripts call. As in Unity, a destroyed object compares equal to
// null and tests false, Instantiate copies an object with its components and children (the copies get Awake at
// once), and a transform carries its children along when it moves or turns.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		private string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The copy keeps the original's name, unlike Unity, which appends "(Clone)".
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.transform.rotation = rotation;
			copy.transform.position = position;
			Engine.Awake(Engine.Behaviours(copy));
			return copy;
		}

		/// <summary>
		/// Destruction takes effect at once here: the object leaves the scene and tests false
		/// straight away, unlike Unity, which delays it until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (!ReferenceEquals(gameObject, null))
			{
				foreach (Transform child in gameObject.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				foreach (Component component in gameObject.components)
				{
					component.destroyed = true;
				}
				gameObject.transform.destroyed = true;
				if (gameObject.transform.parentTransform != null)
				{
					gameObject.transform.parentTransform.children.Remove(gameObject.transform);
				}
				Engine.scene.Remove(gameObject);
			}
			else if (obj)
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			if (!ReferenceEquals(obj, null))
			{
				obj.destroyed = true;
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject gameObject = obj as GameObject ?? ((Component)obj).gameObject;
			gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool kept;

		public readonly Transform transform;

		public bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.scene.Add(this);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake is called on an added behaviour in this stub, unlike Unity, which calls it
			// as the component is added.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Only active objects are found, as in Unity.
		public static GameObject Find(string name)
		{
			return Engine.scene.Find(o => o.active && o.name == name);
		}

		// Calls the method on every behaviour of the object that has it; a coroutine is started.
		public void SendMessage(string methodName, object value)
		{
			// When no behaviour has the method, nothing happens, unlike Unity's default, which
			// logs an error for a message with no receiver.
			foreach (MonoBehaviour behaviour in Engine.Behaviours(this))
			{
				Engine.Call(behaviour, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public AudioSource audio { get { return gameObject.audio; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;

		internal readonly List<Transform> children = new List<Transform>();

		private Vector3 worldPosition;

		private Quaternion worldRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children)
				{
					child.position += delta;
				}
			}
		}

		public Quaternion rotation
		{
			get { return worldRotation; }
			set
			{
				Quaternion turn = value * Quaternion.Inverse(worldRotation);
				worldRotation = value;
				foreach (Transform child in children)
				{
					child.position = worldPosition + turn * (child.position - worldPosition);
					child.rotation = turn * child.rotation;
				}
			}
		}

		public Vector3 eulerAngles
		{
			get { return worldRotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			// Only a direct child whose name matches exactly is found; Unity also takes a path
			// such as "a/b".
			return children.Find(child => child.name == name);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != this.worldPosition)
			{
				rotation = Quaternion.LookRotation(worldPosition - this.worldPosition);
			}
		}

		public void Translate(float x, float y, float z)
		{
			position += worldRotation * new Vector3(x, y, z);
		}
	}

	public class MonoBehaviour : Component
	{
		public bool useGUILayout = true;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void StartCoroutine_Auto(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
