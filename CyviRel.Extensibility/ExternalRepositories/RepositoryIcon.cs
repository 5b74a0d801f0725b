using System;
using System.Drawing;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// An icon of a repository, by the ID that its folders and objects refer to.
	/// </summary>
	[Serializable]
	public class RepositoryIcon : IDisposable
	{
		public string IconId { get; set; }

		public Icon Icon { get; set; }

		public void Dispose()
		{
			this.Icon?.Dispose();
		}
	}
}
