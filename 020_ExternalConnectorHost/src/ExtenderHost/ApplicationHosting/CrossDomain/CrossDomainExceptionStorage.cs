using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using CyviRel.Extensibility.Hosting.Common.Exceptions;

namespace CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain
{
    /// <summary>
    /// A mechanism to serialize exceptions across an app domain boundary.
    /// </summary>
    /// <remarks>
    /// This is needed because <see cref="Exception"/> has a default <see cref="Exception.GetObjectData(SerializationInfo,StreamingContext)"/>
    /// emplementation that doesn't correctly serialize <b>all</b> exceptions. For exceptions derived from the known exceptions in .net it wont serialize
    /// extended or additional serialization information.
    /// 
    /// The mechanism uses an instance of <see cref="BinaryFormatter"/> to serialize exceptons manually, this bypasses the system mechanism this avoids the 
    /// default implementation of <see cref="Exception.GetObjectData(SerializationInfo,StreamingContext)"/>. 
    /// </remarks>
    public class CrossDomainExceptionStorage : MarshalByRefObject
    {
        /// <summary>
        /// Gets a reference to the local instance of the exception storage.
        /// </summary>
        public static CrossDomainExceptionStorage Local { get; } = new CrossDomainExceptionStorage();

        /// <summary>
        /// Cache storing exception frames (stacks) per thread id
        /// </summary>
        private ConcurrentDictionary<int, Stack<ExceptionFrame>> ExceptionStates { get; }
            = new ConcurrentDictionary<int, Stack<ExceptionFrame>>();

        /// <summary>
        /// Pushes a new frame onto the stack.
        /// </summary>
        /// <remarks>
        /// Only use this if you handle push/pop mechanism on your own, push/for pop yourself.
        /// </remarks>
        public void Push()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;

            var exceptionStack = ExceptionStates.GetOrAdd( threadId, i => new Stack<ExceptionFrame>() );
            exceptionStack.Push( new ExceptionFrame() );
        }

        /// <summary>
        /// Calls <see cref="Push"/>.
        /// </summary>
        public void Capture( Action action )
        {
            this.Push();
            try
            {
                action();
            }
            finally
            {
                this.Pop();
            }
        }

        /// <summary>
        /// Calls <see cref="Push"/>.
        /// </summary>
        public T Capture<T>( Func<T> func )
        {
            this.Push();
            try
            {
                return func();
            }
            finally
            {
                this.Pop();
            }
        }

        /// <summary>
        /// Pops the top frame of the stack.
        /// </summary>
        /// <remarks>
        /// Only use this if you handle push/pop mechanism on your own, push/for pop yourself.
        /// </remarks>
        public void Pop()
        {
            var exceptionStack = GetStack();
            if ( exceptionStack != null && exceptionStack.Count > 0 )
            {
                exceptionStack.Pop();
                if ( exceptionStack.Count == 0 )
                {
                    ExceptionStates.TryRemove(Thread.CurrentThread.ManagedThreadId, out exceptionStack);
                }
            }
        }

        /// <summary>
        /// Gets a copy of the current top of the exception stack.
        /// </summary>
        /// <remarks>
        /// Only use this if you handle push/pop mechanism on your own, push/for pop yourself.
        /// </remarks>
        public ExceptionFrame Get()
        {
            var exceptionStack = GetStack();
            var frame = exceptionStack?.Peek();

            return frame;
        }

        /// <summary>
        /// Set the value of the exception frame at the top of the stack.
        /// </summary>
        /// <param name="frame"> The exception frame to clone on value to the value from.</param>
        /// <remarks>
        /// Only use this if you handle push/pop mechanism on your own, push/for pop yourself.
        /// </remarks>
        public void Set( ExceptionFrame frame )
        {
            var exceptionStack = GetStack();
            if(exceptionStack != null)
            {
                exceptionStack.Peek().CloneFrom(frame);
            }
        }

        /// <summary>
        /// Gets the stack for the current thread, or null if there is none.
        /// </summary>
        private Stack<ExceptionFrame> GetStack()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            Stack<ExceptionFrame> result = null;
            if ( !ExceptionStates.TryGetValue( threadId, out result ) )
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Tries to get the original exception that was failed to be serialized by the framework.
        /// </summary>
        public static bool TryGetException( SerializationException serializationFailure, out Exception deserializedException )
        {
            var frame = CrossDomainExceptionStorage.Local.Get();
            if ( !ExceptionFrame.HasData( frame ) )
            {
                deserializedException = null;
                return false;
            }

            var stackTrace = frame.StackTrace;
            if ( serializationFailure != null )
            {
                var serializationFailureStack = new System.Diagnostics.StackTrace( serializationFailure, true );
                stackTrace = stackTrace.AppendFrames( serializationFailureStack.GetFrames().Skip( 1 ) );
            }

            var replacedException = DeserializeException( frame );
            deserializedException = new CrossDomainException( replacedException, stackTrace );
            return true;
        }

        /// <summary>
        /// Deserializes the original exception information from the exception frame.
        /// </summary>
        private static Exception DeserializeException( ExceptionFrame exceptionFrame )
        {
            var formatter = new BinaryFormatter( null, new StreamingContext( StreamingContextStates.CrossAppDomain ) );
            formatter.Binder = new ExceptionBinder() { DeserializeDynamicTypes = CrossDomainException.DeserializeDynamicExceptions };
            using ( var ms = new MemoryStream( exceptionFrame.Data ) )
            {
                Exception replacedException = (Exception)formatter.Deserialize( ms );
                return replacedException;
            }
        }
    }
}
