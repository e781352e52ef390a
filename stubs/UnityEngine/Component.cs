// Stand-in for Unity's engine: Component, Behaviour, MonoBehaviour and Transform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return go.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return go.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		// calls the named method of this script after a delay in seconds
		public void Invoke(string methodName, float time)
		{
			Host.AddInvoke(this, methodName, time);
		}

		public bool IsInvoking(string methodName)
		{
			return Host.IsInvoking(this, methodName);
		}

		public void CancelInvoke(string methodName)
		{
			Host.CancelInvoke(this, methodName);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation.eulerAngles = value; }
		}

		// setting the parent keeps the world position, as in Unity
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
				if (value != null && go.activeInHierarchy)
				{
					Host.AwakeHierarchy(go);
				}
			}
		}

		// links a copy made by Instantiate, before its fields are filled
		internal void AttachTo(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}
	}
}
