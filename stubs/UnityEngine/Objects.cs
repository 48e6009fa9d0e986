// Stand-in of the Unity engine's API, written for this project: the object graph (objects,
// game objects, components, transforms) and the components that the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void Destroy(Object obj, float t = 0f) { Engine.ScheduleDestroy(obj, t); }
		/// <summary>
		/// Only a GameObject can be cloned here, and passing a component throws
		/// InvalidCastException. Unity instead clones the component's whole object and returns the
		/// copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Engine.Instantiate((GameObject)original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		internal Object Copy() { return (Object)MemberwiseClone(); }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool isActive = true;
		internal bool isAsset;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Register(this);
		}

		public bool active
		{
			get { return isActive; }
			set { bool was = isActive; isActive = value; if (value && !was) Engine.Activated(this); }
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T));
			c.owner = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(string type) { return components.Find(c => !c.destroyed && c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)components.Find(c => !c.destroyed && c is T); }
		public bool CompareTag(string t) { return tag == t; }

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public AudioSource audio { get { return owner.GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return owner.guiText; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return owner.GetComponent<ParticleEmitter>(); } }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public bool useGUILayout = true;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		/// <summary>
		/// Each transform keeps its own rotation and ignores the parent, unlike Unity, where a
		/// child's world rotation follows its parent's.
		/// </summary>
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		// A child keeps its offset from its parent, so it follows the parent as it moves.
		public Vector3 position
		{
			// The parent's rotation and scale are not applied to localPosition here, as Unity
			// applies them; only the parent's position is added.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		// Setting the parent keeps the world position, as in the engine.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (!(parentTransform is null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if (!(value is null)) value.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				current = current.children.Find(c => !c.destroyed && c.name == part);
				if (current is null) return null;
			}
			return current;
		}
	}

	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	public class Rigidbody : Component
	{
		Vector3 currentVelocity;
		internal bool sleeping;
		public bool useGravity = true;
		public float sleepVelocity;

		public Vector3 velocity
		{
			get { return currentVelocity; }
			set { currentVelocity = value; if (value != Vector3.zero) sleeping = false; }
		}
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		// The body's mass is 1, so an impulse and a velocity change act alike.
		public void AddForce(Vector3 force, ForceMode mode) { velocity = currentVelocity + force; sleeping = false; }
		/// <summary>
		/// Both overloads ignore mode, so Force and Acceleration also add the whole vector at once,
		/// while Unity scales those modes by the physics time step.
		/// </summary>
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void Sleep() { sleeping = true; currentVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
	}

	public class Collider : Component
	{
		public Bounds bounds;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material instance;
		public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		/// <summary>
		/// Play and PlayOneShot do nothing in this stub, while Unity starts the clip.
		/// </summary>
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		internal static float level = 1f;
		public static float volume
		{
			get { return level; }
			set { if (value != level) Engine.Log("[audio] listener volume " + value); level = value; }
		}
	}

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
	}

	public class GUIElement : Behaviour
	{
		public virtual Rect GetScreenRect() { return new Rect(); }
	}

	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public Material material = new Material();
		public Vector2 pixelOffset;
		public override Rect GetScreenRect()
		{
			Vector2 size = GUIStyle.Measure(text, 32);
			return new Rect(pixelOffset.x, pixelOffset.y - size.y, size.x, size.y);
		}
	}

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
