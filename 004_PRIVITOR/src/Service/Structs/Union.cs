/*
 * Holds one value of one of two or three types and records which type argument it came through.
 * The constructor overload picked at compile time sets both the value and that type.
 */
using System;

namespace BriviNor.Structs
{
    public abstract class Union
    {
        public object Value { get; protected set; }
        public Type ValueType { get; protected set; }

        protected void SetValue(Object value, Type valueType)
        {
            // ValueType is the type argument, not the runtime type of the value. For example, a
            // string passed into a Union<object, int> records object.
            this.Value = value;
            this.ValueType = valueType;
        }
    }

    public class Union<T1, T2> : Union
    {
        public Union(T1 value)
        {
            SetValue(value, typeof(T1));
        }

        public Union(T2 value)
        {
            SetValue(value, typeof(T2));
        }
    }

    public class Union<T1, T2, T3> : Union
    {
        public Union(T1 value)
        {
            SetValue(value, typeof(T1));
        }
        public Union(T2 value)
        {
            SetValue(value, typeof(T2));
        }
        public Union(T3 value)
        {
            SetValue(value, typeof(T3));
        }
    }
}
