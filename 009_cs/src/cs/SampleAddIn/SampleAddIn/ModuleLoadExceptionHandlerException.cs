/*
 * Defines exceptions for a module that fails to load, plus a process-wide stack of cleanup
 * handlers. ModuleLoadException carries a message and an inner exception. The handler exception
 * adds a nested exception, keeps it through serialization and prints both in ToString.
 * ModuleUninitializer is a singleton built by its static constructor, which hooks DomainUnload and
 * ProcessExit. AddHandler pushes handlers and SingletonDomainUnload invokes them, both under one
 * shared lock.
 */
namespace b
{
	[System.Serializable]
	internal class ModuleLoadException : System.Exception
	{
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
		
		protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		
		public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException)
		{
		}
		
		public ModuleLoadException(string message) : base(message)
		{
		}
	}

	[System.Serializable]
	internal class ModuleLoadExceptionHandlerException : b.ModuleLoadException
	{
		/// <summary>
		/// The placeholders take, in order, the runtime type, the message, the inner (primary)
		/// exception's text and the nested exception's text.
		/// </summary>
		private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
		
		private System.Exception m_NestedException;
		
		protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			// This reads back the entry GetObjectData writes under the same key, so both sides
			// must keep that key identical.
			this.NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
		}
		
		public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
		{
			this.NestedException = nestedException;
		}

		public System.Exception NestedException
		{
			get
			{
				return this.m_NestedException;
			}
			set
			{
				this.m_NestedException = value;
			}
		}
		
		public override string ToString()
		{
			// A missing inner or nested exception gives an empty section between the markers
			// rather than the text "null".
			string text = (this.InnerException != null) ? this.InnerException.ToString() : string.Empty;
			string text2 = (this.NestedException != null) ? this.NestedException.ToString() : string.Empty;
			return string.Format(formatString, new object[]
			{
				base.GetType(),
				(this.Message != null) ? this.Message : string.Empty,
				(text != null) ? text : string.Empty,
				(text2 != null) ? text2 : string.Empty
			});
		}
		
		[System.Security.SecurityCritical]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("NestedException", this.NestedException, typeof(System.Exception));
		}
	}

	/// <summary>
	/// The Stack enumerates top-first, so handlers run in reverse order of registration, with the
	/// last one added running first.
	/// </summary>
	internal class ModuleUninitializer : System.Collections.Stack
	{
		private static object @lock;
		
		internal static b.ModuleUninitializer _ModuleUninitializer;

		[System.Security.SecuritySafeCritical]
		internal void AddHandler(System.EventHandler handler)
		{
			bool lockTaken = false;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
				// The lockTaken flag lets the finally release the lock only if it was actually
				// acquired.
				System.Threading.Monitor.Enter(b.ModuleUninitializer.@lock, ref lockTaken);
				// PrepareDelegate prepares the handler's code now, so it can be invoked during
				// unload without further compilation.
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
				this.Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(b.ModuleUninitializer.@lock);
				}
			}
		}
		
		[System.Security.SecurityCritical]
		static ModuleUninitializer()
		{
			// The static constructor runs before any static member is used, so the lock and the
			// singleton exist before the first AddHandler call.
			b.ModuleUninitializer.@lock = new object();
			b.ModuleUninitializer.@_ModuleUninitializer = new b.ModuleUninitializer();
		}
		
		[System.Security.SecuritySafeCritical]
		private ModuleUninitializer()
		{
			System.EventHandler handler = new System.EventHandler(this.SingletonDomainUnload);
			// One delegate serves both events, and the stack is enumerated without popping, so
			// each event that fires invokes every registered handler.
			System.AppDomain.CurrentDomain.DomainUnload += handler;
			System.AppDomain.CurrentDomain.ProcessExit += handler;
		}
		
		[System.Security.SecurityCritical]
		[System.Runtime.ConstrainedExecution.PrePrepareMethod]
		private void SingletonDomainUnload(object source, System.EventArgs arguments)
		{
			bool lockTaken = false;
			System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
				System.Threading.Monitor.Enter(b.ModuleUninitializer.@lock, ref lockTaken);
				System.Collections.IEnumerator enumerator = this.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						((System.EventHandler)enumerator.Current).Invoke(source, arguments);
					}
				}
				finally
				{
					System.IDisposable disposable = enumerator as System.IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(b.ModuleUninitializer.@lock);
				}
			}
		}
	}
}
