internal unsafe partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static at one address for as long as it exists, so native
	/// code may hold a pointer to it across calls. ProgressLoadA, B, C and D each have their own
	/// Reset method that sets them back to Progress.none.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static CrtImplementationDetails.Progress ProgressLoadA;

	/// <summary>
	/// DomainUnload swaps this flag to 1 with Interlocked.Exchange and goes on only if the old
	/// value was 0. Exit work therefore runs at most once until ResetLoadGuard puts the flag back
	/// to 0.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int LoadGuardFlag;

	/// <summary>
	/// ResetProgressB sets this back to Progress.none.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static CrtImplementationDetails.Progress ProgressLoadB;

	/// <summary>
	/// DomainUnload does nothing while this is 0. ResetLoadDepth sets it back to 0.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int LoadDepth;

	/// <summary>
	/// ResetProgressC sets this back to Progress.none.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static CrtImplementationDetails.Progress ProgressLoadC;

	/// <summary>
	/// ResetInitialized sets this back to false.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static bool IsInitialized;

	/// <summary>
	/// ResetProgressD sets this back to Progress.none.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static CrtImplementationDetails.Progress ProgressLoadD;

	/// <summary>
	/// End of the per-domain exit list, always stored encoded. _initatexit_app_domain makes it
	/// equal to the begin pointer, which means an empty list. It must go through DecodePointer
	/// before it is used as an address or in any pointer arithmetic.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw value of the GCHandle for the lock object, or null when there is none. GetLockHandle
	/// turns it back into a GCHandle. SetLockObject clears it before a new object is stored.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe void* ManagedHandleToken;

	/// <summary>
	/// Number of AddLockRef calls not yet matched by RemoveLockRef. AddLockRef restarts it at 0
	/// when it creates a fresh lock object, and RemoveLockRef drops the object when the count comes
	/// back to 0.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static int LockRefCount;

	/// <summary>
	/// Capacity of the per-domain exit list, counted in 4-byte slots rather than bytes.
	/// _initatexit_app_domain sets it to 32, and _atexit_helper multiplies it by 4 whenever it
	/// needs the block size in bytes.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Encoded base address of the per-domain exit list block. The block comes from
	/// Marshal.AllocHGlobal in _initatexit_app_domain, so it can later be grown with
	/// Marshal.ReAllocHGlobal.
	/// </summary>
	[global::System.Runtime.CompilerServices.FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Reverses EncodePointer within the same process. The exit-list code keeps begin and end only
	/// in encoded form and decodes both before it works out the used size. The reliability contract
	/// promises success without corrupting state, so constrained-execution code may call it.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[global::System.Security.SecurityCritical]
	[global::System.Runtime.ConstrainedExecution.ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	public static extern unsafe void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Encodes a pointer with a per-process secret, so the stored value is not a usable address.
	/// Only DecodePointer in the same process gets it back. Both exit-list setups and
	/// _atexit_helper pass begin and end through here before storing them.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[global::System.Runtime.ConstrainedExecution.ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	[global::System.Security.SecurityCritical]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* EncodePointer(void* _Ptr);

	/// <summary>
	/// Externs marked MethodImplOptions.Unmanaged without a DllImport have native bodies rather
	/// than IL. PreserveSig passes their return values through unchanged.
	/// SuppressUnmanagedCodeSecurity skips the runtime security stack walk on each call, which
	/// keeps these frequent small calls cheap.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT3* InitFloat3(DirectX.XMFLOAT3* P_0, float P_1, float P_2, float P_3);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CameraLookAt(Camera* P_0, DirectX.XMFLOAT3* P_1, DirectX.XMFLOAT3* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CameraSetAngles(Camera* P_0, float P_1, float P_2, float P_3);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VertexElementsPushBack(std.bt* P_0, _D3DVERTEXELEMENT9* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _D3DVERTEXELEMENT9* VertexElementsData(std.bt* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VertexElementsDestroy(std.bt* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VertexElementsEmplaceBack(std.bt* P_0, _D3DVERTEXELEMENT9* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bt* VertexElementsConstruct(std.bt* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bv* FormatMapIteratorValue(std.bu* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bu* FormatMapFind(std.bw* P_0, std.bu* P_1, _GUID* P_2);

	/// <summary>
	/// FormatMapDispose calls this on the same address it was given, cast to std.bw. The object is
	/// torn down in place, and any freeing of its outer storage is the caller's business.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormatMapDestroy(std.bw* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int* FormatIndexMapAt(std.bp* P_0, _GUID* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bp* FormatIndexMapConstruct(std.bp* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormatInfoListPushBack(std.bx* P_0, InputDataFormatDB.InputDataFormatInfo* P_1);

	/// <summary>
	/// GetInputDataFormat calls this with the database pointer itself as the list and the caller's
	/// index cast to uint. This is the only lookup path to a format entry in this class.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe InputDataFormatDB.InputDataFormatInfo* FormatInfoListAt(std.bx* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint FormatInfoListSize(std.bx* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormatInfoListDestroy(std.bx* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bx* FormatInfoListConstruct(std.bx* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ca* BindingIteratorNext(std.ca* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.cb* BindingIteratorValue(std.ca* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool BindingIteratorEquals(std.cc* P_0, std.cc* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ca* BindingMapBegin(std.cd* P_0, std.ca* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ca* BindingMapEnd(std.cd* P_0, std.ca* P_1);

	/// <summary>
	/// BindingMapDispose forwards here after casting std.br to std.cd. Both names refer to the same
	/// object at the same address.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void BindingMapDestroy(std.cd* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.br* BindingMapCopy(std.br* P_0, std.br* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.br* BindingMapConstruct(std.br* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe InputDataFormatDB.DataDescription* DescriptionListAt(std.bq* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe InputDataFormatDB.DataDescription* DescriptionListAtConst(std.bq* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint DescriptionListSize(std.bq* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bq* DescriptionListAssign(std.bq* P_0, std.bq* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DescriptionListDestroy(std.bq* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bq* DescriptionListConstruct(std.bq* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bb* StringBegin(std.NativeString* P_0, std.bb* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bb* StringEnd(std.NativeString* P_0, std.bb* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* StringAssign(std.NativeString* P_0, sbyte* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* StringAssign(std.NativeString* P_0, std.NativeString* P_1);

	/// <summary>
	/// DeleteString and DeleteShaderSourceNode call this first and free the outer memory themselves
	/// afterwards, with their own sizes of 24 and 40 bytes. DisposeShaderSourceNode calls it
	/// without freeing anything.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StringDestroy(std.NativeString* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* StringConstruct(std.NativeString* P_0, sbyte* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* StringConstruct(std.NativeString* P_0);

	/// <summary>
	/// StringBufferDisposeA, B and C all end here with their object's address, so three wrapper
	/// types share one native teardown routine.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StringBufferDestroy(std.cn._Bxty* P_0);

	/// <summary>
	/// Each DestroyContainer routine, A through O, is reached only through the DisposeContainer
	/// method of the same letter. Those wrappers do nothing but reinterpret the pointer type.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerA(std.dt* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerB(std.eb* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.br* BindingMapConstruct(std.br* P_0, std.br* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bq* DescriptionListConstruct(std.bq* P_0, std.bq* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* StringConstruct(std.NativeString* P_0, std.NativeString* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.br* BindingMapMove(std.br* P_0, std.br* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.bq* DescriptionListMove(std.bq* P_0, std.bq* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* StringMove(std.NativeString* P_0, std.NativeString* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeCopyable* CopyableAssign(std.NativeCopyable* P_0, std.NativeCopyable* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool GuidEquals(_GUID* P_0, _GUID* P_1);

	/// <summary>
	/// Sized delete. Every Delete helper here passes the object's byte size as the second argument.
	/// Examples: 72 for model data, 204 for the renderer and 4 for a material pointer. Each size
	/// must match the object the pointer really refers to.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void delete(void* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* @new(uint P_0);

	/// <summary>
	/// OLE Automation copy. It clears the destination before copying, deep-copies strings and adds
	/// a reference to held interfaces. SetLastError lets Marshal.GetLastWin32Error be read
	/// afterwards, but the failure itself arrives as the negative return value that the copy
	/// helpers here check.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "VariantCopy", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int VariantCopy(tagVARIANT* P_0, tagVARIANT* P_1);

	/// <summary>
	/// Allocates a BSTR of exactly P_1 bytes and copies that many bytes from P_0 without treating
	/// them as text, so embedded zero bytes are kept. BstrCopy passes the byte length it read from
	/// the source, so the copy has the same size as the original.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SysAllocStringByteLen", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe char* SysAllocStringByteLen(sbyte* P_0, uint P_1);

	/// <summary>
	/// Returns the byte length stored in the BSTR's length prefix, not counting the terminator. A
	/// null BSTR reports 0, though BstrCopy returns before calling this for null.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("OLEAUT32.dll", EntryPoint = "SysStringByteLen", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint SysStringByteLen(char* P_0);

	/// <summary>
	/// Raises a native C++ exception from a thrown object and its throw description. Control does
	/// not return to the caller.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("VCRUNTIME140.dll", EntryPoint = "_CxxThrowException", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void _CxxThrowException(void* P_0, _s__ThrowInfo* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.na* PropertyMapNodeValue(std.mz* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool PropertyMapIteratorEquals(std.nb* P_0, std.nb* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.mz* PropertyMapFind(std.nc* P_0, std.mz* P_1, _GUID* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.mz* PropertyMapEnd(std.nc* P_0, std.mz* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PropertyMapDestroy(std.nc* P_0);

	/// <summary>
	/// ApplyPipeline uses this to read the pipeline held at offset 116 of the renderer before
	/// handing it to PipelineApply.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ShaderPipeline* PipelinePtrGet(PipelinePtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe PipelinePtr* PipelinePtrAssign(PipelinePtr* P_0, ShaderPipeline* P_1);

	/// <summary>
	/// DisposePipelineEntry and DeletePipelineEntry call this on the pipeline pointer that sits at
	/// offset 16 of a cache entry.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PipelinePtrDestroy(PipelinePtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe PipelinePtr* PipelinePtrConstruct(PipelinePtr* P_0, ShaderPipeline* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ml* PropertyMapCopy(std.ml* P_0, std.ml* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ml* PropertyMapConstruct(std.ml* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyPropertyTree(std.pi* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ml* PropertyMapReset(std.ml* P_0);

	/// <summary>
	/// ApplyPipeline passes, in this order: the renderer, the caller's variant, the caller's data
	/// format index, the renderer's int at offset 108, and null for the property map.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PipelineApply(ShaderPipeline* P_0, NativeRenderer* P_1, ShaderVariant P_2, int P_3, int P_4, std.ml* P_5);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RefCountDestroy(RefCount* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe RefCount* RefCountConstruct(RefCount* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.exception* ExceptionCopy(std.exception* P_0, std.exception* P_1);

	/// <summary>
	/// SystemErrorBaseDispose, SystemErrorDispose and IosFailureDispose all end here, so all three
	/// error types get the same teardown of the object at their address.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RuntimeErrorDestroy(std.runtime_error* P_0);

	/// <summary>
	/// The sized FreeBuffer overload. CharBufferDispose uses the one-argument overload instead, for
	/// blocks obtained from AllocateBuffer.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeBuffer(void* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ExceptionDestroy(std.exception* P_0);

	/// <summary>
	/// GetModelBounds and GetVariationBounds call this with the caller's storage as the destination
	/// (P_0) and the object's field as the source (P_1).
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT3* CopyFloat3(DirectX.XMFLOAT3* P_0, DirectX.XMFLOAT3* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MaterialVariationSetInstanceData(MaterialVariation* P_0, float P_1, float P_2, float P_3, std.vw* P_4);

	/// <summary>
	/// DisposeInstanceDataMap reaches this by casting std.vw to std.vz on the same address.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void InstanceDataMapDestroy(std.vz* P_0);

	/// <summary>
	/// SetLodVisibility and GetLodCount both reach the detail-level list at offset 28 of a model,
	/// through this and LodListSize. The index given here is not checked in this class.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model.LOD* LodListAt(std.wc* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint LodListSize(std.wc* P_0);

	/// <summary>
	/// SetLodVisibility reads the mesh count through MeshListSize on each loop pass and writes
	/// through MeshListAtMutable, so writes go to the mesh entries themselves.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model.Mesh* MeshListAt(std.wd* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MeshListSize(std.wd* P_0);

	/// <summary>
	/// GetMaterialName indexes the name list at offset 64 of a model through this, then takes the
	/// text through StringCStr. GetMaterialCount sizes the same list.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* MaterialNameListAt(std.ta* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MaterialNameListSize(std.ta* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MaterialPtr* MaterialPtrListAt(std.wo* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint MaterialPtrListSize(std.wo* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MaterialPtrListResize(std.wo* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MaterialPtrListDestroy(std.wo* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wo* MaterialPtrListConstruct(std.wo* P_0);

	/// <summary>
	/// GetVariationLodCount uses this to get from a variation's model pointer at offset 8 to the
	/// model itself.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model* ModelPtrGet(ModelPtr* P_0);

	/// <summary>
	/// SetModel stores a new model through this, into the pointer at offset 120 of the renderer,
	/// after dnq has run.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ModelPtr* ModelPtrAssign(ModelPtr* P_0, Model* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ModelPtrDestroy(ModelPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ModelPtr* ModelPtrConstruct(ModelPtr* P_0, Model* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.vw* InstanceDataListConstruct(std.vw* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MaterialPtr* MaterialMapAt(std.vv* P_0, std.NativeString* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Material* MaterialPtrGet(MaterialPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MaterialPtr* MaterialPtrCopy(MaterialPtr* P_0, MaterialPtr* P_1);

	/// <summary>
	/// DisposeMaterialTree forwards here, changing only the pointer's type.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyMaterialTree(std.yw* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MaterialPtr* MaterialPtrConstruct(MaterialPtr* P_0);

	/// <summary>
	/// DeleteMaterialPtr calls this before deciding whether to free the 4 bytes.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MaterialPtrDestroy(MaterialPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ModelRender(Model* P_0, NativeRenderer* P_1);

	/// <summary>
	/// GetMaterialName returns this pointer to its caller unchanged.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StringCStr(std.NativeString* P_0);

	/// <summary>
	/// DeleteInstanceDataProperty and DisposeInstanceDataProperty call this on the value at offset
	/// 8 of a property.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void InstanceDataValueDestroy(InstanceDataValue* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model* MaterialVariationGetModel(MaterialVariation* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* ModelGetMeshName(Model* P_0, uint P_1, uint P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ModelGetMeshMaterial(Model* P_0, uint P_1, uint P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ModelGetMeshVertexCount(Model* P_0, uint P_1, uint P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ModelGetMeshFaceCount(Model* P_0, uint P_1, uint P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool ModelGetMeshVisibility(Model* P_0, uint P_1, uint P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe float ModelGetLodDistance(Model* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ModelGetBoneCount(Model* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* ModelGetBoneName(Model* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ModelGetBoneParent(Model* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ModelGetAnimationCount(Model* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* ModelGetAnimationName(Model* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool ModelGetLodVisibility(Model* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ModelSetLodVisibility(Model* P_0, uint P_1, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ModelGetMeshCount(Model* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Camera.Mode CameraGetMode(Camera* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void CameraSetMode(Camera* P_0, Camera.Mode P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ShaderVariant RendererGetShaderVariant(NativeRenderer* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RendererSetShaderVariant(NativeRenderer* P_0, ShaderVariant P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Camera* RendererGetCamera(NativeRenderer* P_0);

	/// <summary>
	/// DisposeMaterialMap sends its map here as std.afg, so the material map is torn down by this
	/// tree routine.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyMaterialMapTree(std.afg* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MaterialVariation* VariationPtrGet(VariationPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MaterialVariation* VariationPtrRelease(VariationPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void VariationPtrDestroy(VariationPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe VariationPtr* VariationPtrConstruct(VariationPtr* P_0, MaterialVariation* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model** ModelPtrAddress(ModelPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model* ModelPtrRelease(ModelPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.vv* MaterialMapConstruct(std.vv* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Material** MaterialPtrAddress(MaterialPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerC(std.ahz* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ahz* ConstructContainerC(std.ahz* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StringReserve(std.NativeString* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StringAt(std.NativeString* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerD(std.afm* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.vy* InstanceDataPairConstruct(std.vy* P_0, _GUID* P_1, double* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aip* InstanceDataMapInsert(std.vz* P_0, std.aip* P_1, std.vy* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ahz* ContainerCReset(std.ahz* P_0);

	/// <summary>
	/// The instance data group's list sits at offset 0. DeleteInstanceDataGroup and
	/// DisposeInstanceDataGroup both pass the group's own address here.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void InstanceDataGroupListDestroy(std.ais* P_0);

	/// <summary>
	/// CharBufferDispose passes the stored buffer pointer here. The block it frees is the one
	/// AllocateBuffer returned to CharBufferConstruct.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FreeBuffer(void* P_0);

	/// <summary>
	/// CharBufferConstruct stores whatever this returns at offset 0 of the wrapper without checking
	/// it.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* AllocateBuffer(uint P_0);

	/// <summary>
	/// Converts UTF-16 text to a multibyte code page. Passing 0 as the output size returns the byte
	/// count needed, so one call can size a buffer and a second call can fill it.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "WideCharToMultiByte", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int WideCharToMultiByte(uint P_0, uint P_1, char* P_2, int P_3, sbyte* P_4, int P_5, sbyte* P_6, int* P_7);

	/// <summary>
	/// Maps a Win32 error code to an HRESULT. 0 stays 0, and any other code gets the failure bit
	/// and the Win32 facility, so the result is negative.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern int HRESULT_FROM_WIN32(uint P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT2* InitFloat2(DirectX.XMFLOAT2* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT2* InitFloat2(DirectX.XMFLOAT2* P_0, float P_1, float P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT2* CopyFloat2(DirectX.XMFLOAT2* P_0, DirectX.XMFLOAT2* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT3* InitFloat3(DirectX.XMFLOAT3* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerE(std.wa* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wa* ConstructContainerE(std.wa* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model.Bone* BoneListAt(std.wb* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint BoneListSize(std.wb* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void BoneListDestroy(std.wb* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wb* BoneListConstruct(std.wb* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LodListDestroy(std.wc* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wc* LodListConstruct(std.wc* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool MeshIteratorEquals(std.alr* P_0, std.alr* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.alr* MeshIteratorNext(std.alr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model.Mesh* MeshIteratorValue(std.alr* P_0);

	/// <summary>
	/// The mutable accessor that SetLodVisibility writes through, so visibility changes land in the
	/// mesh list itself.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model.Mesh* MeshListAtMutable(std.wd* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.als* MeshListBegin(std.wd* P_0, std.als* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.als* MeshListEnd(std.wd* P_0, std.als* P_1);

	/// <summary>
	/// LodDispose and DeleteLod call this on a detail level, whose mesh list sits at offset 0.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MeshListDestroy(std.wd* P_0);

	/// <summary>
	/// LodConstruct calls this one-argument form to build an empty mesh list at the start of a new
	/// detail level.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wd* MeshListConstruct(std.wd* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerF(std.wj* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool NodeIteratorEquals(std.wk* P_0, std.wk* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wk* NodeIteratorNext(std.wk* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void** NodeIteratorValue(std.wk* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wk* NodeListBegin(std.wl* P_0, std.wk* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wk* NodeListEnd(std.wl* P_0, std.wk* P_1);

	/// <summary>
	/// DisposeNodeList reaches this through a std.tc to std.wl cast.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void NodeListDestroy(std.wl* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void MaterialNameListDestroy(std.ta* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ta* MaterialNameListConstruct(std.ta* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MSF.ModelData* ModelDataConstruct(MSF.ModelData* P_0);

	/// <summary>
	/// The ModelDataPtr helpers call this for the deleter part of the holder and mostly drop the
	/// result. ModelDataDeleterGet returns it.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.amg* ModelDataPtrDeleter(std.aml* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerG(std.zu* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerH(std.zy* P_0);

	/// <summary>
	/// Every read of the held model data pointer in this class goes through this slot accessor.
	/// Writes go through ModelDataPtrSlot.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MSF.ModelData** ModelDataPtrGet(std.aml* P_0);

	/// <summary>
	/// ModelDataPtrReset, ModelDataPtrRelease and ModelDataPtrMoveAssign write new pointers, or
	/// null, through this accessor.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MSF.ModelData** ModelDataPtrSlot(std.aml* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.amg* ModelDataDeleterCopy(std.amg* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aml* ModelDataPtrConstruct(std.aml* P_0, std._Zero_then_variadic_args_t P_1, MSF.ModelData** P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wd* MeshListConstruct(std.wd* P_0, std.wd* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.wd* MeshListMove(std.wd* P_0, std.wd* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MSF.AnimationInfo* GetAnimationInfoByName(MSF.ModelFile* P_0, sbyte* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ModelSetMeshVisibility(Model* P_0, uint P_1, uint P_2, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool P_3);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT4* InitFloat4(DirectX.XMFLOAT4* P_0, float P_1, float P_2, float P_3, float P_4);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT4X4* InitFloat4x4(DirectX.XMFLOAT4X4* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void GetCubeAmbientValues(DirectX.XMFLOAT3* P_0, DirectX.XMFLOAT4X4* P_1, DirectX.XMFLOAT4X4* P_2);

	/// <summary>
	/// DisposeShaderNameMap forwards here after the std.anl to std.ans cast.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ShaderNameMapDestroy(std.ans* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe VariationPtr* VariationPtrAssign(VariationPtr* P_0, MaterialVariation* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Texture* TexturePtrGet(TexturePtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe TexturePtr* TexturePtrAssign(TexturePtr* P_0, Texture* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void TexturePtrDestroy(TexturePtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe TexturePtr* TexturePtrConstruct(TexturePtr* P_0, Texture* P_1);

	/// <summary>
	/// DisposePipelineCache forwards here after the std.anp to std.anu cast.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PipelineCacheDestroy(std.anu* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe PipelinePtr* PipelineCacheAt(std.anp* P_0, _GUID* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.anp* PipelineCacheConstruct(std.anp* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ShaderPipeline* PipelinePtrRelease(PipelinePtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _GUID* ShaderNameMapAt(std.anl* P_0, std.NativeString* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.anl* ShaderNameMapConstruct(std.anl* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe PropertyValue* PropertyMapAt(std.ml* P_0, _GUID* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LoadFunctionDestroy(std.anq* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.anq* LoadFunctionConstruct(std.anq* P_0, std.anq* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.anq* LoadFunctionConstruct(std.anq* P_0, void* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerI(std.aoq* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerJ(std.aov* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe PipelinePtr* PipelinePtrInit(PipelinePtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.anr* PipelineEntryConstruct(std.anr* P_0, _GUID* P_1, PipelinePtr* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aqh* PipelineCacheInsert(std.anu* P_0, std.aqh* P_1, std.anr* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe PipelinePtr* PipelinePtrConstruct(PipelinePtr* P_0, PipelinePtr* P_1);

	/// <summary>
	/// Creates a window of a registered class. SetLastError = true lets Marshal.GetLastWin32Error
	/// explain a null result.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "CreateWindowExW", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HWND__* CreateWindowExW(uint P_0, char* P_1, char* P_2, uint P_3, int P_4, int P_5, int P_6, int P_7, HWND__* P_8, HMENU__* P_9, HINSTANCE__* P_10, void* P_11);

	/// <summary>
	/// Registers a window class and returns its atom, or 0 on failure. The class must stay
	/// registered while windows of it exist.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "RegisterClassW", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ushort RegisterClassW(tagWNDCLASSW* P_0);

	/// <summary>
	/// Returns a predefined GDI object. Stock objects are owned by the system and are not deleted
	/// by the caller.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("GDI32.dll", EntryPoint = "GetStockObject", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* GetStockObject(int P_0);

	/// <summary>
	/// With a null instance and a predefined resource id passed in the pointer argument, this loads
	/// a system cursor. The returned handle is shared and is not destroyed.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "LoadCursorW", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HICON__* LoadCursorW(HINSTANCE__* P_0, char* P_1);

	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "LoadIconW", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HICON__* LoadIconW(HINSTANCE__* P_0, char* P_1);

	/// <summary>
	/// Lowers the module's load count and unloads it when the count reaches zero. Each successful
	/// LoadLibraryW must be paired with exactly one call here.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "FreeLibrary", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int FreeLibrary(HINSTANCE__* P_0);

	/// <summary>
	/// Fails while windows of the class still exist, so those windows must be destroyed before the
	/// class is unregistered.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("USER32.dll", EntryPoint = "UnregisterClassW", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int UnregisterClassW(char* P_0, HINSTANCE__* P_1);

	/// <summary>
	/// Loads a DLL by wide-character path, or raises its load count if it is already loaded.
	/// Returns null on failure, and Marshal.GetLastWin32Error then gives the reason.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "LoadLibraryW", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe HINSTANCE__* LoadLibraryW(char* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT4* CopyFloat4(DirectX.XMFLOAT4* P_0, DirectX.XMFLOAT4* P_1);

	/// <summary>
	/// The XMMATRIX overload of ConstructPropertyValue writes its matrix into the inline payload
	/// through this.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void StoreFloat4x4(DirectX.XMFLOAT4X4* P_0, DirectX.XMMATRIX* P_1);

	/// <summary>
	/// The XMFLOAT4X4 overload of ConstructPropertyValue copies its 64 bytes into the payload
	/// through this.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT4X4* CopyFloat4x4(DirectX.XMFLOAT4X4* P_0, DirectX.XMFLOAT4X4* P_1);

	/// <summary>
	/// DisposePropertyValue hands a texture value's pointer here as a RefCount. The count therefore
	/// sits where the Texture object begins.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint RefCountRelease(RefCount* P_0);

	/// <summary>
	/// ConstructPropertyValue(Texture) takes its one count here, before the pointer is stored.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint RefCountAddRef(RefCount* P_0);

	/// <summary>
	/// DisposePropertyValue releases the heap payloads of tags 5 and 7 with this. Those payloads
	/// must come from the same C runtime heap, and free ignores null.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("ucrtbase.dll", EntryPoint = "free", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void free(void* P_0);

	/// <summary>
	/// Allocates from the same C runtime heap that free releases to, so blocks from here may be
	/// handed to DisposePropertyValue's free.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("ucrtbase.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* malloc(uint P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* RendererGetBackBuffer(NativeRenderer* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RendererSetAspectRatio(NativeRenderer* P_0, float P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT4* InitFloat4(DirectX.XMFLOAT4* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT4* Float4ListData(std.arh* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe DirectX.XMFLOAT4* Float4ListAt(std.arh* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint Float4ListSize(std.arh* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void Float4ListResize(std.arh* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void Float4ListDestroy(std.arh* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.arh* Float4ListConstruct(std.arh* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Material* MaterialPtrRelease(MaterialPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe MaterialPtr* MaterialPtrInit(MaterialPtr* P_0, Material* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Model* ModelPtrTarget(ModelPtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Texture* TexturePtrRelease(TexturePtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Texture** TexturePtrAddress(TexturePtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe Texture* TexturePtrTarget(TexturePtr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DescriptionListPushBack(std.bq* P_0, InputDataFormatDB.DataDescription* P_1);

	/// <summary>
	/// LoadFile writes the stream's bytes to this address, right after ByteBufferResize has sized
	/// the buffer to the stream length.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe byte* ByteBufferData(std.agi* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint ByteBufferSize(std.agi* P_0);

	/// <summary>
	/// LoadFile sizes the buffer to exactly the stream's reported length before copying, so the
	/// data block matches the file.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ByteBufferResize(std.agi* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ByteBufferDestroy(std.agi* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.agi* ByteBufferConstruct(std.agi* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe PropertyValue* PropertyValueCopy(PropertyValue* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.cb* BindingEntryConstruct(std.cb* P_0, _GUID* P_1, InputDataFormatDB.DataBinding* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.hv* BindingMapInsert(std.cd* P_0, std.hv* P_1, std.cb* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.anq* LoadFunctionFromFunctor(std.anq* P_0, AlneRa.FileLoadFunctor P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe PropertyValue* PropertyValueInit(PropertyValue* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void LoaderDestroy(std.arr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void RendererRelease(NativeRenderer* P_0);

	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "OutputDebugStringA", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void OutputDebugStringA(sbyte* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int ModelLoad(Model* P_0, IDirect3DDevice9Ex* P_1, byte* P_2, uint P_3);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe _D3DXSEMANTIC* SemanticListData(std.atg* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SemanticListResize(std.atg* P_0, uint P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void SemanticListDestroy(std.atg* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atg* SemanticListConstruct(std.atg* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aoc* ShaderSourceIteratorValue(std.aob* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool ShaderSourceIteratorEquals(std.apb* P_0, std.apb* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aob* ShaderSourceMapFind(std.ans* P_0, std.aob* P_1, std.NativeString* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aob* ShaderSourceMapEnd(std.ans* P_0, std.aob* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int LoadShaderSource(std.aof* P_0, sbyte* P_1, std.agi* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.mn* ShaderSetIteratorValue(std.mm* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool ShaderSetIteratorEquals(std.mo* P_0, std.mo* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.mm* ShaderSetMapFind(std.mp* P_0, std.mm* P_1, int* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.mm* ShaderSetMapEnd(std.mp* P_0, std.mm* P_1);

	/// <summary>
	/// DisposeShaderSetMap forwards here after casting std.asv to std.mp.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ShaderSetMapDestroy(std.mp* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asv* ShaderSetMapConstruct(std.asv* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atm* FormatPairIteratorNext(std.atm* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atn* FormatPairIteratorValue(std.atm* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool FormatPairIteratorEquals(std.ato* P_0, std.ato* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atm* FormatPairMapBegin(std.atp* P_0, std.atm* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atm* FormatPairMapEnd(std.atp* P_0, std.atm* P_1);

	/// <summary>
	/// DisposeFormatPairMap forwards here after casting std.asu to std.atp.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void FormatPairMapDestroy(std.atp* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asu* FormatPairMapConstruct(std.asu* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atq* PropertyBindingIteratorNext(std.atq* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asw* PropertyBindingIteratorValue(std.atq* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asw* PropertyBindingIteratorTarget(std.atq* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool PropertyBindingIteratorEquals(std.atr* P_0, std.atr* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atr* PropertyBindingListIteratorNext(std.atr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asw* PropertyBindingListIteratorValue(std.atr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atq* PropertyBindingMapBegin(std.ats* P_0, std.atq* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atq* PropertyBindingMapEnd(std.ats* P_0, std.atq* P_1);

	/// <summary>
	/// DisposePropertyBindingMap forwards here after casting std.ast to std.ats.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void PropertyBindingMapDestroy(std.ats* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ast* PropertyBindingMapConstruct(std.ast* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerK(std.aty* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe CppImplementationDetails.atz* ConstantTableAt(std.asx* P_0, _GUID* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asx* ConstantTableMapConstruct(std.asx* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static extern unsafe bool DescriptionIteratorEquals(std.ia* P_0, std.ia* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ia* DescriptionIteratorAdvance(std.ia* P_0, std.ia* P_1, int P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe InputDataFormatDB.DataDescription* DescriptionIteratorValue(std.ia* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ia* DescriptionListBegin(std.bq* P_0, std.ia* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aua* DescriptionListBegin(std.bq* P_0, std.aua* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ia* DescriptionListEnd(std.bq* P_0, std.ia* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe uint StringLength(std.NativeString* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* StringChars(std.NativeString* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* StringAppend(std.NativeString* P_0, sbyte* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* StringAppend(std.NativeString* P_0, std.NativeString* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerL(std.ou* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerM(std.avn* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerN(std.avr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void DestroyContainerO(std.avx* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aua* DescriptionListInsert(std.bq* P_0, std.aua* P_1, std.ia P_2, std.ia P_3, std.ia P_4);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.atn* FormatPairEntryConstruct(std.atn* P_0, ShaderPipeline.VertexInstanceFormatPair* P_1, int* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ayc* FormatPairMapInsert(std.atp* P_0, std.ayc* P_1, std.atn* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe ShaderPipeline.PropertyBinding* PropertyBindingConstruct(ShaderPipeline.PropertyBinding* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asw* PropertyBindingEntryConstruct(std.asw* P_0, _GUID* P_1, ShaderPipeline.PropertyBinding* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.ayd* PropertyBindingMapInsert(std.ats* P_0, std.ayd* P_1, std.asw* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asw* PropertyBindingEntryMove(std.asw* P_0, _GUID* P_1, ShaderPipeline.PropertyBinding* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.NativeString* StringReset(std.NativeString* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.mn* ShaderSetEntryConstruct(std.mn* P_0, int* P_1, ShaderPipeline.Shaders* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.aye* ShaderSetMapInsert(std.mp* P_0, std.aye* P_1, std.mn* P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asx* ConstantTableMapConstruct(std.asx* P_0, std.asx* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.asx* ConstantTableMapMove(std.asx* P_0, std.asx* P_1);

	/// <summary>
	/// Compiles HLSL source text into bytecode. The code blob comes back through P_9 and compiler
	/// messages through P_10, and a negative result means failure.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("d3dcompiler_47.dll", EntryPoint = "D3DCompile", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int D3DCompile(void* P_0, uint P_1, sbyte* P_2, _D3D_SHADER_MACRO* P_3, ID3DInclude* P_4, sbyte* P_5, sbyte* P_6, uint P_7, uint P_8, ID3D10Blob** P_9, ID3D10Blob** P_10);

	/// <summary>
	/// Reads the output semantics from compiled shader bytecode. The semantics go to the array at
	/// P_1 and their count to P_2.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("d3dx9_43.dll", EntryPoint = "D3DXGetShaderOutputSemantics", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int D3DXGetShaderOutputSemantics(uint* P_0, _D3DXSEMANTIC* P_1, uint* P_2);

	/// <summary>
	/// Builds an effect from source or compiled data held in memory. Compiler errors come back in
	/// the buffer returned through P_8.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("d3dx9_43.dll", EntryPoint = "D3DXCreateEffect", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int D3DXCreateEffect(IDirect3DDevice9* P_0, void* P_1, uint P_2, _D3DXMACRO* P_3, ID3DXInclude* P_4, uint P_5, ID3DXEffectPool* P_6, ID3DXEffect** P_7, ID3DXBuffer** P_8);

	/// <summary>
	/// Compares two null-terminated strings without regard to letter case. Returns 0 when they
	/// match, and a negative or positive value for ordering.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("ucrtbase.dll", EntryPoint = "_stricmp", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _stricmp(sbyte* P_0, sbyte* P_1);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe sbyte* strstr(sbyte* P_0, sbyte* P_1);

	/// <summary>
	/// Reads the constant table of compiled shader bytecode, with P_1 as creation flags. The table
	/// interface comes back through P_2.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("d3dx9_43.dll", EntryPoint = "D3DXGetShaderConstantTableEx", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int D3DXGetShaderConstantTableEx(uint* P_0, uint P_1, ID3DXConstantTable** P_2);

	/// <summary>
	/// Writes at most P_1 characters. When the output does not fit it returns a negative value, and
	/// it writes no terminator when the output exactly fills the count. StringVPrintfWorker handles
	/// both cases.
	/// </summary>
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int _vsnprintf(sbyte* P_0, uint P_1, sbyte* P_2, sbyte* P_3);

	/// <summary>
	/// Writes the braced text form of a GUID as UTF-16 and returns the number of characters
	/// including the terminator, or 0 when P_2 is too small.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("ole32.dll", EntryPoint = "StringFromGUID2", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int StringFromGUID2(_GUID* P_0, char* P_1, int P_2);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void ExceptionPtrDestroy(std.exception_ptr* P_0);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe std.exception_ptr* ExceptionPtrCopy(std.exception_ptr* P_0, std.exception_ptr* P_1);

	/// <summary>
	/// Creates a texture by decoding an image file held in memory, and writes the new interface
	/// through P_3. A negative result means the data could not be read or the texture could not be
	/// made.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("d3dx9_43.dll", EntryPoint = "D3DXCreateTextureFromFileInMemory", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int D3DXCreateTextureFromFileInMemory(IDirect3DDevice9* P_0, void* P_1, uint P_2, IDirect3DTexture9** P_3);

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// Runs the C runtime's exit-time processing without ending the process.
	/// UninitializeDefaultDomain calls it only when StartedNativeRuntime is set.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("ucrtbase.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	/// <summary>
	/// Pauses the calling thread for the given number of milliseconds. 0 gives up the rest of its
	/// time slice.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.StdCall)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint P_0);

	/// <summary>
	/// Ends the process at once, without running exit callbacks.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("ucrtbase.dll", EntryPoint = "abort", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Decides whether an exception seen during frame unwinding is handled or keeps searching. The
	/// result is a standard exception filter value.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("VCRUNTIME140.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* P_0);

	/// <summary>
	/// Ends the process through the C++ termination handler. It does not return.
	/// </summary>
	[global::System.Runtime.InteropServices.DllImport("ucrtbase.dll", EntryPoint = "terminate", SetLastError = true, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
	[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[global::System.Security.SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Camera owns nothing that needs releasing, so destroying it does nothing.
	/// </summary>
	internal static unsafe void CameraDestroy(Camera* e)
	{
	}

	/// <summary>
	/// Construction only stores hr in the object's first 4 bytes. e comes back so the call can be
	/// chained into a throw.
	/// </summary>
	internal static unsafe ATL.CAtlException* AtlExceptionConstruct(ATL.CAtlException* e, int hr)
	{
		*(int*)e = hr;
		return e;
	}

	/// <summary>
	/// The copy is written into e before the failure check. Even on the throwing path e holds the
	/// null result instead of uninitialized memory, and the two wrappers never share a buffer.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CComBSTR* BstrCopyConstruct(ATL.CComBSTR* e, ATL.CComBSTR* src)
	{
		// BstrCopy returns null both for a null source and for a failed allocation. Only the
		// second case is an error, hence the check on the source below.
		char* copy = BstrCopy(src);
		*(char**)e = copy;
		if (*(char**)src != null && copy == null)
		{
			// Fails only when there was something to copy and no copy came back. Copying a null
			// string gives null without error.
			AtlThrow(-2147024882);
		}
		return e;
	}

	/// <summary>
	/// Returns a new allocation that the caller owns, or null for an empty wrapper. The length
	/// comes from the source's own prefix, so the copy is always the same size as the original.
	/// </summary>
	internal static unsafe char* BstrCopy(ATL.CComBSTR* e)
	{
		// The wrapper holds only the BSTR pointer, at offset 0.
		char* str = *(char**)e;
		// A null BSTR is a valid empty value. Returning null here without allocating lets
		// BstrCopyConstruct tell it apart from a failed allocation.
		if (str == null)
		{
			return null;
		}
		// The copy is taken by byte length, not by terminator, so embedded nulls and odd byte
		// counts survive.
		return SysAllocStringByteLen((sbyte*)str, SysStringByteLen(str));
	}

	/// <summary>
	/// True only when the wrapper holds no string. An allocated BSTR of length zero is still a
	/// non-null pointer, so it reports false.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool BstrIsNull(ATL.CComBSTR* e)
	{
		return *(char**)e == null;
	}

	/// <summary>
	/// VariantCopy clears its destination before copying. The 2-byte type field of the raw
	/// destination is therefore zeroed first, so that clear step finds an empty variant instead of
	/// leftover bytes.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	internal static unsafe ATL.CComVariant* VariantCopyConstruct(ATL.CComVariant* e, ATL.CComVariant* varSrc)
	{
		*(short*)e = 0;
		int hr = VariantCopy((tagVARIANT*)e, (tagVARIANT*)varSrc);
		// On failure e becomes an error variant: a fixed type tag goes into its 2-byte type field
		// and hr into the 4 bytes at offset 8. It is a valid variant when AtlThrow raises with the
		// same result.
		if (hr < 0)
		{
			*(short*)e = 10;
			*(int*)((byte*)e + 8) = hr;
			AtlThrow(hr);
		}
		return e;
	}

	/// <summary>
	/// Unlike the two neighbouring copy helpers, this never throws. VariantCopy's result comes back
	/// unchanged, so callers must check its sign themselves.
	/// </summary>
	internal static unsafe int VariantInternalCopy(ATL.CComVariant* e, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)e, pSrc);
	}

	internal static unsafe void VariantCopyOrThrow(ATL.CComVariant* e, tagVARIANT* pSrc)
	{
		// Unlike VariantCopyConstruct, the destination is not cleared first. It must already be a
		// valid variant.
		int hr = VariantCopy((tagVARIANT*)e, pSrc);
		// Same failure handling as VariantCopyConstruct: e is turned into an error variant holding
		// hr before the throw, so code that clears it while unwinding sees a valid value.
		if (hr < 0)
		{
			*(short*)e = 10;
			*(int*)((byte*)e + 8) = hr;
			AtlThrow(hr);
		}
	}

	/// <summary>
	/// The hash is just the first 4 bytes of the GUID. GUIDs that differ only past byte 3 collide,
	/// and GuidBytesEqual separates them.
	/// </summary>
	internal static unsafe uint GuidHash(std.bn* e, _GUID* guid)
	{
		// The first 4 bytes are read as one native-endian uint. Example: on a little-endian
		// machine, a GUID whose first bytes are 01 00 00 00 hashes to 1 no matter what the other
		// 12 bytes hold.
		return *(uint*)guid;
	}

	/// <summary>
	/// Equality partner of GuidHash. Matching all 16 bytes is stricter than the hash, so GUIDs that
	/// compare equal always hash alike, as a hashed map needs.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool GuidBytesEqual(std.bo* e, _GUID* guid1, _GUID* guid2)
	{
		byte* first = (byte*)guid1;
		byte* second = (byte*)guid2;
		// Compares all 16 bytes one by one, so padding or field layout can never matter.
		for (uint i = 0u; i < 16u; i++)
		{
			// Returns at the first differing byte, so GUIDs that differ early take few
			// comparisons. Equal GUIDs always take all 16.
			if (first[i] != second[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Tears the map down in place by passing its address, retyped, to FormatMapDestroy. The memory
	/// the map sits in is not freed here.
	/// </summary>
	internal static unsafe void FormatMapDispose(std.bp* e)
	{
		FormatMapDestroy((std.bw*)e);
	}

	internal static unsafe void BindingMapDispose(std.br* e)
	{
		BindingMapDestroy((std.cd*)e);
	}

	/// <summary>
	/// Returns the address of the wrapper's own interface slot at offset 0, so a creation call can
	/// write a new pointer straight into it. Whatever was already in the slot is overwritten with
	/// no Release, so pass an empty wrapper.
	/// </summary>
	internal static unsafe IDirect3DVertexDeclaration9** VertexDeclarationAddress(ATL.VertexDeclarationPtr* e)
	{
		return (IDirect3DVertexDeclaration9**)e;
	}

	/// <summary>
	/// The COM smart pointer slot is cleared so a later release sees null and does nothing.
	/// </summary>
	internal static unsafe ATL.bs* InitComPtrA(ATL.bs* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// StringBufferDisposeA, B and C differ only in their parameter type. All three give the same
	/// address to StringBufferDestroy, and none frees the outer memory.
	/// </summary>
	internal static unsafe void StringBufferDisposeA(std.cl* e)
	{
		StringBufferDestroy((std.cn._Bxty*)e);
	}

	/// <summary>
	/// Same forwarding as StringBufferDisposeA.
	/// </summary>
	internal static unsafe void StringBufferDisposeB(std.cm* e)
	{
		StringBufferDestroy((std.cn._Bxty*)e);
	}

	/// <summary>
	/// Same forwarding as StringBufferDisposeA.
	/// </summary>
	internal static unsafe void StringBufferDisposeC(std.cn* e)
	{
		StringBufferDestroy((std.cn._Bxty*)e);
	}

	/// <summary>
	/// Writes a 4-byte zero into the interface slot, so a new wrapper holds no interface.
	/// VertexDeclarationGet then returns null until a creation call fills the slot through
	/// VertexDeclarationAddress.
	/// </summary>
	internal static unsafe ATL.VertexDeclarationPtr* InitVertexDeclarationPtr(ATL.VertexDeclarationPtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Each DisposeContainer method reinterprets its pointer and forwards it to the
	/// DestroyContainer routine of the same letter. The container is torn down where it lies and
	/// nothing is freed.
	/// </summary>
	internal static unsafe void DisposeContainerA(std.di* e)
	{
		DestroyContainerA((std.dt*)e);
	}

	/// <summary>
	/// Same forwarding for the B pair.
	/// </summary>
	internal static unsafe void DisposeContainerB(std.dj* e)
	{
		DestroyContainerB((std.eb*)e);
	}

	/// <summary>
	/// The trace category setup keeps no state here. The name is ignored and the object returned
	/// untouched.
	/// </summary>
	internal static unsafe ATL.fu* TraceCategoryInit01(ATL.fu* e, char* pszCategoryName)
	{
		return e;
	}

	/// <summary>
	/// TraceCategoryInit02 through TraceCategoryInit23 match TraceCategoryInit01: each ignores the
	/// name and returns e unchanged, whatever the category type.
	/// </summary>
	internal static unsafe ATL.fw* TraceCategoryInit02(ATL.fw* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.fy* TraceCategoryInit03(ATL.fy* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.ga* TraceCategoryInit04(ATL.ga* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gc* TraceCategoryInit05(ATL.gc* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.ge* TraceCategoryInit06(ATL.ge* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gg* TraceCategoryInit07(ATL.gg* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gi* TraceCategoryInit08(ATL.gi* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gk* TraceCategoryInit09(ATL.gk* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gm* TraceCategoryInit10(ATL.gm* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.go* TraceCategoryInit11(ATL.go* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gq* TraceCategoryInit12(ATL.gq* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gs* TraceCategoryInit13(ATL.gs* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gu* TraceCategoryInit14(ATL.gu* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gw* TraceCategoryInit15(ATL.gw* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.gy* TraceCategoryInit16(ATL.gy* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.ha* TraceCategoryInit17(ATL.ha* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.hc* TraceCategoryInit18(ATL.hc* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.he* TraceCategoryInit19(ATL.he* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.hg* TraceCategoryInit20(ATL.hg* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.hi* TraceCategoryInit21(ATL.hi* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.hk* TraceCategoryInit22(ATL.hk* e, char* pszCategoryName)
	{
		return e;
	}

	internal static unsafe ATL.hm* TraceCategoryInit23(ATL.hm* e, char* pszCategoryName)
	{
		return e;
	}

	/// <summary>
	/// The deleting-destructor pattern: the object is always destroyed, and bit 0 of flags also frees
	/// its memory with the object's size (100 bytes here). Callers pass 0 for in-place objects and
	/// 1 for heap ones.
	/// </summary>
	internal static unsafe void* DeleteInputDataFormatInfo(InputDataFormatDB.InputDataFormatInfo* e, uint flags)
	{
		// Teardown comes before the flag test, so an in-place object passed with flags 0 is still
		// destroyed. Example: flags 3 has bit 0 set and also frees; flags 2 does not.
		InputDataFormatInfoDestroy(e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 100u);
		}
		// e is returned even after delete, so a caller that set bit 0 must treat the result as a
		// dangling address.
		return e;
	}

	/// <summary>
	/// Swaps the raw pointers without AddRef or Release, so each side keeps exactly the reference
	/// it owned before.
	/// </summary>
	internal static unsafe void SwapVertexDeclaration(ATL.VertexDeclarationPtr* e, ATL.VertexDeclarationPtr* other)
	{
		// A three-step swap through a temporary. When e and other are the same wrapper, both
		// writes store the value the slot already held, so nothing changes.
		IDirect3DVertexDeclaration9* ptr = *(IDirect3DVertexDeclaration9**)e;
		*(IDirect3DVertexDeclaration9**)e = *(IDirect3DVertexDeclaration9**)other;
		*(IDirect3DVertexDeclaration9**)other = ptr;
	}

	/// <summary>
	/// Returns the payload address at offset 4, just after the 4-byte type tag. No tag check is
	/// made, so the caller must know the value holds an int.
	/// </summary>
	internal static unsafe int* PropertyValueIntPtr(PropertyValue* e)
	{
		return (int*)((byte*)e + 4);
	}

	/// <summary>
	/// The same payload address as PropertyValueIntPtr, seen as a bool. The two views overlap, so
	/// writing the bool changes the first byte of the int.
	/// </summary>
	internal static unsafe bool* PropertyValueBoolPtr(PropertyValue* e)
	{
		return (bool*)((byte*)e + 4);
	}

	/// <summary>
	/// Reads the device interface pointer at offset 44 of the renderer. No reference is added, so
	/// the result is valid only while the renderer keeps that device.
	/// </summary>
	internal static unsafe IDirect3DDevice9Ex* GetDevice(NativeRenderer* e)
	{
		return *(IDirect3DDevice9Ex**)((byte*)e + 44);
	}

	/// <summary>
	/// SystemErrorBaseDispose, SystemErrorDispose and IosFailureDispose all reach
	/// RuntimeErrorDestroy on the same address. The three types get identical teardown here.
	/// </summary>
	internal static unsafe void SystemErrorBaseDispose(std._System_error* e)
	{
		RuntimeErrorDestroy((std.runtime_error*)e);
	}

	internal static unsafe void SystemErrorDispose(std.system_error* e)
	{
		RuntimeErrorDestroy((std.runtime_error*)e);
	}

	internal static unsafe void IosFailureDispose(std.ios_base.failure* e)
	{
		RuntimeErrorDestroy((std.runtime_error*)e);
	}

	/// <summary>
	/// PropertyMapDispose forwards to PropertyMapDestroy after the std.ml to std.nc cast, without
	/// freeing.
	/// </summary>
	internal static unsafe void PropertyMapDispose(std.ml* e)
	{
		PropertyMapDestroy((std.nc*)e);
	}

	/// <summary>
	/// Material types 1, 2 and 5 count as alpha and return 1; every other type returns 0. The type
	/// is the int at offset 8.
	/// </summary>
	internal static unsafe int IsAlphaMaterial(Material* e)
	{
		// The switch sends the three cases to one return. Adding a type to the alpha set only
		// needs a new case label. Example: type 2 returns 1 and type 3 returns 0.
		int materialType = *(int*)((byte*)e + 8);
		switch (materialType)
		{
		case 1:
		case 2:
		case 5:
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// A plain read of the device pointer at offset 0 of the wrapper. No reference is added, and an
	/// empty wrapper gives null.
	/// </summary>
	internal static unsafe IDirect3DDevice9Ex* GetDevicePointer(ATL.DevicePtr* e)
	{
		return *(IDirect3DDevice9Ex**)e;
	}

	/// <summary>
	/// DisposePropertyTree forwards to DestroyPropertyTree after retyping std.oo as std.pi.
	/// </summary>
	internal static unsafe void DisposePropertyTree(std.oo* e)
	{
		DestroyPropertyTree((std.pi*)e);
	}

	internal static unsafe void* DeletePropertyNode(std.na* e, uint flags)
	{
		// The property value lives 16 bytes into the node. Only that part owns resources, and the
		// whole node is 84 bytes when freed.
		DisposePropertyValue((PropertyValue*)((byte*)e + 16));
		// Example: flags 1 tears down the value and frees all 84 bytes. Flags 0 tears down the
		// value and leaves the node's memory for whoever owns it.
		if ((flags & 1u) != 0u)
		{
			delete(e, 84u);
		}
		return e;
	}

	/// <summary>
	/// Same teardown as DeletePropertyNode with flags 0. The node's 84 bytes stay allocated.
	/// </summary>
	internal static unsafe void DisposePropertyNode(std.na* e)
	{
		DisposePropertyValue((PropertyValue*)((byte*)e + 16));
	}

	/// <summary>
	/// Returns the shared database held in InputDataFormatDBInstance. CreatePipeline reads the same
	/// field directly, so both paths use one database.
	/// </summary>
	internal static unsafe InputDataFormatDB* GetInputDataFormatDB()
	{
		return InputDataFormatDBInstance;
	}

	/// <summary>
	/// The index is cast to uint, so a negative index turns into a very large one. Callers must
	/// pass a valid index.
	/// </summary>
	internal static unsafe InputDataFormatDB.InputDataFormatInfo* GetInputDataFormat(InputDataFormatDB* e, int dataFormatIndex)
	{
		// The database pointer itself is passed as the list, so the format list starts at offset 0
		// of the database. Example: index 2 asks FormatInfoListAt for entry 2.
		return FormatInfoListAt((std.bx*)e, (uint)dataFormatIndex);
	}

	/// <summary>
	/// The detail-level list is at offset 28 of the model. SetLodVisibility and
	/// GetVariationLodCount read the same offset, so all three must change together if the layout
	/// moves.
	/// </summary>
	internal static unsafe uint GetLodCount(Model* e)
	{
		return LodListSize((std.wc*)((byte*)e + 28));
	}

	/// <summary>
	/// Counts the material name list at offset 64. GetMaterialName indexes the same list, so valid
	/// indexes run from 0 to this count minus 1.
	/// </summary>
	internal static unsafe uint GetMaterialCount(Model* e)
	{
		return MaterialNameListSize((std.ta*)((byte*)e + 64));
	}

	/// <summary>
	/// uMaterial goes to MaterialNameListAt without a range check here. Keep it below
	/// GetMaterialCount.
	/// </summary>
	internal static unsafe sbyte* GetMaterialName(Model* e, uint uMaterial)
	{
		return StringCStr(MaterialNameListAt((std.ta*)((byte*)e + 64), uMaterial));
	}

	/// <summary>
	/// DisposeInstanceDataMap forwards to InstanceDataMapDestroy after retyping std.vw as std.vz.
	/// </summary>
	internal static unsafe void DisposeInstanceDataMap(std.vw* e)
	{
		InstanceDataMapDestroy((std.vz*)e);
	}

	/// <summary>
	/// Bounds are copied out, not referenced. Later changes to the variation do not reach the
	/// caller's values.
	/// </summary>
	internal static unsafe void GetVariationBounds(MaterialVariation* e, DirectX.XMFLOAT3* mins, DirectX.XMFLOAT3* maxs)
	{
		// The minimum corner comes from offset 28 and the maximum from offset 40. They are 12
		// bytes apart, one XMFLOAT3 each.
		CopyFloat3(mins, (DirectX.XMFLOAT3*)((byte*)e + 28));
		CopyFloat3(maxs, (DirectX.XMFLOAT3*)((byte*)e + 40));
	}

	/// <summary>
	/// Reads the model pointer at offset 8 of the variation, then the detail-level list at offset
	/// 28 of that model. GetLodCount counts the same list.
	/// </summary>
	internal static unsafe uint GetVariationLodCount(MaterialVariation* e)
	{
		// The detail-level count comes from the model the variation points to, so the variation
		// must hold a model.
		return LodListSize((std.wc*)((byte*)ModelPtrGet((ModelPtr*)((byte*)e + 8)) + 28));
	}

	/// <summary>
	/// Returns the held interface pointer typed for member calls, so calls go straight to the
	/// buffer. No reference is added, and an empty wrapper gives null.
	/// </summary>
	internal static unsafe ATL.wn* VertexBufferArrow(ATL.VertexBufferPtr* e)
	{
		return *(ATL.wn**)e;
	}

	/// <summary>
	/// Like VertexDeclarationAddress, this exposes the slot itself for a creation call to fill. Any
	/// pointer already there is overwritten without a release.
	/// </summary>
	internal static unsafe IDirect3DVertexBuffer9** VertexBufferAddress(ATL.VertexBufferPtr* e)
	{
		return (IDirect3DVertexBuffer9**)e;
	}

	/// <summary>
	/// A plain read of the buffer pointer. The wrapper keeps its reference.
	/// </summary>
	internal static unsafe IDirect3DVertexBuffer9* VertexBufferGet(ATL.VertexBufferPtr* e)
	{
		return *(IDirect3DVertexBuffer9**)e;
	}

	/// <summary>
	/// Clears the 4-byte interface slot so the wrapper starts empty. The other InitComPtr methods,
	/// C through M, do the same for their own types.
	/// </summary>
	internal static unsafe ATL.vu* InitComPtrB(ATL.vu* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Clears the slot so VertexBufferGet returns null until VertexBufferAddress is used to fill
	/// it.
	/// </summary>
	internal static unsafe ATL.VertexBufferPtr* InitVertexBufferPtr(ATL.VertexBufferPtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// DisposeMaterialTree forwards to DestroyMaterialTree after retyping std.yn as std.yw.
	/// </summary>
	internal static unsafe void DisposeMaterialTree(std.yn* e)
	{
		DestroyMaterialTree((std.yw*)e);
	}

	/// <summary>
	/// MaterialPtrDestroy runs whatever the flag. When bit 0 is set, the 4 bytes of the pointer
	/// object itself are freed.
	/// </summary>
	internal static unsafe void* DeleteMaterialPtr(MaterialPtr* e, uint flags)
	{
		MaterialPtrDestroy(e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 4u);
		}
		return e;
	}

	/// <summary>
	/// The material map is torn down by its tree routine, DestroyMaterialMapTree, at the same
	/// address.
	/// </summary>
	internal static unsafe void DisposeMaterialMap(std.vv* e)
	{
		DestroyMaterialMapTree((std.afg*)e);
	}

	/// <summary>
	/// Hands the buffer to the caller and leaves the wrapper empty. After this, CharBufferGet
	/// returns null and CharBufferDispose passes null to FreeBuffer.
	/// </summary>
	internal static unsafe sbyte* CharBufferRelease(msclr.interop.details.aig* e)
	{
		// The slot is cleared so the later dispose does not free the buffer now owned by the
		// caller.
		sbyte* result = *(sbyte**)e;
		*(sbyte**)e = null;
		return result;
	}

	/// <summary>
	/// Reads the buffer without changing ownership. The wrapper still frees it in
	/// CharBufferDispose.
	/// </summary>
	internal static unsafe sbyte* CharBufferGet(msclr.interop.details.aig* e)
	{
		return *(sbyte**)e;
	}

	/// <summary>
	/// Frees whatever the buffer holds. CharBufferRelease must be called first if the caller keeps
	/// the text.
	/// </summary>
	internal static unsafe void CharBufferDispose(msclr.interop.details.aig* e)
	{
		FreeBuffer(*(void**)e);
	}

	/// <summary>
	/// _size is a byte count given straight to AllocateBuffer. The block is freed by
	/// CharBufferDispose through FreeBuffer unless CharBufferRelease took it first.
	/// </summary>
	internal static unsafe msclr.interop.details.aig* CharBufferConstruct(msclr.interop.details.aig* e, uint _size)
	{
		*(void**)e = AllocateBuffer(_size);
		return e;
	}

	/// <summary>
	/// DisposeContainerD forwards to DestroyContainerD after retyping std.afw as std.afm.
	/// </summary>
	internal static unsafe void DisposeContainerD(std.afw* e)
	{
		DestroyContainerD((std.afm*)e);
	}

	/// <summary>
	/// The group's list sits at offset 0, so destroying the list is the whole teardown. A heap
	/// group is freed as 12 bytes.
	/// </summary>
	internal static unsafe void* DeleteInstanceDataGroup(MaterialVariation.InstanceDataGroup* e, uint flags)
	{
		InstanceDataGroupListDestroy((std.ais*)e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 12u);
		}
		return e;
	}

	/// <summary>
	/// Same teardown as DeleteInstanceDataGroup with flags 0. The group's memory stays allocated.
	/// </summary>
	internal static unsafe void DisposeInstanceDataGroup(MaterialVariation.InstanceDataGroup* e)
	{
		InstanceDataGroupListDestroy((std.ais*)e);
	}

	/// <summary>
	/// Only the value at offset 8 is torn down, and the first 8 bytes are left as they are. The
	/// whole property is freed as 20 bytes.
	/// </summary>
	internal static unsafe void* DeleteInstanceDataProperty(MaterialVariation.InstanceDataGroup.InstanceDataProperty* e, uint flags)
	{
		InstanceDataValueDestroy((InstanceDataValue*)((byte*)e + 8));
		if ((flags & 1u) != 0u)
		{
			delete(e, 20u);
		}
		return e;
	}

	/// <summary>
	/// Same teardown as DeleteInstanceDataProperty with flags 0.
	/// </summary>
	internal static unsafe void DisposeInstanceDataProperty(MaterialVariation.InstanceDataGroup.InstanceDataProperty* e)
	{
		InstanceDataValueDestroy((InstanceDataValue*)((byte*)e + 8));
	}

	/// <summary>
	/// DisposeNodeList forwards to NodeListDestroy after retyping std.tc as std.wl.
	/// </summary>
	internal static unsafe void DisposeNodeList(std.tc* e)
	{
		NodeListDestroy((std.wl*)e);
	}

	/// <summary>
	/// DisposeContainerF forwards to DestroyContainerF after retyping std.td as std.wj.
	/// </summary>
	internal static unsafe void DisposeContainerF(std.td* e)
	{
		DestroyContainerF((std.wj*)e);
	}

	/// <summary>
	/// Reads the int at offset 112 of the renderer. ApplyPipeline receives a data format index from
	/// its caller and reads a different int at offset 108, so the two neighbouring ints are
	/// separate fields.
	/// </summary>
	internal static unsafe int GetDataFormatIndex(NativeRenderer* e)
	{
		return *(int*)((byte*)e + 112);
	}

	/// <summary>
	/// A detail level starts with its mesh list, so building the list builds the level. LodDispose
	/// and DeleteLod undo this with MeshListDestroy.
	/// </summary>
	internal static unsafe Model.LOD* LodConstruct(Model.LOD* e)
	{
		MeshListConstruct((std.wd*)e);
		return e;
	}

	/// <summary>
	/// Teardown matching LodConstruct. It leaves the memory of the level itself allocated.
	/// </summary>
	internal static unsafe void LodDispose(Model.LOD* e)
	{
		MeshListDestroy((std.wd*)e);
	}

	/// <summary>
	/// Sets the same visibility flag, at offset 32 of each mesh, on every mesh of one detail level.
	/// An empty level changes nothing because of the guard before the loop. uLOD is not
	/// range-checked here.
	/// </summary>
	internal static unsafe void SetLodVisibility(Model* e, uint uLOD, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool bVisibility)
	{
		uint meshIndex;
		// uLOD selects the detail level from the list at offset 28, the same list GetLodCount
		// counts.
		Model.LOD* lod = LodListAt((std.wc*)((byte*)e + 28), uLOD);
		meshIndex = 0u;
		// The count is read again after each write, so the loop stops at the current mesh count.
		// Example: a level with 3 meshes gets indexes 0, 1 and 2 set, then stops when meshIndex
		// reaches 3.
		if (0u < MeshListSize((std.wd*)lod))
		{
			do
			{
				*(bool*)((byte*)MeshListAtMutable((std.wd*)lod, meshIndex) + 32) = bVisibility;
				meshIndex = meshIndex + 1u;
			}
			while (meshIndex < MeshListSize((std.wd*)lod));
		}
	}

	/// <summary>
	/// The minimum corner is copied from offset 76 and the maximum from offset 88 of the model. The
	/// caller gets its own values, which later model changes do not reach.
	/// </summary>
	internal static unsafe void GetModelBounds(Model* e, DirectX.XMFLOAT3* mins, DirectX.XMFLOAT3* maxs)
	{
		CopyFloat3(mins, (DirectX.XMFLOAT3*)((byte*)e + 76));
		CopyFloat3(maxs, (DirectX.XMFLOAT3*)((byte*)e + 88));
	}

	/// <summary>
	/// The two endpoint vertices are built at offsets 0 and 36, so each DebugVertex takes 36 bytes
	/// of the line.
	/// </summary>
	internal static unsafe DebugLine* DebugLineConstruct(DebugLine* e)
	{
		DebugVertexConstruct((DebugVertex*)e);
		DebugVertexConstruct((DebugVertex*)((byte*)e + 36));
		return e;
	}

	/// <summary>
	/// Reads the held pointer without a null check. ModelDataPtrGetValue and ModelDataPtrArrow do
	/// the same read, so all three return null for an empty holder.
	/// </summary>
	internal static unsafe MSF.ModelData* ModelDataPtrDeref(std.alq* e)
	{
		return *ModelDataPtrGet((std.aml*)e);
	}

	/// <summary>
	/// The pointer is read twice and checked twice. Only a non-null pointer is destroyed and then
	/// freed as a 72-byte object.
	/// </summary>
	internal static unsafe void ModelDataPtrDispose(std.alq* e)
	{
		if (*ModelDataPtrGet((std.aml*)e) != null)
		{
			MSF.ModelData* ptr = *ModelDataPtrGet((std.aml*)e);
			// ModelDataPtrDeleter is called and its result dropped. The destroy and free that
			// follow are done inline with the saved pointer.
			ModelDataPtrDeleter((std.aml*)e);
			if (ptr != null)
			{
				ModelDataDestroy(ptr);
				// 72 bytes is the model data size used by every delete of it in this class.
				// ModelDataPtrReset, ModelDataDelete and DeleteModelData pass the same number.
				delete(ptr, 72u);
			}
		}
	}

	/// <summary>
	/// Self-assignment is a no-op. Otherwise the source is emptied before the old target is reset,
	/// so the moved pointer is owned by exactly one side at every step.
	/// </summary>
	internal static unsafe std.alq* ModelDataPtrMoveAssign(std.alq* e, std.alq* _Right)
	{
		if (e != _Right)
		{
			// Example: if e holds A and _Right holds B, afterwards e holds B, _Right holds null,
			// and ModelDataPtrReset has destroyed and freed A.
			MSF.ModelData* moved = *ModelDataPtrGet((std.aml*)_Right);
			*ModelDataPtrSlot((std.aml*)_Right) = null;
			ModelDataPtrReset(e, moved);
			ModelDataDeleterCopy(ModelDataPtrDeleter((std.aml*)_Right));
			ModelDataPtrDeleter((std.aml*)e);
		}
		return e;
	}

	/// <summary>
	/// Returns the index buffer pointer typed for member calls, without adding a reference.
	/// </summary>
	internal static unsafe ATL.alu* IndexBufferArrow(ATL.IndexBufferPtr* e)
	{
		return *(ATL.alu**)e;
	}

	/// <summary>
	/// Exposes the interface slot for a creation call to write into. An existing pointer there is
	/// overwritten without a release.
	/// </summary>
	internal static unsafe IDirect3DIndexBuffer9** IndexBufferAddress(ATL.IndexBufferPtr* e)
	{
		return (IDirect3DIndexBuffer9**)e;
	}

	/// <summary>
	/// A plain read of the index buffer pointer. The wrapper keeps its reference.
	/// </summary>
	internal static unsafe IDirect3DIndexBuffer9* IndexBufferGet(ATL.IndexBufferPtr* e)
	{
		return *(IDirect3DIndexBuffer9**)e;
	}

	internal static unsafe ATL.alo* InitComPtrC(ATL.alo* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Returns the deleter part of the holder, reached through the same address as the pointer
	/// part.
	/// </summary>
	internal static unsafe std.amg* ModelDataDeleterGet(std.amf* e)
	{
		return ModelDataPtrDeleter((std.aml*)e);
	}

	internal static unsafe void ModelDataPtrReset(std.alq* e, MSF.ModelData* _Ptr)
	{
		// The new pointer is stored before the old one is destroyed. Code run during the old
		// object's teardown then never sees a pointer to a half-destroyed object. Resetting to the
		// same pointer would destroy it.
		MSF.ModelData* ptr = *ModelDataPtrGet((std.aml*)e);
		*ModelDataPtrSlot((std.aml*)e) = _Ptr;
		// Example: resetting a holder of A to null stores null, then destroys and frees A.
		// Resetting an empty holder to B stores B and frees nothing.
		if (ptr != null)
		{
			ModelDataPtrDeleter((std.aml*)e);
			ModelDataDestroy(ptr);
			delete(ptr, 72u);
		}
	}

	/// <summary>
	/// Gives up ownership without deleting. The caller becomes responsible for the returned
	/// pointer.
	/// </summary>
	internal static unsafe MSF.ModelData* ModelDataPtrRelease(std.alq* e)
	{
		// The slot is cleared, so a later ModelDataPtrDispose on e finds null and frees nothing.
		MSF.ModelData* result = *ModelDataPtrGet((std.aml*)e);
		*ModelDataPtrSlot((std.aml*)e) = null;
		return result;
	}

	internal static unsafe MSF.ModelData* ModelDataPtrGetValue(std.alq* e)
	{
		return *ModelDataPtrGet((std.aml*)e);
	}

	internal static unsafe MSF.ModelData* ModelDataPtrArrow(std.alq* e)
	{
		return *ModelDataPtrGet((std.aml*)e);
	}

	/// <summary>
	/// A null pointer is ignored, so deleting an empty slot is harmless.
	/// </summary>
	internal static unsafe void ModelDataDelete(std.amg* e, MSF.ModelData* _Ptr)
	{
		if (_Ptr != null)
		{
			ModelDataDestroy(_Ptr);
			delete(_Ptr, 72u);
		}
	}

	/// <summary>
	/// Clears the slot so IndexBufferGet returns null until IndexBufferAddress fills it.
	/// </summary>
	internal static unsafe ATL.IndexBufferPtr* InitIndexBufferPtr(ATL.IndexBufferPtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Like the other Delete helpers: ModelDataDestroy always runs, and the 72 bytes are freed only
	/// when bit 0 of flags is set.
	/// </summary>
	internal static unsafe void* DeleteModelData(MSF.ModelData* e, uint flags)
	{
		ModelDataDestroy(e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 72u);
		}
		return e;
	}

	internal static unsafe void DisposeContainerG(std.yr* e)
	{
		DestroyContainerG((std.zu*)e);
	}

	internal static unsafe void DisposeContainerH(std.ys* e)
	{
		DestroyContainerH((std.zy*)e);
	}

	/// <summary>
	/// ModelDataPairGet and ModelDataPairSlot forward to the holder accessors on the same address.
	/// As elsewhere in this class, Get is used for reads and Slot for writes.
	/// </summary>
	internal static unsafe MSF.ModelData** ModelDataPairGet(std.amf* e)
	{
		return ModelDataPtrGet((std.aml*)e);
	}

	internal static unsafe MSF.ModelData** ModelDataPairSlot(std.amf* e)
	{
		return ModelDataPtrSlot((std.aml*)e);
	}

	/// <summary>
	/// A native string object is 24 bytes when freed from the heap. StringDestroy runs before the
	/// flag test.
	/// </summary>
	internal static unsafe void* DeleteString(std.NativeString* e, uint flags)
	{
		StringDestroy(e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 24u);
		}
		return e;
	}

	/// <summary>
	/// A detail level is freed as 16 bytes. Its mesh list at offset 0 is all that is torn down.
	/// </summary>
	internal static unsafe void* DeleteLod(Model.LOD* e, uint flags)
	{
		MeshListDestroy((std.wd*)e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 16u);
		}
		return e;
	}

	/// <summary>
	/// A mesh is freed as 36 bytes. The visibility flag that SetLodVisibility writes at offset 32
	/// falls inside them.
	/// </summary>
	internal static unsafe void* DeleteMesh(Model.Mesh* e, uint flags)
	{
		MeshDestroy(e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 36u);
		}
		return e;
	}

	/// <summary>
	/// The same raw swap as SwapVertexDeclaration: reference counts are not touched, and a
	/// self-swap changes nothing.
	/// </summary>
	internal static unsafe void SwapVertexBuffer(ATL.VertexBufferPtr* e, ATL.VertexBufferPtr* other)
	{
		IDirect3DVertexBuffer9* ptr = *(IDirect3DVertexBuffer9**)e;
		*(IDirect3DVertexBuffer9**)e = *(IDirect3DVertexBuffer9**)other;
		*(IDirect3DVertexBuffer9**)other = ptr;
	}

	/// <summary>
	/// The same raw swap for index buffers.
	/// </summary>
	internal static unsafe void SwapIndexBuffer(ATL.IndexBufferPtr* e, ATL.IndexBufferPtr* other)
	{
		IDirect3DIndexBuffer9* ptr = *(IDirect3DIndexBuffer9**)e;
		*(IDirect3DIndexBuffer9**)e = *(IDirect3DIndexBuffer9**)other;
		*(IDirect3DIndexBuffer9**)other = ptr;
	}

	/// <summary>
	/// Stores the ratio at offset 68 of the camera with no check, so zero or negative ratios are
	/// kept as given.
	/// </summary>
	internal static unsafe void SetAspectRatio(Camera* e, float fAspectRatio)
	{
		*(float*)((byte*)e + 68) = fAspectRatio;
	}

	/// <summary>
	/// Width and height are stored as signed ints and returned as uint. A negative stored value
	/// would come out as a very large width or height.
	/// </summary>
	internal static unsafe uint GetWidth(NativeRenderer* e)
	{
		return (uint)(*(int*)((byte*)e + 52));
	}

	/// <summary>
	/// Same signed-to-unsigned read as GetWidth, for the height stored at offset 56.
	/// </summary>
	internal static unsafe uint GetHeight(NativeRenderer* e)
	{
		return (uint)(*(int*)((byte*)e + 56));
	}

	/// <summary>
	/// DisposeShaderNameMap forwards to ShaderNameMapDestroy on the same address.
	/// </summary>
	internal static unsafe void DisposeShaderNameMap(std.anl* e)
	{
		ShaderNameMapDestroy((std.ans*)e);
	}

	/// <summary>
	/// DisposePipelineCache forwards to PipelineCacheDestroy on the same address.
	/// </summary>
	internal static unsafe void DisposePipelineCache(std.anp* e)
	{
		PipelineCacheDestroy((std.anu*)e);
	}

	/// <summary>
	/// The pipeline pointer sits at offset 16 of the entry, after 16 bytes that are left alone.
	/// Only the pointer is torn down.
	/// </summary>
	internal static unsafe void DisposePipelineEntry(std.anr* e)
	{
		PipelinePtrDestroy((PipelinePtr*)((byte*)e + 16));
	}

	/// <summary>
	/// Uses the pipeline stored at offset 116 and the int at offset 108 as the instance format. No
	/// extra property map is passed (null).
	/// </summary>
	internal static unsafe void ApplyPipeline(NativeRenderer* e, ShaderVariant eVariant, int dataFormatIndex)
	{
		PipelineApply(PipelinePtrGet((PipelinePtr*)((byte*)e + 116)), e, eVariant, dataFormatIndex, *(int*)((byte*)e + 108), null);
	}

	internal static unsafe void SetModel(NativeRenderer* e, Model* pModel)
	{
		// dnq runs on the renderer before the model pointer at offset 120 is replaced.
		dnq(e);
		// The model pointer lives at offset 120 of the renderer. A null pModel is passed on to
		// ModelPtrAssign as is.
		ModelPtrAssign((ModelPtr*)((byte*)e + 120), pModel);
	}

	/// <summary>
	/// Exposes the surface slot itself for a creation call to fill. Any old pointer is overwritten
	/// without a release.
	/// </summary>
	internal static unsafe IDirect3DSurface9** SurfaceAddress(ATL.SurfacePtr* e)
	{
		return (IDirect3DSurface9**)e;
	}

	/// <summary>
	/// A plain read of the surface pointer, without adding a reference.
	/// </summary>
	internal static unsafe IDirect3DSurface9* SurfaceGet(ATL.SurfacePtr* e)
	{
		return *(IDirect3DSurface9**)e;
	}

	internal static unsafe ATL.ano* InitComPtrD(ATL.ano* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Returns the device pointer typed for member calls. The wrapper keeps its reference.
	/// </summary>
	internal static unsafe ATL.anv* DeviceArrow(ATL.DevicePtr* e)
	{
		return *(ATL.anv**)e;
	}

	/// <summary>
	/// Exposes the device slot for a creation call. Any old pointer is overwritten without a
	/// release.
	/// </summary>
	internal static unsafe IDirect3DDevice9Ex** DeviceAddress(ATL.DevicePtr* e)
	{
		return (IDirect3DDevice9Ex**)e;
	}

	internal static unsafe ATL.ann* InitComPtrE(ATL.ann* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Returns the Direct3D object typed for member calls, without adding a reference.
	/// </summary>
	internal static unsafe ATL.anx* Direct3DArrow(ATL.Direct3DPtr* e)
	{
		return *(ATL.anx**)e;
	}

	/// <summary>
	/// Exposes the Direct3D slot for a creation call to write into.
	/// </summary>
	internal static unsafe IDirect3D9Ex** Direct3DAddress(ATL.Direct3DPtr* e)
	{
		return (IDirect3D9Ex**)e;
	}

	internal static unsafe ATL.anm* InitComPtrF(ATL.anm* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Compares the held pointer with pT by address only. No QueryInterface is done, so two
	/// different interface pointers to one COM object compare unequal.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool SurfaceNotEquals(ATL.SurfacePtr* e, IDirect3DSurface9* pT)
	{
		return *(IDirect3DSurface9**)e != pT;
	}

	/// <summary>
	/// A raw surface swap: counts are unchanged and each wrapper keeps the reference it owned.
	/// </summary>
	internal static unsafe void SwapSurface(ATL.SurfacePtr* e, ATL.SurfacePtr* other)
	{
		IDirect3DSurface9* ptr = *(IDirect3DSurface9**)e;
		*(IDirect3DSurface9**)e = *(IDirect3DSurface9**)other;
		*(IDirect3DSurface9**)other = ptr;
	}

	internal static unsafe ATL.SurfacePtr* InitSurfacePtr(ATL.SurfacePtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// An address-only comparison, exactly the negation of DeviceEquals.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool DeviceNotEquals(ATL.DevicePtr* e, IDirect3DDevice9Ex* pT)
	{
		return *(IDirect3DDevice9Ex**)e != pT;
	}

	/// <summary>
	/// A raw device swap without AddRef or Release.
	/// </summary>
	internal static unsafe void SwapDevice(ATL.DevicePtr* e, ATL.DevicePtr* other)
	{
		IDirect3DDevice9Ex* ptr = *(IDirect3DDevice9Ex**)e;
		*(IDirect3DDevice9Ex**)e = *(IDirect3DDevice9Ex**)other;
		*(IDirect3DDevice9Ex**)other = ptr;
	}

	/// <summary>
	/// Clears the slot so DeviceEquals(e, null) is true for a new wrapper.
	/// </summary>
	internal static unsafe ATL.DevicePtr* InitDevicePtr(ATL.DevicePtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// An address-only comparison, the negation of Direct3DEquals.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool Direct3DNotEquals(ATL.Direct3DPtr* e, IDirect3D9Ex* pT)
	{
		return *(IDirect3D9Ex**)e != pT;
	}

	/// <summary>
	/// A plain read of the Direct3D pointer, without adding a reference.
	/// </summary>
	internal static unsafe IDirect3D9Ex* Direct3DGet(ATL.Direct3DPtr* e)
	{
		return *(IDirect3D9Ex**)e;
	}

	/// <summary>
	/// A raw Direct3D swap without AddRef or Release.
	/// </summary>
	internal static unsafe void SwapDirect3D(ATL.Direct3DPtr* e, ATL.Direct3DPtr* other)
	{
		IDirect3D9Ex* ptr = *(IDirect3D9Ex**)e;
		*(IDirect3D9Ex**)e = *(IDirect3D9Ex**)other;
		*(IDirect3D9Ex**)other = ptr;
	}

	internal static unsafe ATL.Direct3DPtr* InitDirect3DPtr(ATL.Direct3DPtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// DisposeContainerI forwards to DestroyContainerI after retyping std.aok as std.aoq.
	/// </summary>
	internal static unsafe void DisposeContainerI(std.aok* e)
	{
		DestroyContainerI((std.aoq*)e);
	}

	/// <summary>
	/// DisposeContainerJ forwards to DestroyContainerJ after retyping std.aol as std.aov.
	/// </summary>
	internal static unsafe void DisposeContainerJ(std.aol* e)
	{
		DestroyContainerJ((std.aov*)e);
	}

	/// <summary>
	/// An address-only comparison. SurfaceNotEquals always gives the opposite result for the same
	/// arguments.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool SurfaceEquals(ATL.SurfacePtr* e, IDirect3DSurface9* pT)
	{
		return *(IDirect3DSurface9**)e == pT;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool DeviceEquals(ATL.DevicePtr* e, IDirect3DDevice9Ex* pT)
	{
		return *(IDirect3DDevice9Ex**)e == pT;
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool Direct3DEquals(ATL.Direct3DPtr* e, IDirect3D9Ex* pT)
	{
		return *(IDirect3D9Ex**)e == pT;
	}

	/// <summary>
	/// The node's string at offset 0 is all that is torn down. The whole node is freed as 40 bytes.
	/// </summary>
	internal static unsafe void* DeleteShaderSourceNode(std.aoc* e, uint flags)
	{
		StringDestroy((std.NativeString*)e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 40u);
		}
		return e;
	}

	/// <summary>
	/// 20 bytes means the 16 bytes before the pipeline pointer plus the 4-byte pointer at offset
	/// 16.
	/// </summary>
	internal static unsafe void* DeletePipelineEntry(std.anr* e, uint flags)
	{
		PipelinePtrDestroy((PipelinePtr*)((byte*)e + 16));
		if ((flags & 1u) != 0u)
		{
			delete(e, 20u);
		}
		return e;
	}

	/// <summary>
	/// Same string teardown as DeleteShaderSourceNode, without freeing the node.
	/// </summary>
	internal static unsafe void DisposeShaderSourceNode(std.aoc* e)
	{
		StringDestroy((std.NativeString*)e);
	}

	/// <summary>
	/// -1 marks an empty value, and DisposePropertyValue frees nothing for it.
	/// </summary>
	internal static unsafe PropertyValue* ConstructPropertyValue(PropertyValue* e)
	{
		*(int*)e = -1;
		return e;
	}

	/// <summary>
	/// 68 bytes covers the 4-byte tag plus the largest inline payload, a 4x4 float matrix of 64
	/// bytes.
	/// </summary>
	internal static unsafe void* DeletePropertyValue(PropertyValue* e, uint flags)
	{
		DisposePropertyValue(e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 68u);
		}
		return e;
	}

	/// <summary>
	/// The type tag at offset 0 decides what the payload at offset 4 owns. Tag 10 holds a counted
	/// texture reference that must be released. Tags 7 and 5 hold a heap pointer that must be
	/// freed. Other tags store their value inline and own nothing.
	/// </summary>
	internal static unsafe void DisposePropertyValue(PropertyValue* e)
	{
		int valueType;
		if (*(int*)e == 10)
		{
			// This gives back the one count that ConstructPropertyValue(Texture) took.
			RefCount* texture = *(RefCount**)((byte*)e + 4);
			if (texture != null)
			{
				RefCountRelease(texture);
			}
		}
		// The tag is read again after the texture branch. Both checks use the same field, so a
		// value never takes both branches.
		valueType = *(int*)e;
		if (valueType == 7 || valueType == 5)
		{
			// The payloads of these two tags come from the C runtime heap, so free, not delete,
			// releases them. free accepts null.
			free(*(void**)((byte*)e + 4));
		}
	}

	/// <summary>
	/// Tag 6 marks an inline matrix. The 64 bytes are copied into the payload at offset 4, which is
	/// where GetMatrixValue looks for any tag other than 7.
	/// </summary>
	internal static unsafe PropertyValue* ConstructPropertyValue(PropertyValue* e, DirectX.XMFLOAT4X4* mVal)
	{
		*(int*)e = 6;
		CopyFloat4x4((DirectX.XMFLOAT4X4*)((byte*)e + 4), mVal);
		return e;
	}

	/// <summary>
	/// Also tag 6. StoreFloat4x4 writes the matrix into the inline payload, so both matrix
	/// constructors give the same stored form.
	/// </summary>
	internal static unsafe PropertyValue* ConstructPropertyValue(PropertyValue* e, DirectX.XMMATRIX* mVal)
	{
		*(int*)e = 6;
		StoreFloat4x4((DirectX.XMFLOAT4X4*)((byte*)e + 4), mVal);
		return e;
	}

	/// <summary>
	/// The reference is added before the pointer is stored, so the value owns one count.
	/// DisposePropertyValue gives that count back. A null texture is stored as is and released as
	/// nothing.
	/// </summary>
	internal static unsafe PropertyValue* ConstructPropertyValue(PropertyValue* e, Texture* pTexture)
	{
		*(int*)e = 10;
		if (pTexture != null)
		{
			RefCountAddRef((RefCount*)pTexture);
		}
		*(Texture**)((byte*)e + 4) = pTexture;
		return e;
	}

	/// <summary>
	/// For tag 7 the payload is a pointer to a heap matrix. For any other tag the matrix is read in
	/// place, so the caller must know the value really holds a matrix.
	/// </summary>
	internal static unsafe DirectX.XMFLOAT4X4* GetMatrixValue(PropertyValue* e)
	{
		// Example: a value made by either matrix constructor has tag 6, so the address at offset 4
		// comes back.
		if (*(int*)e == 7)
		{
			return *(DirectX.XMFLOAT4X4**)((byte*)e + 4);
		}
		return (DirectX.XMFLOAT4X4*)((byte*)e + 4);
	}

	/// <summary>
	/// Same rule for vectors: tag 5 means a heap pointer, otherwise the vector is inline at offset
	/// 4.
	/// </summary>
	internal static unsafe DirectX.XMFLOAT4* GetVectorValue(PropertyValue* e)
	{
		// Example: a tag 5 value returns the heap vector it points to. Any other tag returns the
		// 16 bytes at offset 4 read in place.
		if (*(int*)e == 5)
		{
			return *(DirectX.XMFLOAT4**)((byte*)e + 4);
		}
		return (DirectX.XMFLOAT4*)((byte*)e + 4);
	}

	/// <summary>
	/// Wraps dst as a write-only UnmanagedMemoryStream whose length and capacity both equal
	/// src.Length, then lets Stream.CopyTo move the data in chunks. src must support Length, and
	/// dst must hold at least that many bytes.
	/// </summary>
	internal static unsafe void CopyStreamToNativePtr(global::System.IO.Stream src, byte* dst)
	{
		// The target stream has exactly src.Length bytes of room. A source that yields more bytes
		// than its reported length makes CopyTo throw rather than overrun dst.
		using (global::System.IO.UnmanagedMemoryStream dstStream = new global::System.IO.UnmanagedMemoryStream(dst, src.Length, src.Length, global::System.IO.FileAccess.Write))
		{
			src.CopyTo(dstStream);
		}
	}

	/// <summary>
	/// Mirror of CopyStreamToNativePtr: the native block is wrapped read-only and copied into dst
	/// from dst's current position onward.
	/// </summary>
	internal static unsafe void CopyNativePtrToStream(void* src, uint srcSize, global::System.IO.Stream dst)
	{
		long length = srcSize;
		// srcSize is widened to long before use, so sizes near the uint limit are not read as
		// negative.
		using (global::System.IO.UnmanagedMemoryStream srcStream = new global::System.IO.UnmanagedMemoryStream((byte*)src, length, length, global::System.IO.FileAccess.Read))
		{
			srcStream.CopyTo(dst);
		}
	}

	/// <summary>
	/// Reads a virtual path through the file locator into fileData. Returns a failure result when
	/// the file is not found and 0 on success. The buffer is sized from Stream.Length, so the
	/// stream must report its length.
	/// </summary>
	internal static unsafe int LoadFile(AlneRa.FileLoadFunctor* e, sbyte* pszVirtualPath, std.agi* fileData)
	{
		AlneRa.using_ptr<global::System.IO.Stream> stream = null;
		// OpenFile gets the path as a managed string made from the null-terminated native text.
		// UsingPointer.New stores the stream so that the finally block can dispose it.
		AlneRa.UsingPointer.New(ref stream, AlneRa.FileLocator.Instance.OpenFile(new string(pszVirtualPath)));
		try
		{
			// A null stream means the locator found nothing. The failure result comes back before
			// fileData is touched, so its old contents remain.
			if (stream.op_Implicit() == null)
			{
				return -2147467259;
			}
			// Resizing first gives ByteBufferData a block of exactly the stream's length, which
			// CopyStreamToNativePtr then fills.
			ByteBufferResize(fileData, (uint)stream.op_MemberSelection().Length);
			CopyStreamToNativePtr(stream.op_Implicit(), ByteBufferData(fileData));
			return 0;
		}
		finally
		{
			// The stream is disposed on every path, including the not-found return.
			stream.Dispose();
		}
	}

	/// <summary>
	/// The renderer is freed as 204 bytes. Its in-place teardown, RendererDestroy, runs first
	/// whatever the flag.
	/// </summary>
	internal static unsafe void* DeleteRenderer(NativeRenderer* e, uint flags)
	{
		RendererDestroy(e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 204u);
		}
		return e;
	}

	/// <summary>
	/// The loader is freed as 8 bytes after LoaderDestroy.
	/// </summary>
	internal static unsafe void* DeleteLoader(std.arr* e, uint flags)
	{
		LoaderDestroy(e);
		if ((flags & 1u) != 0u)
		{
			delete(e, 8u);
		}
		return e;
	}

	/// <summary>
	/// Fills the object with the GUID text as UTF-16 characters. StringFromGuidChars then returns
	/// the same address as the string.
	/// </summary>
	internal static unsafe StringFromGuid* StringFromGuidConstruct(StringFromGuid* e, _GUID* rguid)
	{
		// 39 characters hold the braced text form of a GUID plus its terminator. The object must
		// be at least 39 chars long.
		StringFromGUID2(rguid, (char*)e, 39);
		return e;
	}

	/// <summary>
	/// The object is the character array itself, so the text lives only as long as the object does.
	/// </summary>
	internal static unsafe char* StringFromGuidChars(StringFromGuid* e)
	{
		return (char*)e;
	}

	/// <summary>
	/// No tag check is made. It is only meaningful when the tag is 10.
	/// </summary>
	internal static unsafe Texture* GetTextureValue(PropertyValue* e)
	{
		return *(Texture**)((byte*)e + 4);
	}

	/// <summary>
	/// The raw tag at offset 0 is cast to the enum. In this class, tag -1 means empty, 6 an inline
	/// matrix, 5 and 7 heap payloads, and 10 a counted texture.
	/// </summary>
	internal static unsafe PropertyValue.Type GetPropertyType(PropertyValue* e)
	{
		return (PropertyValue.Type)(*(int*)e);
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static unsafe bool FormatPairEquals(ShaderPipeline.VertexInstanceFormatPair* e, ShaderPipeline.VertexInstanceFormatPair* _Keyval2)
	{
		// Equal only when both ints match, in line with the two fields FormatPairHash mixes.
		return *(int*)e == *(int*)_Keyval2 && *(int*)((byte*)e + 4) == *(int*)((byte*)_Keyval2 + 4);
	}

	/// <summary>
	/// Packs the first int into the high 16 bits and ORs in the second. Example: (3, 5) gives
	/// 0x00030005 = 196613. Values of 65536 or more, or negative ones, spill into the other half,
	/// so distinct pairs can share a hash; FormatPairEquals makes the final decision.
	/// </summary>
	internal static unsafe uint FormatPairHash(ShaderPipeline.VertexInstanceFormatPair.Hasher* e, ShaderPipeline.VertexInstanceFormatPair* _Keyval)
	{
		return (uint)(*(int*)_Keyval << 16 | *(int*)((byte*)_Keyval + 4));
	}

	/// <summary>
	/// Reads the texture interface at offset 8, the slot CreateTextureFromMemory fills. No
	/// reference is added.
	/// </summary>
	internal static unsafe IDirect3DTexture9* GetD3DTexture(Texture* e)
	{
		return *(IDirect3DTexture9**)((byte*)e + 8);
	}

	/// <summary>
	/// Rejects a zero or oversized destination count before copying. A count over the limit still
	/// clears the first byte so the caller never reads stale text. At most 2147483646 characters
	/// are copied.
	/// </summary>
	internal static unsafe int StringCchCopyA(sbyte* pszDest, uint cchDest, sbyte* pszSrc)
	{
		int hr = 0;
		// Example: cchDest 0 fails at once. 2147483648 is above the limit and fails too, while
		// 2147483647 passes.
		if (cchDest == 0u || cchDest > 2147483647u)
		{
			hr = -2147024809;
		}
		int result = hr;
		if (hr >= 0)
		{
			// StringCopyWorker's result is returned, so a source longer than the buffer still
			// leaves a terminated, shortened copy along with a failure result. The new length is
			// not requested.
			result = StringCopyWorker(pszDest, cchDest, null, pszSrc, 2147483646u);
		}
		else if (cchDest > 0u)
		{
			*pszDest = 0;
		}
		return result;
	}

	/// <summary>
	/// Counts characters up to cchMax. Reaching cchMax without a terminator is a failure, and the
	/// reported length is then 0. Example: "abc" with cchMax 10 reports 3.
	/// </summary>
	internal static unsafe int StringLengthWorker(sbyte* psz, uint cchMax, uint* pcchLength)
	{
		int hr = 0;
		uint cchOriginal = cchMax;
		// Each step moves psz forward and uses up one unit of cchMax. The loop ends at the
		// terminator or when the budget runs out. Example: "abc" with cchMax 3 uses the whole
		// budget before reaching the terminator, so it fails.
		while (cchMax != 0u && *psz != 0)
		{
			psz = psz + 1;
			cchMax = cchMax - 1u;
		}
		if (cchMax == 0u)
		{
			hr = -2147024809;
		}
		// pcchLength is optional. cchOriginal minus the leftover budget is the number of
		// characters passed over before the terminator.
		if (pcchLength != null)
		{
			*pcchLength = hr >= 0 ? cchOriginal - cchMax : 0u;
		}
		return hr;
	}

	/// <summary>
	/// Only the count is checked: it must be at least 1 and at most cchMax, and pszDest is not
	/// read. Example: cchMax 100 accepts 1 through 100 and rejects 0 and 101.
	/// </summary>
	internal static unsafe int ValidateDestination(sbyte* pszDest, uint cchDest, uint cchMax)
	{
		int hr = 0;
		if (cchDest == 0u || cchDest > cchMax)
		{
			hr = -2147024809;
		}
		return hr;
	}

	/// <summary>
	/// Checks the count and measures the existing text in one step. A bad count writes 0 to
	/// pcchDestLength without a null check, so that pointer must be valid on that path.
	/// </summary>
	internal static unsafe int ValidateDestinationAndLength(sbyte* pszDest, uint cchDest, uint* pcchDestLength, uint cchMax)
	{
		int hr = 0;
		if (cchDest == 0u || cchDest > cchMax)
		{
			hr = -2147024809;
		}
		int result = hr;
		if (hr >= 0)
		{
			uint remaining = cchDest;
			sbyte* current = pszDest;
			int lengthResult = 0;
			// The same scan as StringLengthWorker, run over the current contents of pszDest. A
			// buffer with no terminator within its first cchDest characters fails.
			while (remaining != 0u && *current != 0)
			{
				current = current + 1;
				remaining = remaining - 1u;
			}
			if (remaining == 0u)
			{
				lengthResult = -2147024809;
			}
			// Example: cchDest 8 holding "hi" stops with remaining 6, which gives a length of 8 -
			// 6 = 2.
			if (pcchDestLength != null)
			{
				*pcchDestLength = lengthResult >= 0 ? cchDest - remaining : 0u;
			}
			result = lengthResult;
		}
		else
		{
			*pcchDestLength = 0u;
		}
		return result;
	}

	/// <summary>
	/// Copies until the source ends or room runs out. When room runs out, the last written
	/// character is replaced by the terminator and the copied count is lowered by one. Example:
	/// cchDest 4 and source "hello" leave "hel" plus a terminator, count 3, and a failure result.
	/// </summary>
	internal static unsafe int StringCopyWorker(sbyte* pszDest, uint cchDest, uint* pcchNewDestLength, sbyte* pszSrc, uint cchToCopy)
	{
		int hr = 0;
		uint copied = 0u;
		// Stops at whichever comes first: the destination is full, cchToCopy is used up, or the
		// source terminator is reached. The terminator is not copied in the loop; it is written
		// after.
		while (cchDest != 0u && cchToCopy != 0u && *pszSrc != 0)
		{
			*pszDest = *pszSrc;
			pszDest = pszDest + 1;
			pszSrc = pszSrc + 1;
			cchDest = cchDest - 1u;
			cchToCopy = cchToCopy - 1u;
			copied = copied + 1u;
		}
		// A full destination means the loop wrote into the last slot, so the pointer steps back to
		// put the terminator there. A source that ends exactly as cchDest reaches zero also takes
		// this path. Example: cchDest 3 and "abc" give "ab" and a failure.
		if (cchDest == 0u)
		{
			pszDest = pszDest - 1;
			copied = copied - 1u;
			hr = -2147024774;
		}
		*pszDest = 0;
		if (pcchNewDestLength != null)
		{
			*pcchNewDestLength = copied;
		}
		return hr;
	}

	/// <summary>
	/// Formats into pszDest and always leaves it terminated. It reports the length written when
	/// pcchNewDestLength is given. cchDest must be at least 1, because cchMax is cchDest - 1 in
	/// unsigned arithmetic.
	/// </summary>
	internal static unsafe int StringVPrintfWorker(sbyte* pszDest, uint cchDest, uint* pcchNewDestLength, sbyte* pszFormat, sbyte* argList)
	{
		uint cchMax;
		int written;
		uint length;
		int hr = 0;
		// One character is held back for the terminator. _vsnprintf does not write one when the
		// output fills the buffer exactly.
		cchMax = cchDest - 1u;
		written = _vsnprintf(pszDest, cchMax, pszFormat, argList);
		// A negative result or one above cchMax means the text was cut. The buffer is then
		// terminated at its last slot and an overflow result is returned. Example: cchDest 8 holds
		// at most 7 characters.
		if (written >= 0 && (uint)written <= cchMax)
		{
			// Output that fills all cchMax characters exactly gets its terminator written here by
			// hand.
			if (written == (int)cchMax)
			{
				pszDest[(int)cchMax] = 0;
				length = cchMax;
			}
			else
			{
				// Shorter output already carries the terminator _vsnprintf wrote, so only the
				// length is kept.
				length = (uint)written;
			}
		}
		else
		{
			pszDest[(int)cchMax] = 0;
			length = cchMax;
			hr = -2147024774;
		}
		// Example: cchDest 8 with formatted text of 5 characters gives written 5, below cchMax 7,
		// so the length is 5 and the result is 0.
		if (pcchNewDestLength != null)
		{
			*pcchNewDestLength = length;
		}
		return hr;
	}

	/// <summary>
	/// Zeroes all four ints of the 16-byte register record.
	/// </summary>
	internal static unsafe ShaderPipeline.Register* RegisterConstruct(ShaderPipeline.Register* e)
	{
		*(int*)e = 0;
		*(int*)((byte*)e + 4) = 0;
		*(int*)((byte*)e + 8) = 0;
		*(int*)((byte*)e + 12) = 0;
		return e;
	}

	/// <summary>
	/// DisposePropertyBindingMap forwards to PropertyBindingMapDestroy on the same address.
	/// </summary>
	internal static unsafe void DisposePropertyBindingMap(std.ast* e)
	{
		PropertyBindingMapDestroy((std.ats*)e);
	}

	/// <summary>
	/// DisposeFormatPairMap forwards to FormatPairMapDestroy on the same address.
	/// </summary>
	internal static unsafe void DisposeFormatPairMap(std.asu* e)
	{
		FormatPairMapDestroy((std.atp*)e);
	}

	/// <summary>
	/// DisposeShaderSetMap forwards to ShaderSetMapDestroy on the same address.
	/// </summary>
	internal static unsafe void DisposeShaderSetMap(std.asv* e)
	{
		ShaderSetMapDestroy((std.mp*)e);
	}

	internal static unsafe void CreatePipeline(ShaderPipeline* e, IDirect3DDevice9Ex* pDevice, _GUID* vertexFormatId, _GUID* instanceFormatId)
	{
		// The database field is read directly. GetInputDataFormatDB returns the same pointer.
		InputDataFormatDB* formatDB = InputDataFormatDBInstance;
		// Both format GUIDs are resolved through the shared format database before the pipeline is
		// built. Both must be known there.
		CreatePipelineForFormats(e, pDevice, FindInputDataFormat(formatDB, vertexFormatId), FindInputDataFormat(formatDB, instanceFormatId));
	}

	/// <summary>
	/// The entry's 4-byte int key is left as is. Only the shader set at offset 4 is torn down.
	/// </summary>
	internal static unsafe void DisposeShaderSetEntry(std.mn* e)
	{
		ShadersDestroy((ShaderPipeline.Shaders*)((byte*)e + 4));
	}

	/// <summary>
	/// The constant table map is torn down by DestroyContainerK at the same address.
	/// </summary>
	internal static unsafe void DisposeConstantTableMap(std.asx* e)
	{
		DestroyContainerK((std.aty*)e);
	}

	/// <summary>
	/// Returns the blob pointer typed for member calls, without adding a reference.
	/// </summary>
	internal static unsafe ATL.atf* BlobArrow(ATL.BlobPtr* e)
	{
		return *(ATL.atf**)e;
	}

	/// <summary>
	/// Exposes the blob slot, so D3DCompile-style calls can write their output straight into the
	/// wrapper.
	/// </summary>
	internal static unsafe ID3D10Blob** BlobAddress(ATL.BlobPtr* e)
	{
		return (ID3D10Blob**)e;
	}

	internal static unsafe ATL.atb* InitComPtrG(ATL.atb* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Exposes the buffer slot, which suits the error buffer output of D3DXCreateEffect.
	/// </summary>
	internal static unsafe ID3DXBuffer** EffectBufferAddress(ATL.EffectBufferPtr* e)
	{
		return (ID3DXBuffer**)e;
	}

	internal static unsafe ATL.ata* InitComPtrH(ATL.ata* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Returns the effect pointer typed for member calls, without adding a reference.
	/// </summary>
	internal static unsafe ATL.atj* EffectArrow(ATL.EffectPtr* e)
	{
		return *(ATL.atj**)e;
	}

	/// <summary>
	/// Exposes the effect slot for a creation call to write into.
	/// </summary>
	internal static unsafe ID3DXEffect** EffectAddress(ATL.EffectPtr* e)
	{
		return (ID3DXEffect**)e;
	}

	internal static unsafe ATL.asz* InitComPtrI(ATL.asz* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Returns the constant table typed for member calls, without adding a reference.
	/// </summary>
	internal static unsafe ATL.atl* ConstantTableArrow(ATL.ConstantTablePtr* e)
	{
		return *(ATL.atl**)e;
	}

	/// <summary>
	/// Exposes the slot that D3DXGetShaderConstantTableEx's output argument can write into.
	/// </summary>
	internal static unsafe ID3DXConstantTable** ConstantTableAddress(ATL.ConstantTablePtr* e)
	{
		return (ID3DXConstantTable**)e;
	}

	internal static unsafe ATL.asy* InitComPtrJ(ATL.asy* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// A plain read of the texture pointer, without adding a reference.
	/// </summary>
	internal static unsafe IDirect3DTexture9* TextureGet(ATL.Direct3DTexturePtr* e)
	{
		return *(IDirect3DTexture9**)e;
	}

	/// <summary>
	/// Exposes the pixel shader slot for a creation call. Any old pointer is overwritten without a
	/// release.
	/// </summary>
	internal static unsafe IDirect3DPixelShader9** PixelShaderAddress(ATL.PixelShaderPtr* e)
	{
		return (IDirect3DPixelShader9**)e;
	}

	/// <summary>
	/// A plain read of the pixel shader pointer.
	/// </summary>
	internal static unsafe IDirect3DPixelShader9* PixelShaderGet(ATL.PixelShaderPtr* e)
	{
		return *(IDirect3DPixelShader9**)e;
	}

	internal static unsafe ATL.atd* InitComPtrK(ATL.atd* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Exposes the vertex shader slot for a creation call.
	/// </summary>
	internal static unsafe IDirect3DVertexShader9** VertexShaderAddress(ATL.VertexShaderPtr* e)
	{
		return (IDirect3DVertexShader9**)e;
	}

	/// <summary>
	/// A plain read of the vertex shader pointer.
	/// </summary>
	internal static unsafe IDirect3DVertexShader9* VertexShaderGet(ATL.VertexShaderPtr* e)
	{
		return *(IDirect3DVertexShader9**)e;
	}

	internal static unsafe ATL.atc* InitComPtrL(ATL.atc* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// A plain read of the vertex declaration pointer.
	/// </summary>
	internal static unsafe IDirect3DVertexDeclaration9* VertexDeclarationGet(ATL.VertexDeclarationPtr* e)
	{
		return *(IDirect3DVertexDeclaration9**)e;
	}

	/// <summary>
	/// The Init methods for blob, effect buffer, effect, constant table, pixel shader and vertex
	/// shader each clear their 4-byte slot, so a new wrapper reads as null.
	/// </summary>
	internal static unsafe ATL.BlobPtr* InitBlobPtr(ATL.BlobPtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	internal static unsafe ATL.EffectBufferPtr* InitEffectBufferPtr(ATL.EffectBufferPtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	internal static unsafe ATL.EffectPtr* InitEffectPtr(ATL.EffectPtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	internal static unsafe ATL.ConstantTablePtr* InitConstantTablePtr(ATL.ConstantTablePtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	internal static unsafe ATL.PixelShaderPtr* InitPixelShaderPtr(ATL.PixelShaderPtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	internal static unsafe ATL.VertexShaderPtr* InitVertexShaderPtr(ATL.VertexShaderPtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// DisposeContainerL forwards to DestroyContainerL after retyping std.auy as std.ou.
	/// </summary>
	internal static unsafe void DisposeContainerL(std.auy* e)
	{
		DestroyContainerL((std.ou*)e);
	}

	/// <summary>
	/// DisposeContainerM forwards to DestroyContainerM.
	/// </summary>
	internal static unsafe void DisposeContainerM(std.auz* e)
	{
		DestroyContainerM((std.avn*)e);
	}

	/// <summary>
	/// DisposeContainerN forwards to DestroyContainerN.
	/// </summary>
	internal static unsafe void DisposeContainerN(std.ava* e)
	{
		DestroyContainerN((std.avr*)e);
	}

	/// <summary>
	/// DisposeContainerO forwards to DestroyContainerO.
	/// </summary>
	internal static unsafe void DisposeContainerO(std.avb* e)
	{
		DestroyContainerO((std.avx*)e);
	}

	/// <summary>
	/// 44 bytes means the 4-byte key plus the 40-byte shader set at offset 4. ShadersDestroy runs
	/// whatever the flag.
	/// </summary>
	internal static unsafe void* DeleteShaderSetEntry(std.mn* e, uint flags)
	{
		ShadersDestroy((ShaderPipeline.Shaders*)((byte*)e + 4));
		if ((flags & 1u) != 0u)
		{
			delete(e, 44u);
		}
		return e;
	}

	internal static unsafe std.mn* ShaderSetEntryCopy(std.mn* e, std.mn* other)
	{
		*(int*)e = *(int*)other;
		// The key int is copied as is and the shader set through its own copy routine, so owned
		// shader objects are not just bit-copied.
		ShadersCopy((ShaderPipeline.Shaders*)((byte*)e + 4), (ShaderPipeline.Shaders*)((byte*)other + 4));
		return e;
	}

	/// <summary>
	/// A raw pixel shader swap without AddRef or Release.
	/// </summary>
	internal static unsafe void SwapPixelShader(ATL.PixelShaderPtr* e, ATL.PixelShaderPtr* other)
	{
		IDirect3DPixelShader9* ptr = *(IDirect3DPixelShader9**)e;
		*(IDirect3DPixelShader9**)e = *(IDirect3DPixelShader9**)other;
		*(IDirect3DPixelShader9**)other = ptr;
	}

	/// <summary>
	/// A raw vertex shader swap without AddRef or Release.
	/// </summary>
	internal static unsafe void SwapVertexShader(ATL.VertexShaderPtr* e, ATL.VertexShaderPtr* other)
	{
		IDirect3DVertexShader9* ptr = *(IDirect3DVertexShader9**)e;
		*(IDirect3DVertexShader9**)e = *(IDirect3DVertexShader9**)other;
		*(IDirect3DVertexShader9**)other = ptr;
	}

	/// <summary>
	/// Copies the raw 16-bit pattern without converting through float, so NaN payloads and signed
	/// zeros keep their exact bits.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	internal static unsafe D3DXFLOAT16* Float16Assign(D3DXFLOAT16* e, D3DXFLOAT16* other)
	{
		*(ushort*)e = *(ushort*)other;
		return e;
	}

	/// <summary>
	/// The Ex device is passed as the base IDirect3DDevice9 interface it extends, so one pointer
	/// serves both types.
	/// </summary>
	internal static unsafe int CreateTextureFromMemory(Texture* e, IDirect3DDevice9Ex* pDevice, byte* pbData, uint uDataSize)
	{
		// The created texture is written straight into the Texture object at offset 8. The result
		// is returned unchanged for the caller to check.
		return D3DXCreateTextureFromFileInMemory((IDirect3DDevice9*)pDevice, pbData, uDataSize, (IDirect3DTexture9**)((byte*)e + 8));
	}

	/// <summary>
	/// Returns the texture pointer typed for member calls, without adding a reference.
	/// </summary>
	internal static unsafe ATL.azv* TextureArrow(ATL.Direct3DTexturePtr* e)
	{
		return *(ATL.azv**)e;
	}

	/// <summary>
	/// Exposes the texture slot for a creation call. Any old pointer is overwritten without a
	/// release.
	/// </summary>
	internal static unsafe IDirect3DTexture9** TextureAddress(ATL.Direct3DTexturePtr* e)
	{
		return (IDirect3DTexture9**)e;
	}

	internal static unsafe ATL.azu* InitComPtrM(ATL.azu* e)
	{
		*(int*)e = 0;
		return e;
	}

	/// <summary>
	/// Clears the slot so TextureGet returns null until TextureAddress fills it.
	/// </summary>
	internal static unsafe ATL.Direct3DTexturePtr* InitTexturePtr(ATL.Direct3DTexturePtr* e)
	{
		*(int*)e = 0;
		return e;
	}

	internal static void ThrowNestedModuleLoadException(global::System.Exception innerException, global::System.Exception nestedException)
	{
		// Raised when cleanup itself fails, and keeps both the first error and the one from
		// cleanup.
		throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Both overloads always throw. Initialize calls them with the stage text read back from its
	/// string handle.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, global::System.Exception innerException)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// InitializeUninitializer passes DomainUnload here, so the module's exit work is tied to the
	/// unload event.
	/// </summary>
	internal static void RegisterModuleUninitializer(global::System.EventHandler handler)
	{
		CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[global::System.Security.SecuritySafeCritical]
	internal static unsafe global::System.Guid ToManagedGuid(_GUID* guid)
	{
		// The first three fields are read as native-endian integers and the last 8 bytes one at a
		// time. This matches the field layout of System.Guid, so the value comes out the same.
		byte* bytes = (byte*)guid;
		return new global::System.Guid(*(uint*)guid, *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]);
	}

	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		// Managed code may run only after native DLL attach has gone past its earliest phases,
		// that is once the stored reason is above 1.
		return __scrt_native_dllmain_reason > 1u;
	}

	/// <summary>
	/// Returns 0 in every case.
	/// </summary>
	[global::System.Security.SecuritySafeCritical]
	internal static unsafe int DefaultDomainCallback(void* cookie)
	{
		global::System.GC.KeepAlive(2147483647);
		return 0;
	}

	[global::System.Security.SecuritySafeCritical]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		// Initialization is needed when one startup path is present but not yet done. For the
		// second path, the native startup state must also still be uninitialized.
		return ebe() && !cso || ebf() && !csv && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized;
	}

	/// <summary>
	/// Reports the csm flag as it stands.
	/// </summary>
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsNativeInitialized()
	{
		return csm;
	}

	/// <summary>
	/// Each Reset method returns one piece of load state to its starting value. Each touches a
	/// single field, so they can run in any order.
	/// </summary>
	internal static void ResetLoadDepth()
	{
		LoadDepth = 0;
	}

	internal static void ResetLoadGuard()
	{
		LoadGuardFlag = 0;
	}

	internal static void ResetInitialized()
	{
		IsInitialized = false;
	}

	internal static void ResetProgressD()
	{
		ProgressLoadD = CrtImplementationDetails.Progress.none;
	}

	internal static void ResetProgressC()
	{
		ProgressLoadC = CrtImplementationDetails.Progress.none;
	}

	internal static void ResetProgressA()
	{
		ProgressLoadA = CrtImplementationDetails.Progress.none;
	}

	internal static void ResetProgressB()
	{
		ProgressLoadB = CrtImplementationDetails.Progress.none;
	}

	[global::System.Security.SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* e)
	{
		// The stage text is set before the work, so a failure here reports this stage.
		SetHandleString((StringHandle*)e, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultAppDomainCore();
	}

	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* e)
	{
		SetHandleString((StringHandle*)e, "The C++ module failed to load during registration for the unload events.\n");
		// DomainUnload runs the exit callbacks when the domain unloads.
		RegisterModuleUninitializer(new global::System.EventHandler(DomainUnload));
	}

	/// <summary>
	/// DomainUnload and Cleanup both call this before their last-module step, so the per-domain
	/// callbacks always come before the final shutdown.
	/// </summary>
	[global::System.Security.SecurityCritical]
	internal static void RunAppDomainExitCallbacks()
	{
		_app_exit_callback();
	}

	[global::System.Security.SecurityCritical]
	internal static unsafe int UninitializeDefaultDomain(void* cookie)
	{
		// Order matters here. Managed exit callbacks run first. The native runtime is torn down
		// only if this module started it (StartedNativeRuntime), and the startup state is reset so
		// a later load can start again.
		_exit_callback();
		cso = false;
		if (StartedNativeRuntime)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			StartedNativeRuntime = false;
		}
		csv = false;
		return 0;
	}

	/// <summary>
	/// PrePrepareMethod and the reliability contract let this handler be prepared ahead of time, so
	/// it can run during unload without compiling code at that moment.
	/// </summary>
	[global::System.Security.SecurityCritical]
	[global::System.Runtime.ConstrainedExecution.PrePrepareMethod]
	[global::System.Runtime.ConstrainedExecution.ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	internal static void DomainUnload(object sender, global::System.EventArgs e)
	{
		// Runs the exit work only for a module that got past loading (LoadDepth non-zero).
		// Interlocked.Exchange on LoadGuardFlag lets just the first unload event through, even if
		// several arrive or arrive on several threads.
		if (LoadDepth != 0 && global::System.Threading.Interlocked.Exchange(ref LoadGuardFlag, 1) == 0)
		{
			// LoadedModuleCount counts loaded modules sharing this runtime state. Only the caller
			// that takes it to zero runs the final shutdown step.
			bool lastModule = global::System.Threading.Interlocked.Decrement(ref LoadedModuleCount) == 0;
			// The per-domain exit callbacks run for every module, before the last-module teardown.
			RunAppDomainExitCallbacks();
			if (lastModule)
			{
				RunFinalShutdown();
			}
		}
	}

	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Runtime.ConstrainedExecution.ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	[global::System.Security.SecurityCritical]
	internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* e, global::System.Exception innerException)
	{
		// Used when loading fails part way. It undoes the load count and runs exit callbacks. An
		// exception thrown while cleaning up is wrapped together with the original one rather than
		// replacing it.
		try
		{
			bool lastModule = global::System.Threading.Interlocked.Decrement(ref LoadedModuleCount) == 0;
			RunAppDomainExitCallbacks();
			if (lastModule)
			{
				RunFinalShutdown();
			}
		}
		catch (global::System.Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the string handle at offset 0 of the object. Every SetHandleString or
	/// GetHandleString call on the object needs that handle, so this must come first, and
	/// LanguageSupportDispose frees it.
	/// </summary>
	[global::System.Security.SecurityCritical]
	internal static unsafe CrtImplementationDetails.LanguageSupport* LanguageSupportConstruct(CrtImplementationDetails.LanguageSupport* e)
	{
		AllocHandle((StringHandle*)e);
		return e;
	}

	[global::System.Security.SecurityCritical]
	internal static unsafe void LanguageSupportDispose(CrtImplementationDetails.LanguageSupport* e)
	{
		FreeHandle((StringHandle*)e);
	}

	/// <summary>
	/// Runs one module load: it stores the failure text, raises LoadedModuleCount and calls
	/// InitializeCore. Any exception is routed through Cleanup and rethrown as a
	/// ModuleLoadException.
	/// </summary>
	[global::System.Runtime.ConstrainedExecution.ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void Initialize(CrtImplementationDetails.LanguageSupport* e)
	{
		bool incremented = false;
		// Marks the start of a constrained region, so the catch handlers below are prepared before
		// the try body runs.
		global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// The failure text is stored before any work starts, so the catch blocks below always
			// have a message to throw.
			SetHandleString((StringHandle*)e, "The C++ module failed to load.\n");
			// The increment sits in a finally of an empty try inside a constrained region. A
			// thread abort therefore cannot land between bumping LoadedModuleCount and setting
			// incremented, and Cleanup undoes exactly the increments that happened.
			global::System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				global::System.Threading.Interlocked.Increment(ref LoadedModuleCount);
				incremented = true;
			}
			InitializeCore(e);
		}
		catch (global::System.Exception innerException)
		{
			// Cleanup is skipped when the count was never raised; decrementing then would let
			// another module's teardown run too early.
			if (incremented)
			{
				Cleanup(e, innerException);
			}
			// Every failure is rethrown as a module-load exception carrying the current stage
			// text. Later stages overwrite that text through SetHandleString.
			ThrowModuleLoadException(GetHandleString((StringHandle*)e), innerException);
		}
		catch
		{
			if (incremented)
			{
				Cleanup(e, null);
			}
			ThrowModuleLoadException(GetHandleString((StringHandle*)e), null);
		}
	}

	[global::System.Security.SecuritySafeCritical]
	internal static unsafe string GetHandleString(StringHandle* e)
	{
		// The GCHandle is kept as a 32-bit int inside the native object, so handle values must fit
		// in 32 bits.
		global::System.IntPtr handlePtr = new global::System.IntPtr(*(int*)e);
		global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)handlePtr;
		return (string)gcHandle.Target;
	}

	/// <summary>
	/// Changes only the handle's target. The handle value stored in the object stays the same, so
	/// readers keep finding it.
	/// </summary>
	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static unsafe StringHandle* SetHandleString(StringHandle* e, string value)
	{
		global::System.IntPtr handlePtr = new global::System.IntPtr(*(int*)e);
		global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)handlePtr;
		gcHandle.Target = value;
		return e;
	}

	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Security.SecurityCritical]
	internal static unsafe void FreeHandle(StringHandle* e)
	{
		// The slot is zeroed after Free so a second FreeHandle call cannot free the same handle
		// twice through a stale value.
		global::System.IntPtr handlePtr = new global::System.IntPtr(*(int*)e);
		global::System.Runtime.InteropServices.GCHandle gcHandle = (global::System.Runtime.InteropServices.GCHandle)handlePtr;
		gcHandle.Free();
		*(int*)e = 0;
	}

	[global::System.Security.SecuritySafeCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static unsafe StringHandle* AllocHandle(StringHandle* e)
	{
		// The handle is allocated with a null target. SetHandleString fills it in later, and
		// GetHandleString returns null until then.
		global::System.IntPtr handlePtr = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(void**)e = handlePtr.ToPointer();
		return e;
	}

	[global::System.Runtime.ConstrainedExecution.ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	[global::System.Security.SecurityCritical]
	internal static unsafe void __ehvec_dtor(void* ptr, uint size, int count, delegate*<void*, void> destructor)
	{
		// Narrows the signed count to uint for the native overload.
		__ehvec_dtor(ptr, size, (uint)count, destructor);
	}

	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Security.SecurityCritical]
	internal static unsafe global::System.ValueType GetLockHandle()
	{
		// A null token means no lock object yet, and the result is then null rather than a default
		// GCHandle.
		if (ManagedHandleToken != null)
		{
			nint handlePtr = new global::System.IntPtr(ManagedHandleToken);
			return global::System.Runtime.InteropServices.GCHandle.FromIntPtr(handlePtr);
		}
		return null;
	}

	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Security.SecurityCritical]
	internal static unsafe void SetLockObject(object value)
	{
		// The old token is cleared before the new object is stored, so GetLockHandle never returns
		// a handle to an object that was replaced.
		ManagedHandleToken = null;
		StoreLockObject(value);
	}

	/// <summary>
	/// Checks the object that GetLockObject returns, not ManagedHandleToken directly.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Security.SecurityCritical]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		return GetLockObject() != null;
	}

	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Security.SecurityCritical]
	internal static void AddLockRef()
	{
		// The first caller creates the lock object and restarts the count, so the count always
		// matches the live lock object.
		if (!IsLockInitialized())
		{
			SetLockObject(new object());
			LockRefCount = 0;
		}
		LockRefCount = LockRefCount + 1;
	}

	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static void RemoveLockRef()
	{
		// The lock object is dropped when the last reference goes away. Calls must pair with
		// AddLockRef, or the count goes below zero and the object is never released.
		LockRefCount = LockRefCount - 1;
		if (LockRefCount == 0)
		{
			DropLockObject();
		}
	}

	/// <summary>
	/// Blocks until the lock object's monitor is free. Monitor.Enter throws on null, so the lock
	/// must exist, and TryEnterLock checks that first.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Security.SecurityCritical]
	internal static void EnterLock()
	{
		global::System.Threading.Monitor.Enter(GetLockObject());
	}

	/// <summary>
	/// Monitor.Exit throws if the calling thread does not hold the monitor, so each ExitLock must
	/// follow an EnterLock on the same thread.
	/// </summary>
	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static void ExitLock()
	{
		global::System.Threading.Monitor.Exit(GetLockObject());
	}

	/// <summary>
	/// Returns false without blocking when no lock object exists yet. Callers must only call
	/// TryExitLock after a true result.
	/// </summary>
	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Mirror of TryEnterLock. It exits only when a lock object exists, and reports whether it did.
	/// </summary>
	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockInitialized())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a reference, which creates the lock object on first use, then reports whether an object
	/// now exists. UninitializeLock gives the reference back.
	/// </summary>
	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockRef();
		return IsLockInitialized();
	}

	/// <summary>
	/// Paired with InitializeLock. The last call drops the lock object through RemoveLockRef.
	/// </summary>
	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static void UninitializeLock()
	{
		RemoveLockRef();
	}

	/// <summary>
	/// Appends func to an exit list whose begin and end pointers are stored encoded. Returns 0 only
	/// when func was stored. Returns -1 when func is null, when the lock was never initialized, or
	/// when growing the list ran out of memory. Each slot is 4 bytes, so this list layout only fits
	/// a process with 4-byte pointers.
	/// </summary>
	[global::System.Security.SecurityCritical]
	internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		delegate*<void> registered = null;
		if (func == null)
		{
			return -1;
		}
		if (TryEnterLock())
		{
			try
			{
				try
				{
					// The stored begin and end are encoded and must be decoded before any
					// arithmetic. Both are re-encoded at the end of the inner try.
					delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
					delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
					int usedBytes = (int)((byte*)end - (byte*)begin);
					// usedBytes >> 2 is the number of slots already filled. The list grows when
					// that count reaches size - 1. Example: size 32 with 31 entries stored (124
					// bytes) triggers a grow.
					if (*__pexit_list_size - 1u < (uint)(usedBytes >> 2))
					{
						try
						{
							// The list grows by its current byte size, capped at 2048 bytes.
							// Example: 32 slots = 128 bytes grow to 256 bytes and size becomes 64.
							// From 512 slots on, each grow adds 512 slots.
							uint currentBytes = *__pexit_list_size * 4u;
							uint growBytes = currentBytes < 2048u ? currentBytes : 2048u;
							global::System.IntPtr grown = global::System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new global::System.IntPtr(begin), new global::System.IntPtr((int)(currentBytes + growBytes)));
							// ReAllocHGlobal may move the block, so end is rebuilt from the new
							// base plus the old byte offset before begin is replaced.
							end = (delegate*<void>*)((byte*)grown.ToPointer() + usedBytes);
							begin = (delegate*<void>*)grown.ToPointer();
							// Example: 600 slots are 2400 bytes, so the block grows by 2048 to
							// 4448 bytes and the count grows by 512 to 1112. Bytes and slots stay
							// in step.
							uint size = *__pexit_list_size;
							*__pexit_list_size = size + (512u < size ? 512u : size);
						}
						catch (global::System.OutOfMemoryException)
						{
							// This second attempt asks for a much smaller block when the doubling
							// request itself failed.
							global::System.IntPtr grown = global::System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new global::System.IntPtr(begin), new global::System.IntPtr((int)(*__pexit_list_size * 4u + 16u)));
							// The fallback adds 16 bytes and 4 slots, so count and block size
							// again agree.
							end = (delegate*<void>*)((byte*)grown.ToPointer() + usedBytes);
							begin = (delegate*<void>*)grown.ToPointer();
							*__pexit_list_size = *__pexit_list_size + 4u;
						}
					}
					*end = func;
					end = (delegate*<void>*)((byte*)end + 4);
					// registered doubles as the success flag. It stays null if an
					// OutOfMemoryException was swallowed below.
					registered = func;
					*__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
					*__ponexitend_e = (delegate*<void>*)EncodePointer(end);
				}
				catch (global::System.OutOfMemoryException)
				{
				}
			}
			finally
			{
				// The lock is released on every path, including after a swallowed allocation
				// failure.
				TryExitLock();
			}
			// registered is non-null only when the inner try reached its end. A 0 result therefore
			// means func is in the list and both encoded pointers were updated.
			if (registered != null)
			{
				return 0;
			}
		}
		return -1;
	}

	/// <summary>
	/// Sets up the module exit list with room for 32 four-byte slots (128 bytes). Begin and end
	/// both start at the same encoded pointer, so the list starts empty. Returns 0 when the lock
	/// could not be set up.
	/// </summary>
	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		int result = 0;
		if (InitializeLock())
		{
			// The block is only reserved here. No slot is written until _atexit_helper stores a
			// function.
			global::System.IntPtr mallocRes = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(32 * 4);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(mallocRes.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size_m = 32u;
			result = 1;
		}
		return result;
	}

	[global::System.Diagnostics.DebuggerStepThrough]
	[global::System.Security.SecurityCritical]
	internal static unsafe int _initatexit_app_domain()
	{
		// Same setup for the per-domain list. This one returns 1 even when the lock was not
		// initialized, leaving the list pointers untouched.
		if (InitializeLock())
		{
			global::System.IntPtr mallocRes = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(32 * 4);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(mallocRes.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[global::System.Runtime.ConstrainedExecution.ReliabilityContract(global::System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, global::System.Runtime.ConstrainedExecution.Cer.Success)]
	internal static unsafe void __ehvec_ctor(void* ptr, uint size, int count, delegate*<void*, void> constructor, delegate*<void*, void> destructor)
	{
		// Same narrowing for the construct variant.
		__ehvec_ctor(ptr, size, (uint)count, constructor, destructor);
	}

	/// <summary>
	/// Uses the ThisModule marker type to find the module this code came from.
	/// ResolveFunctionPointer resolves method tokens against it.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static global::System.ModuleHandle GetModuleHandle()
	{
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the incoming pointer value as a method token, narrowed to int so only its low 32 bits
	/// count. It resolves that token in this module and returns the method's native entry address.
	/// </summary>
	[global::System.Security.SecurityCritical]
	[global::System.Diagnostics.DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		global::System.IntPtr functionPointer;
		global::System.RuntimeMethodHandle methodHandle;
		global::System.ModuleHandle moduleHandle = GetModuleHandle();
		methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
