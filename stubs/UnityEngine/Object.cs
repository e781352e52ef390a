// Stand-in for Unity's engine: Object, the base of everything the engine holds.
// A destroyed object compares equal to null and converts to false, as in Unity.
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : (other == null && IsNull(this));
		}

		public override int GetHashCode()
		{
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Host.Instantiate(original);
		}

		public static Object FindObjectOfType(Type type)
		{
			return Host.FindObjectOfType(type);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)Host.FindObjectOfType(typeof(T));
		}

		public static void Destroy(Object obj)
		{
			Host.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
			{
				go.transform.root.gameObject.dontDestroyOnLoad = true;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
