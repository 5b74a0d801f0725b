using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// Thrown when a service that runs elsewhere (over GroundLink) is not connected.
	/// </summary>
	[Serializable]
	public class ServiceDisconnectedException : Exception
	{
		public ServiceDisconnectedException(string vaultName, string name, Guid guid)
			: base($"The service '{name}' ({guid}) of the vault '{vaultName}' is not connected.")
		{
			this.VaultName = vaultName;
			this.Name = name;
			this.Guid = guid;
		}

		protected ServiceDisconnectedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			this.VaultName = info.GetString(nameof(this.VaultName));
			this.Name = info.GetString(nameof(this.Name));
			this.Guid = (Guid)info.GetValue(nameof(this.Guid), typeof(Guid));
		}

		public string VaultName { get; }

		public string Name { get; }

		public Guid Guid { get; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(nameof(this.VaultName), this.VaultName);
			info.AddValue(nameof(this.Name), this.Name);
			info.AddValue(nameof(this.Guid), this.Guid);
		}
	}
}
