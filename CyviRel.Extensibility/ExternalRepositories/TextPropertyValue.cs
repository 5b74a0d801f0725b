using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class TextPropertyValue : PropertyValue
	{
		public TextPropertyValue(string propertyName, string value) : base(propertyName)
		{
			this.Value = value;
		}

		public string Value { get; }

		public override string DisplayValue => this.Value;
	}
}
