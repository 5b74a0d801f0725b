/// <summary>
/// Gives late binding by name over the type held in m_ptype: a member name becomes an integer
/// dispatch id, and an id plus an argument count later resolves to one method, property or field.
/// GetDispId is the only method shown that adds entries: it reflects on a name once and caches the
/// id and matching members in two dictionaries, which the Get* lookups then read. One
/// ReaderWriterLockSlim guards both dictionaries and the counter. Lookups take a read lock, while
/// GetDispId takes an upgradeable read lock and upgrades to a write lock only on a miss. Dispose
/// releases the lock, after which any method that takes it fails.
/// </summary>
internal class CWrapperTypeInfo : System.IDisposable
{
	private System.Type m_ptype;
	
	private readonly System.Threading.ReaderWriterLockSlim m_rwl;
	
	private readonly System.Collections.Generic.Dictionary<string, int> m_dictDispIdForName;
	
	private readonly System.Collections.Generic.Dictionary<int, System.Reflection.MemberInfo[]> m_dictMemberInfosForDispId;
	
	/// <summary>
	/// This counter is the source of new ids. On each miss GetDispId takes its current value and
	/// then increments it, so at 3 the new name gets id 3 and the counter becomes 4.
	/// </summary>
	private int m_iDispIdGenerator;
	
	public int GetDispId(string pszMethod)
	{
		int iDispId = -1;
		// Only one thread at a time can hold the upgradeable lock, so two threads missing the same
		// name cannot both add it, which would make Dictionary.Add throw on the duplicate key.
		this.m_rwl.EnterUpgradeableReadLock();
		int result;
		try
		{
			if (!this.m_dictDispIdForName.TryGetValue(pszMethod, out iDispId))
			{
				this.m_rwl.EnterWriteLock();
				try
				{
					// Public static and instance methods, properties and fields are searched.
					// Without IgnoreCase the name must match exactly, so names differing only in
					// case get separate ids.
					System.Reflection.MemberTypes mt = System.Reflection.MemberTypes.Method | System.Reflection.MemberTypes.Property | System.Reflection.MemberTypes.Field;
					System.Reflection.BindingFlags bf = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Instance;
					System.Reflection.MemberInfo[] parrMembers = this.m_ptype.GetMember(pszMethod, mt, bf);
					// When nothing matches, nothing is cached and the counter stays unchanged, so
					// a later call with the same name reflects again and throws again.
					if (parrMembers.Length == 0)
					{
						throw new System.Runtime.InteropServices.COMException(string.Concat(new string[]
						{
							"Type '",
							this.m_ptype.Name,
							"' has no member '",
							pszMethod,
							"' or it is not public."
						}), -2147352570);
					}
					iDispId = this.m_iDispIdGenerator++;
					// Both maps are filled inside the write lock, so a reader never sees an id
					// without its member array.
					this.m_dictDispIdForName.Add(pszMethod, iDispId);
					this.m_dictMemberInfosForDispId.Add(iDispId, parrMembers);
				}
				finally
				{
					this.m_rwl.ExitWriteLock();
				}
			}
			result = iDispId;
		}
		finally
		{
			this.m_rwl.ExitUpgradeableReadLock();
		}
		return result;
	}
	
	/// <summary>
	/// Returns the one method among the id's members that can take iParameters arguments, or null
	/// when the id is unknown or nothing fits.
	/// </summary>
	public System.Reflection.MethodInfo GetMethod(int iDispId, int iParameters)
	{
		System.Reflection.MethodInfo mi = null;
		this.m_rwl.EnterReadLock();
		System.Reflection.MethodInfo result;
		try
		{
			System.Reflection.MemberInfo[] source = null;
			if (this.m_dictMemberInfosForDispId.TryGetValue(iDispId, out source))
			{
				System.Reflection.MemberInfo[] array = source;
				for (int i = 0; i < array.Length; i++)
				{
					System.Reflection.MemberInfo mib = array[i];
					if (mib.MemberType == System.Reflection.MemberTypes.Method)
					{
						System.Reflection.MethodInfo mi2 = (System.Reflection.MethodInfo)mib;
						if (this.ParameterCountMatches(iParameters, mi2.GetParameters()))
						{
							// When two methods fit and come from classes in one inheritance chain,
							// the derived one wins. If the kept method is in Derived and the new
							// one in Base, the new one is skipped; in the reverse case the kept
							// one is dropped. Two fitting overloads in the same class, or in
							// unrelated classes, reach the throw below.
							if (mi != null && mi.DeclaringType != mi2.DeclaringType)
							{
								if (mi.DeclaringType.IsSubclassOf(mi2.DeclaringType))
								{
									continue;
								}
								if (mi2.DeclaringType.IsSubclassOf(mi.DeclaringType))
								{
									mi = null;
								}
							}
							if (mi != null)
							{
								throw new System.MemberAccessException(string.Concat(new object[]
								{
									"Cannot call ambiguous method '",
									mi2.Name,
									"': more than one method overload with ",
									iParameters,
									" parameter(s) exist."
								}));
							}
							mi = mi2;
						}
					}
				}
			}
			result = mi;
		}
		finally
		{
			this.m_rwl.ExitReadLock();
		}
		return result;
	}
	
