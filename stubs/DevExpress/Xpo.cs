// Stand-in for the commercial UI library's persistence session: holds nothing, the host's data source does the work.
using System;

namespace DevExpress.Xpo
{
	public class Session : IDisposable
	{
		public static readonly Session DefaultSession = new Session();

		public void Dispose() { }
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
