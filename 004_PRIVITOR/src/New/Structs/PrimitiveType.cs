/*
 * Wraps a single value of T in a serializable object, with implicit conversions both ways so
 * either the wrapper or the raw value can be passed.
 */
using Newtonsoft.Json;
using System;

namespace BriviNor.Structs
{
    [Serializable]
    public class PrimitiveType<T>
    {
        public T Value;
        public PrimitiveType(T value)
        {
            Value = value;
        }

        /// <summary>
        /// Leaves Value at default(T).
        /// </summary>
        public PrimitiveType()
        {
        }

        /// <summary>
        /// Convert to primitive.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator T(PrimitiveType<T> value)
        {
            // Converting a null wrapper throws NullReferenceException, because Value is read
            // without a check.
            return value.Value;
        }

        public static implicit operator PrimitiveType<T>(T value)
        {
            return new PrimitiveType<T>(value);
        }
    }
}
