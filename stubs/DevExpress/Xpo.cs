// Stand-in for the commercial UI library's persistence layer: a session that holds nothing (the host's data source
// does the work) and the base of the persistent objects, whose members it reads by name.
using System;
using System.Reflection;

namespace DevExpress.Xpo
{
	public class Session : IDisposable
	{
		public static readonly Session DefaultSession = new Session();

		public void Dispose() { }
	}

	/// <summary>Base of the persistent objects: their members read by name.</summary>
	public class XPBaseObject
	{
		/// <summary>The value of the public field or property of the name, dotted for members of members ("key.Time").</summary>
		public object GetMemberValue(string propertyName)
		{
			object obj = this;
			foreach (string name in propertyName.Split('.')) {
				if (obj == null) return null;
				MemberInfo m = obj.GetType().GetMember(name, MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance)[0];
				obj = m is FieldInfo ? ((FieldInfo)m).GetValue(obj) : ((PropertyInfo)m).GetValue(obj, null);
			}
			return obj;
		}
	}
}

namespace DevExpress.Xpo
{
	/// <summary>A collection of persistent objects: here the objects it was given, in order.</summary>
	public abstract class XPBaseCollection : System.Collections.IEnumerable
	{
		protected readonly System.Collections.ArrayList objects = new System.Collections.ArrayList();

		public int Count { get { return objects.Count; } }

		/// <summary>Whether the collection may load from the store; nothing is loaded here.</summary>
		public bool LoadingEnabled { get; set; }

		public void AddRange(System.Collections.IEnumerable items)
		{
			foreach (object o in items) objects.Add(o);
		}

		public System.Collections.IEnumerator GetEnumerator() { return objects.GetEnumerator(); }
	}

	public class XPCollection<T> : XPBaseCollection, System.Collections.Generic.IEnumerable<T>
	{
		public int Add(T item) { return objects.Add(item); }

		System.Collections.Generic.IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator()
		{
			foreach (T o in objects) yield return o;
		}
	}
}
