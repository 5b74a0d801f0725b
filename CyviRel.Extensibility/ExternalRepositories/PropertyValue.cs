using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// A value of a repository property, by the property's name.
	/// </summary>
	[Serializable]
	public abstract class PropertyValue
	{
		protected PropertyValue(string propertyName)
		{
			this.PropertyName = propertyName;
		}

		public string PropertyName { get; }

		/// <summary>
		/// The value as text, as users see it.
		/// </summary>
		public abstract string DisplayValue { get; }
	}
}
