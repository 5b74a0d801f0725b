/*
 * Resolves serialized type names to types during deserialization and substitutes
 * CrossDomainException whenever a type cannot be found or cannot be rebuilt. It first tries
 * Type.GetType with the assembly-qualified name. If that fails and DeserializeDynamicTypes is set,
 * it searches the current AppDomain's dynamic assemblies for an exact full-name match.
 * EnsureSerializable then rejects ISerializable types that lack the (SerializationInfo,
 * StreamingContext) constructor the formatter needs.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
    public class ExceptionBinder : SerializationBinder
    {
        /// <summary>
        /// Parameter signature of the deserialization constructor, cached for the GetConstructor
        /// lookup in EnsureSerializable.
        /// </summary>
        private static readonly Type[] DeserializingContructorParameters = new []{ typeof(SerializationInfo), typeof(StreamingContext) };
        private static readonly ParameterModifier[] NoParameterModifiers = new ParameterModifier[0];

        /// <summary>
        /// False by default, in which case only the Type.GetType lookup is used.
        /// </summary>
        public bool DeserializeDynamicTypes { get; set; }

        public override Type BindToType( string assemblyName, string typeName )
        {
            // always first try to load the module type

            Type t = Type.GetType( typeName + ", " + assemblyName, false );
            if ( DeserializeDynamicTypes && t == null )
            {
                // the app domain type contains a lot more detail but is
                // possible that the dynamic module was already gone by the time
                // this deserialization process is done
                var dynamicAssembly =
                    AppDomain.CurrentDomain.GetAssemblies()
                        .Where( a => a.IsDynamic && String.Equals(a.FullName, assemblyName, StringComparison.InvariantCulture))
                        .SingleOrDefault();
                if ( dynamicAssembly != null )
                {
                    t = dynamicAssembly.DefinedTypes.Where( dt => dt.FullName.Equals( typeName, StringComparison.InvariantCulture ))
                            .SingleOrDefault();
                }
            }

            t = EnsureSerializable( t );
            // For example, a type from an assembly that is not loaded yields null and binds to
            // CrossDomainException, so deserialization continues with a substitute type.
            return t ?? typeof( CrossDomainException );
        }

        private static Type EnsureSerializable( Type typeCandidate )
        {
            if (typeCandidate == null)
            {
                return null;
            }

            if (typeof(ISerializable).IsAssignableFrom(typeCandidate))
            {
                // Non-public constructors are included because deserialization constructors are
                // commonly protected or private.
                if( null == typeCandidate.GetConstructor(
                    BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                    Type.DefaultBinder, DeserializingContructorParameters, NoParameterModifiers )
                )
                {
                    return null;
                }
            }

            return typeCandidate;
        }
    }
}
