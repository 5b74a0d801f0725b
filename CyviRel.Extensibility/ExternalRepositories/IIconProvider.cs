using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A session that returns the icons that folders and objects refer to.
	/// </summary>
	public interface IIconProvider
	{
		IEnumerable<RepositoryIcon> GetIcons(List<string> iconIds);
	}
}
