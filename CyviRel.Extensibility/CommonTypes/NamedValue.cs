using System;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class NamedValue
	{
		public NamedValue(string name, TypedValue value)
		{
			this.Name = name;
			this.Value = value;
		}

		public string Name { get; }

		public TypedValue Value { get; }
	}
}
