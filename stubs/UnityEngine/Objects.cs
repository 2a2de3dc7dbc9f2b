// Stand-in for the Unity engine's objects and components: only the members the game calls, with
// the lifecycle that the engine stand-in's frame loop drives.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		/// <summary>Components of active objects only, as an array of the asked type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = Engine.scene.Where(go => go.activeSelf).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { layer = source.layer, tag = source.tag, active = false };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component clone = c.Clone();
				if (clone is MonoBehaviour)
					((MonoBehaviour)clone).awoken = ((MonoBehaviour)clone).started = false;
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			Console.WriteLine("[Scene] + " + copy.name + " at " + position);
			copy.active = source.activeSelf;
			if (copy.active)
				Engine.Activated(copy, true);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		public static void Destroy(Object obj, float t = 0)
		{
			// Only a GameObject is removed here, and it receives OnDisable but no OnDestroy.
			// Destroying a component does nothing in this stub, while Unity removes the component
			// and sends OnDestroy.
			GameObject go = obj as GameObject;
			if (t > 0)
				Engine.After(t, null, () => Destroy(obj));
			else if (go != null && Engine.scene.Remove(go))
			{
				Console.WriteLine("[Scene] - " + go.name);
				go.SetActive(false);
			}
		}

		/// <summary>
		/// This is an empty body, whereas Unity keeps the object across scene loads; this stub
		/// loads no scenes.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		internal readonly System.Collections.Generic.List<Component> components = new System.Collections.Generic.List<Component>();
		internal bool active = true;
		public int layer;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(go => go.active && go.name == name);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component
		{
			return AddComponent(typeof(T)) as T;
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			if (Engine.loaded && active && c is MonoBehaviour)
				Engine.Wake((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (!Engine.loaded)
				return;
			if (Engine.scene.Contains(this))
				Console.WriteLine(name + (value ? " shown" : " hidden"));
			Engine.Activated(this, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Every script is called even on an inactive object, while Unity sends no message to
		/// inactive objects.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				received |= Engine.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		internal Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;

		/// <summary>
		/// The rotation is ignored here, while Unity's Translate moves in the object's own space by
		/// default.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled
		{
			get { return enabled && gameObject.activeSelf; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(gameObject, this);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.After(time, this, () => Engine.Call(this, methodName));
		}
	}
}
