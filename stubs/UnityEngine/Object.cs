// Stand-in for the Unity engine (no Unity here): objects, components and the transform hierarchy.
// A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";

		internal bool _bDestroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a._bDestroyed;
			bool bNull = (object)b == null || b._bDestroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Player.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Player.Clone(original); }

		// Carried out at the end of the frame, as in Unity.
		public static void Destroy(Object obj) { Player.Destroy(obj); }
	}

	public class Component : Object
	{
		internal GameObject _go;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go.transform; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool _bEnabled = true;

		public bool enabled
		{
			get { return _bEnabled; }
			set { if (_bEnabled == value) return; _bEnabled = value; Player.Refresh(_go); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _bAwoken, _bLive, _bStarted;

		public void Invoke(string methodName, float time) { Player.Invoke(this, methodName, time); }
		public void CancelInvoke() { Player.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";

		internal bool _bActive = true;
		internal readonly List<Component> _components = new List<Component>();
		readonly Transform _tr;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			_tr = new Transform();
			_tr._go = this;
			_components.Add(_tr);
			Player.Register(this);
		}

		public Transform transform { get { return _tr; } }
		public bool activeSelf { get { return _bActive; } }
		public bool activeInHierarchy { get { return _bActive && (_tr.parent == null || _tr.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_bActive == value) return;
			_bActive = value;
			Player.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c._go = this;
			c.name = name;
			_components.Add(c);
			Player.Refresh(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components)
				if (c is T && !c._bDestroyed) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _components)
				if (c is T && !c._bDestroyed) list.Add((T)(object)c);
			return list.ToArray();
		}

		// Searches this object and its active children, depth first, as Unity does.
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in _tr)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;
		Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return _children.Count; } }

		// Setting the parent keeps the world position, rotation and scale, as Unity's parent does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent == value) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				Attach(value);
				position = pos;
				rotation = rot;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				Player.Refresh(gameObject);
			}
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		internal void Attach(Transform p)
		{
			if ((object)_parent != null) _parent._children.Remove(this);
			_parent = p;
			if ((object)p != null) p._children.Add(this);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (_parent != null) p = _parent.InverseTransformPoint(p);
			Vector3 q = Quaternion.Inverse(_localRotation) * (p - _localPosition);
			return new Vector3(Div(q.x, _localScale.x), Div(q.y, _localScale.y), Div(q.z, _localScale.z));
		}

		// Along the object's own axes, as Unity's Translate does by default.
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Rotate(float x, float y, float z) { _localRotation = _localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

		public IEnumerator GetEnumerator() { return new List<Transform>(_children).GetEnumerator(); }
	}
}
