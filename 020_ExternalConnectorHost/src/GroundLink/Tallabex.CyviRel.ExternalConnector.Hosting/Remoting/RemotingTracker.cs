/*
 * Receives the remoting infrastructure's callbacks for objects being marshaled, unmarshaled or
 * disconnected, and reads each object's type name and URI from the object and its ObjRef.
 */
using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Services;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
	/// <summary>
	/// Debug trace implementation for Remoting objects.
	/// </summary>
	public class RemotingTracker
		: ITrackingHandler
	{
		public void DisconnectedObject(object obj)
		{
			var objName = obj.GetType().Name;
			var uri = RemotingServices.GetObjectUri(obj as MarshalByRefObject);
		}

		public void MarshaledObject(object obj, ObjRef objRef)
		{
			var objName = obj.GetType().Name;

			if(objRef.TypeInfo != null)
			{
				// Splitting at the first comma drops the assembly part, so "A.B.C, Lib" gives
				// "A.B.C".
				var typeName = objRef.TypeInfo.TypeName.Split(new[] { ',' }).First();
			}

			if(objRef.URI != null)
			{
				var objUri = objRef.URI;
			}
		}

		public void UnmarshaledObject(object obj, ObjRef objRef)
		{
			var objName = obj.GetType().Name;

			if(objRef.TypeInfo != null)
			{
				var typeName = objRef.TypeInfo.TypeName.Split(new[] { ',' }).First();
			}

			if(objRef.URI != null)
			{
				var objUri = objRef.URI;
			}
		}
	}
}
