// Host side of the Unity engine stand-in (no such class in Unity): the scene, level loads, one frame, coroutines
// and a plain physics step, doing the engine's part the way the scripts expect it and no more. The host program
// registers a builder for each level name and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();

		// A builder for each level name: it makes the level's objects as the scene would hold them.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();

		private static string pendingLevel;

		private static bool pendingAdditive;

		private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		private static List<Routine> routines = new List<Routine>();

		private static HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();

		private static double time;

		private static int frameCount;

		private class Routine
		{
			public MonoBehaviour owner;

			public IEnumerator body;

			public double resumeAt;

			public int frame;
		}

		static Engine()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		}

		// One frame: Start (once), FixedUpdate, the physics step, Update, coroutines, LateUpdate, OnGUI, then the
		// level load asked for during the frame.
		public static void Frame()
		{
			frameCount++;
			time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours(null))
			{
				if (behaviour && started.Add(behaviour))
				{
					Call(behaviour, "Start", null);
				}
			}
			Run("FixedUpdate");
			Step(Time.deltaTime);
			Run("Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.frame < frameCount && routine.resumeAt <= time + 1e-6)
				{
					routines.Remove(routine);
					if (routine.owner)
					{
						Advance(routine);
					}
				}
			}
			Run("LateUpdate");
			Run("OnGUI");
			if (pendingLevel != null)
			{
				Load();
			}
		}

		// Takes an object out of the scene, as a prefab that Instantiate copies.
		public static GameObject Prefab(GameObject gameObject)
		{
			scene.Remove(gameObject);
			foreach (Transform child in gameObject.transform.children)
			{
				Prefab(child.gameObject);
			}
			return gameObject;
		}

		internal static void RequestLoad(string name, bool additive)
		{
			pendingLevel = name;
			pendingAdditive = additive;
		}

		private static void Load()
		{
			string name = pendingLevel;
			bool additive = pendingAdditive;
			pendingLevel = null;
			if (!additive)
			{
				foreach (GameObject gameObject in scene.ToArray())
				{
					if (gameObject.transform.parent == null && !gameObject.kept)
					{
						Object.Destroy(gameObject);
					}
				}
				Application.loadedLevelName = name;
			}
			int first = scene.Count;
			levels[name]();
			Awake(Behaviours(null).FindAll(b => scene.IndexOf(b.gameObject) >= first));
		}

		internal static void Awake(List<MonoBehaviour> behaviours)
		{
			foreach (MonoBehaviour behaviour in behaviours)
			{
				Call(behaviour, "Awake", null);
			}
		}

		// The behaviours of one object, or of every active object in the scene.
		internal static List<MonoBehaviour> Behaviours(GameObject gameObject)
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject o in !ReferenceEquals(gameObject, null) ? new List<GameObject> { gameObject } : scene.FindAll(s => s.active))
			{
				foreach (Component component in o.components)
				{
					if (component is MonoBehaviour)
					{
						behaviours.Add((MonoBehaviour)component);
					}
				}
			}
			return behaviours;
		}

		private static void Run(string method)
		{
			foreach (MonoBehaviour behaviour in Behaviours(null))
			{
				if (behaviour && behaviour.gameObject.active)
				{
					Call(behaviour, method, null);
				}
			}
		}

		// Calls a script's method by name, with no argument or one; a method that returns IEnumerator is started as
		// a coroutine.
		internal static void Call(MonoBehaviour behaviour, string method, object argument)
		{
			Type[] parameters = argument == null ? Type.EmptyTypes : new Type[] { argument.GetType() };
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameters, null);
			if (info == null)
			{
				return;
			}
			object result;
			try
			{
				result = info.Invoke(behaviour, argument == null ? null : new object[] { argument });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator)
			{
				StartCoroutine(behaviour, (IEnumerator)result);
			}
		}

		// Runs to the first yield at once; then a WaitForSeconds resumes once that much time has gone by, anything
		// else in the next frame.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Advance(new Routine { owner = owner, body = body });
		}

		private static void Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.resumeAt = time + (wait != null ? wait.seconds : 0f);
			routine.frame = frameCount;
			routines.Add(routine);
		}

		internal static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.active = original.active;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.parent = parent;
			foreach (Component component in original.components)
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform);
			}
			return copy;
		}

		// Bodies that are not kinematic move by their velocity on the ground and slow by their drag. A new overlap
		// of a body's collider calls OnTriggerEnter (a trigger) or OnCollisionEnter on both objects; a solid
		// collider without a body, or a kinematic one, stops the ball, and two moving bodies trade velocities.
		private static void Step(float deltaTime)
		{
			Dictionary<Rigidbody, Vector3> before = new Dictionary<Rigidbody, Vector3>();
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject gameObject in scene.FindAll(o => o.active))
			{
				Rigidbody body = gameObject.rigidbody;
				if (body && !body.isKinematic)
				{
					Vector3 velocity = body.velocity * Math.Max(0f, 1f - body.drag * deltaTime);
					velocity.y = 0f;
					body.velocity = velocity;
					before[body] = body.transform.position;
					body.transform.position += velocity * deltaTime;
				}
				Collider collider = gameObject.GetComponent<Collider>();
				if (collider)
				{
					colliders.Add(collider);
				}
			}
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i];
					Collider b = colliders[j];
					if (!a.rigidbody && !b.rigidbody || !a || !b || !Overlap(a, b))
					{
						continue;
					}
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!overlaps.Contains(pair))
					{
						Meet(a, b, before);
					}
				}
			}
			overlaps = now;
		}

		private static void Meet(Collider a, Collider b, Dictionary<Rigidbody, Vector3> before)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.gameObject.SendMessage("OnTriggerEnter", b);
				if (b)
				{
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
				return;
			}
			Rigidbody first = a.rigidbody;
			Rigidbody second = b.rigidbody;
			if (!second || second.isKinematic)
			{
				Stop(first, before);
			}
			else if (!first || first.isKinematic)
			{
				Stop(second, before);
			}
			else
			{
				Vector3 velocity = first.velocity;
				first.velocity = second.velocity;
				second.velocity = velocity;
			}
			a.gameObject.SendMessage("OnCollisionEnter", new Collision(b.gameObject));
			if (b)
			{
				b.gameObject.SendMessage("OnCollisionEnter", new Collision(a.gameObject));
			}
		}

		private static void Stop(Rigidbody body, Dictionary<Rigidbody, Vector3> before)
		{
			if (body && before.ContainsKey(body))
			{
				body.transform.position = before[body];
				body.velocity = Vector3.zero;
			}
		}

		private static bool Overlap(Collider a, Collider b)
		{
			if (!(a is SphereCollider))
			{
				Collider swap = a;
				a = b;
				b = swap;
			}
			SphereCollider sphere = a as SphereCollider;
			if (sphere == null)
			{
				return false;
			}
			Vector3 centre = sphere.transform.position;
			if (b is BoxCollider)
			{
				Vector3 half = ((BoxCollider)b).size * 0.5f;
				Vector3 box = b.transform.position;
				Vector3 nearest = new Vector3(Clamp(centre.x, box.x - half.x, box.x + half.x), Clamp(centre.y, box.y - half.y, box.y + half.y), Clamp(centre.z, box.z - half.z, box.z + half.z));
				return Vector3.Distance(centre, nearest) < sphere.radius;
			}
			return Vector3.Distance(centre, b.transform.position) < sphere.radius + ((SphereCollider)b).radius;
		}

		private static float Clamp(float value, float min, float max)
		{
			return Math.Max(min, Math.Min(max, value));
		}
	}
}
