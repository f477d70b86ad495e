// Stand-in for the game engine (UnityEngine): its objects, components and transforms, as far as the
// game's scripts use them. Written from the game's calls; EngineLoop.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;

		public string name { get; set; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_bDestroyed;
			bool bNull = (object)b == null || b.m_bDestroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && m_bDestroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object Clone() { return (Object)MemberwiseClone(); }

		// The first component of the type on an active object, in the order components were added.
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			return EngineLoop.s_Components.Where(c => type.IsInstanceOfType(c) && c != null && c.gameObject.activeInHierarchy).ToArray();
		}

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned here: a component gives an InvalidCastException,
			// while Unity clones the component's whole object and returns the copied component.
			// The copy also keeps the original's name, while Unity appends "(Clone)".
			GameObject copy = ((GameObject)original).Copy(null);
			copy.AwakeTree();
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.AwakeTree();
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { EngineLoop.s_Destroyed.Add(obj); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored. In Unity, adding a component with this attribute also adds the
		/// required component, but this stub does not.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		private bool m_bActive = true;

		public Transform transform { get; }

		// A UI object is made with typeof(RectTransform), which then is its transform.
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			Attach(transform);
			foreach (Type type in components.Where(t => t != typeof(RectTransform))) {
				AddComponent(type);
			}
		}

		public bool activeSelf { get { return m_bActive; } }

		public bool activeInHierarchy { get { return m_bActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			m_bActive = value;
			AwakeTree();
		}

		public T GetComponent<T>() { return m_Components.OfType<T>().FirstOrDefault(c => (c as Object) != null); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			AwakeTree();
			return component;
		}

		// A path such as "Character/stickman" names the object and its parents; active objects only.
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			return EngineLoop.s_Components.OfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o != null && o.activeInHierarchy && o.Matches(names));
		}

		private bool Matches(string[] names)
		{
			Transform t = transform;
			for (int i = names.Length - 1; i >= 0; i--, t = t.parent) {
				if (t == null || t.gameObject.name != names[i]) {
					return false;
				}
			}
			return true;
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			m_Components.Add(component);
			EngineLoop.s_Components.Add(component);
		}

		// Awake runs once, when a component's object is first active.
		internal void AwakeTree()
		{
			if (!activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour behaviour in m_Components.OfType<MonoBehaviour>().ToList()) {
				if (!behaviour.m_bAwoken) {
					behaviour.m_bAwoken = true;
					EngineLoop.Send(behaviour, "Awake");
				}
			}
			foreach (Transform child in transform.m_Children.ToList()) {
				child.gameObject.AwakeTree();
			}
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.m_bActive = m_bActive;
			copy.transform.parent = parent;
			transform.CopyTo(copy.transform);
			foreach (Component component in m_Components.Where(c => c != transform)) {
				Component clone = (Component)component.Clone();
				if (clone is MonoBehaviour behaviour) {
					behaviour.m_bAwoken = behaviour.m_bStarted = false;
				}
				copy.Attach(clone);
			}
			foreach (Transform child in transform.m_Children) {
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}

		internal void MarkDestroyed()
		{
			m_bDestroyed = true;
			foreach (Component component in m_Components) {
				component.m_bDestroyed = true;
			}
			foreach (Transform child in transform.m_Children) {
				child.gameObject.MarkDestroyed();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bAwoken;
		internal bool m_bStarted;

		// Calls the named method, private too, after that many seconds of scaled time.
		public void Invoke(string methodName, float time)
		{
			EngineLoop.s_Invokes.Add((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component
	{
		private Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		// Setting the parent keeps the world position and rotation, as in the engine.
		public Transform parent {
			get { return m_Parent; }
			set {
				// Only position and rotation are kept here. localScale stays as it was, while
				// Unity also changes it to keep the world scale.
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				m_Parent?.m_Children.Remove(this);
				m_Parent = value;
				m_Parent?.m_Children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position {
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		// The place among the parent's children, which the UI draws in order, the last on top.
		public int GetSiblingIndex() { return m_Parent == null ? 0 : m_Parent.m_Children.IndexOf(this); }

		/// <summary>
		/// An object without a parent stays where it is, and GetSiblingIndex gives it 0. Unity
		/// instead orders root objects within the scene.
		/// </summary>
		public void SetAsLastSibling()
		{
			m_Parent?.m_Children.Remove(this);
			m_Parent?.m_Children.Add(this);
		}

		// A child by name or by path ("Game/TextGameCombo"), inactive children too; null when missing.
		public Transform FindChild(string path)
		{
			Transform found = this;
			foreach (string childName in path.Split('/')) {
				found = found?.m_Children.FirstOrDefault(c => c.gameObject.name == childName && c != null);
			}
			return found;
		}

		private Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}

		private Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(localRotation) * ((m_Parent == null ? point : m_Parent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(Divide(local.x, localScale.x), Divide(local.y, localScale.y), Divide(local.z, localScale.z));
		}

		private static float Divide(float value, float scale) { return scale == 0 ? 0 : value / scale; }

		internal virtual void CopyTo(Transform other)
		{
			other.localPosition = localPosition;
			other.localRotation = localRotation;
			other.localScale = localScale;
		}
	}

	// A UI object's transform: the same object, with the UI size.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		internal override void CopyTo(Transform other)
		{
			base.CopyTo(other);
			((RectTransform)other).sizeDelta = sizeDelta;
		}
	}
}