	public System.Reflection.PropertyInfo GetProperty(int iDispId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bRequireGetter, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bRequireSetter, int iParameters)
	{
		System.Reflection.PropertyInfo result = null;
		// Exactly one of getter or setter must be requested, so true/true or false/false throws
		// before any lock is taken.
		if (bRequireGetter == bRequireSetter)
		{
			throw new System.ArgumentException();
		}
		// For a setter, iParameters includes the value being assigned, so a call with no arguments
		// yields null.
		if (bRequireSetter && iParameters < 1)
		{
			return null;
		}
		this.m_rwl.EnterReadLock();
		System.Reflection.PropertyInfo result2;
		try
		{
			System.Reflection.MemberInfo[] source = null;
			if (this.m_dictMemberInfosForDispId.TryGetValue(iDispId, out source))
			{
				System.Reflection.MemberInfo[] array = source;
				for (int i = 0; i < array.Length; i++)
				{
					System.Reflection.MemberInfo mib = array[i];
					if (mib.MemberType == System.Reflection.MemberTypes.Property)
					{
						System.Reflection.PropertyInfo pi = (System.Reflection.PropertyInfo)mib;
						if (!(bRequireGetter && !pi.CanRead) && !(bRequireSetter && !pi.CanWrite))
						{
							if (bRequireGetter)
							{
								if (!this.ParameterCountMatches(iParameters, pi.GetIndexParameters()))
								{
									continue;
								}
							}
							else if (bRequireSetter)
							{
								// Subtracting one leaves only the index arguments. A set with 2
								// arguments matches a property with one index parameter, or with
								// more if the extra ones are optional.
								if (!this.ParameterCountMatches(iParameters - 1, pi.GetIndexParameters()))
								{
									continue;
								}
							}
							// Unlike GetMethod there is no tie-break by declaring type, so any
							// second fitting property throws.
							if (result != null)
							{
								throw new System.MemberAccessException(string.Concat(new object[]
								{
									"Cannot use ambiguous property '",
									pi.Name,
									"': more than one property overload with ",
									iParameters,
									" index parameter(s) exist."
								}));
							}
							result = pi;
						}
					}
				}
			}
			result2 = result;
		}
		finally
		{
			this.m_rwl.ExitReadLock();
		}
		return result2;
	}
	
	public System.Reflection.FieldInfo GetField(int iDispId)
	{
		System.Reflection.FieldInfo result = null;
		this.m_rwl.EnterReadLock();
		System.Reflection.FieldInfo result2;
		try
		{
			System.Reflection.MemberInfo[] source = null;
			if (this.m_dictMemberInfosForDispId.TryGetValue(iDispId, out source))
			{
				System.Reflection.MemberInfo[] array = source;
				for (int i = 0; i < array.Length; i++)
				{
					System.Reflection.MemberInfo mib = array[i];
					// Fields take no arguments, so a second field under the same id throws. The
					// result is null when the id is unknown or has no field.
					if (mib.MemberType == System.Reflection.MemberTypes.Field)
					{
						System.Reflection.FieldInfo fi = (System.Reflection.FieldInfo)mib;
						if (result != null)
						{
							throw new System.MemberAccessException(string.Concat(new string[]
							{
								"Cannot use ambiguous field '",
								fi.Name,
								"'."
							}));
						}
						result = fi;
					}
				}
			}
			result2 = result;
		}
		finally
		{
			this.m_rwl.ExitReadLock();
		}
		return result2;
	}
	
	public string GetTypeName()
	{
		return this.m_ptype.Name;
	}
	
	public string GetMemberName(int iDispId)
	{
		this.m_rwl.EnterReadLock();
		string result;
		try
		{
			System.Reflection.MemberInfo[] source = null;
			if (this.m_dictMemberInfosForDispId.TryGetValue(iDispId, out source))
			{
				System.Reflection.MemberInfo[] memberInfos = source;
				if (memberInfos.Length > 0)
				{
					// Returning inside the try still runs the finally, so the read lock is
					// released. An unknown id or an empty array falls through to the placeholder
					// text.
					result = memberInfos[0].Name;
					return result;
				}
			}
		}
		finally
		{
			this.m_rwl.ExitReadLock();
		}
		return "[unknow]";
	}
	
	/// <summary>
	/// Returns true when the counts are equal, or when more parameters are declared and every one
	/// past the first iParameters is optional. For (a, b = 1, c = 2), 1, 2 or 3 arguments match,
	/// but 0 or 4 do not.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	protected bool ParameterCountMatches(int iParameters, System.Reflection.ParameterInfo[] parrParameters)
	{
		int length = parrParameters.Length;
		bool result;
		if (length == iParameters)
		{
			result = true;
		}
		else
		{
			if (length <= iParameters)
			{
				result = false;
			}
			else
			{
				for (int i = iParameters; i < parrParameters.Length; i++)
				{
					if (!parrParameters[i].IsOptional)
					{
						return false;
					}
				}
				result = true;
			}
		}
		return result;
	}
	
	public void ReservedNoOp()
	{
	}
	
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool A_0)
	{
		// Only Dispose(true) releases the lock, and the finally disposes it even if the call
		// before it throws.
		if (A_0)
		{
			try
			{
				this.ReservedNoOp();
			}
			finally
			{
				this.m_rwl.Dispose();
			}
		}
	}
	
	public void Dispose()
	{
		this.Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}
