using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A user or a user group of the repository.
	/// </summary>
	[Serializable]
	public class Subject
	{
		/// <summary>
		/// Equality of subjects by kind and identity.
		/// </summary>
		public static IEqualityComparer<Subject> EqualityComparer { get; } = new SubjectEqualityComparer();

		public Subject(SubjectType subjectType, Identity identity, string name)
		{
			this.SubjectType = subjectType;
			this.Identity = identity;
			this.Name = name;
		}

		public SubjectType SubjectType { get; }

		public Identity Identity { get; }

		public string Name { get; }

		private class SubjectEqualityComparer : IEqualityComparer<Subject>
		{
			public bool Equals(Subject x, Subject y)
			{
				if (ReferenceEquals(x, y))
					return true;
				if (x == null || y == null)
					return false;
				return x.SubjectType == y.SubjectType && string.Equals(x.Identity?.Id, y.Identity?.Id);
			}

			public int GetHashCode(Subject obj)
			{
				return obj.SubjectType.GetHashCode() ^ (obj.Identity?.Id ?? "").GetHashCode();
			}
		}
	}
}
