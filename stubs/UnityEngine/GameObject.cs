// Stand-in for Unity's engine: GameObject, the holder of components in a scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool dontDestroyOnLoad;
		internal bool asset;

		public Transform transform { get; }
		public string tag = "Untagged";
		public int layer { get; set; }
		public bool isStatic { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Host.Register(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// in the scene: not destroyed and not part of a prefab asset
		internal bool inScene
		{
			get { return !destroyed && !transform.root.gameObject.asset; }
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			if (value)
			{
				Host.AwakeHierarchy(this);
			}
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.go = this;
			components.Add(component);
			Host.ComponentAdded(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					return t;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !active)
			{
				return;
			}
			foreach (Component c in components)
			{
				if (c is T t && !c.destroyed)
				{
					list.Add(t);
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.CollectInChildren(list, includeInactive);
			}
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Host.objects)
			{
				if (go.tag == tag && go.inScene && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}
}
