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
