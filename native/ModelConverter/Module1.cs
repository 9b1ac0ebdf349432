/*
 * Declares the native entry points that read MDL models, convert them to MSF model data, write
 * that data to streams and query material settings, together with the native runtime routines for
 * allocation, strings and C++ exceptions. Around those declarations sit small managed helpers the
 * native conversion code calls: byte-wise GUID comparison and hashing, byte-string primitives, and
 * size-checked allocation that aligns large blocks and validates them again on release. Destructor
 * helpers forward to native teardown routines and, when asked, free the object's storage. Two
 * stream helpers move bytes between a managed Stream and an unmanaged buffer. ToManagedGuid turns
 * a native GUID into a System.Guid for managed callers.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using std;

partial class Module1 {
/// <summary>
/// FixedAddressValueType keeps each of these statics at one address for the life of the application
/// domain, so native code can hold a raw pointer to the field and still reach it after the garbage
/// collector has run.
/// </summary>
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static d.Progress firstProgress;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static int firstCounter;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static d.Progress secondProgress;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static int secondCounter;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static d.Progress thirdProgress;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static bool stateFlag;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static d.Progress fourthProgress;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static unsafe delegate*<void>* __onexitend_app_domain;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static unsafe void* nativePointer;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static int nativeValue;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static uint __exit_list_size_app_domain;
[System.Runtime.CompilerServices.FixedAddressValueType]
internal static unsafe delegate*<void>* __onexitbegin_app_domain;
/// <summary>
/// These are the Windows kernel32 routines. EncodePointer turns a pointer into an encoded value,
/// and only DecodePointer applied to that value gives the original pointer back, so the two must be
/// used as a pair.
/// </summary>
[DllImport("KERNEL32.dll")]                  [SuppressUnmanagedCodeSecurity] [SecurityCritical]  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)] 
public static extern unsafe void* DecodePointer(void* _Ptr);
[DllImport("KERNEL32.dll")]                  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)] [SecurityCritical]  [SuppressUnmanagedCodeSecurity]   
public static extern unsafe void* EncodePointer(void* _Ptr);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void ThrowLengthError(sbyte* message);
/// <summary>
/// MethodImplOptions.Unmanaged with no DllImport means the body is native code compiled into this
/// same module. PreserveSig makes the native return value come back as it is, with no HRESULT
/// translation.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* AllocateNative(uint size);
/// <summary>
/// The converted model comes back through the result double pointer, and the bool tells whether
/// conversion succeeded. U1 marshals the native one-byte bool, so a value in the upper bytes of a
/// return register cannot be misread as true.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]                      [return: MarshalAs(UnmanagedType.U1)] [SuppressUnmanagedCodeSecurity]
internal static extern unsafe bool MdlToModel(MDL.Model* model, ConversionOptions* options, ig* context, MSF.ModelData** result);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe MDL.Model* ReadMdlModel(byte* data, uint size);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]                      [return: MarshalAs(UnmanagedType.U1)] [SuppressUnmanagedCodeSecurity]
internal static extern unsafe bool WriteModelToStream(IStream* stream, MSF.ModelData* model);
[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe IStream* SHCreateMemStream(byte* data, uint size);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]                      [return: MarshalAs(UnmanagedType.U1)] [SuppressUnmanagedCodeSecurity]
internal static extern unsafe bool WriteModelData(MSF.FileVariant* variant, MSF.FileDataType* dataType, void* target, MSF.ModelData* model);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int CompareFileDataTypes(MSF.FileDataType* left, MSF.FileDataType* right);
/// <summary>
/// The parsed model is written through result, while the int return is a native status code rather
/// than a pointer.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int ReadModelData(byte* data, uint size, MSF.ModelData** result);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe CullMode DetermineMaterialCullMode(MDL.Material* material);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe AlphaMode DetermineMaterialAlphaMode(MDL.Material* material);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe _GUID DetermineMaterialShaderPipeline(MDL.Model* model, MDL.Material* material);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe MaterialOptions* GetMaterialOptions(ModelOptions* modelOptions, int materialIndex);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe ModelOptions* GetModelOptions(ConversionOptions* options, _GUID* modelGuid);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int tolower(int character);
[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int WideCharToMultiByte(uint codePage, uint flags, char* wideChars, int wideCharCount, sbyte* multiByteChars, int multiByteCount, sbyte* defaultChar, int* usedDefaultChar);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void ThrowOutOfRange(sbyte* message);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeNative(void* pointer);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void __CxxUnregisterExceptionObject(void* exceptionObject, int handled);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern int __CxxQueryExceptionSize();
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* target);
[DllImport("", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void delete(void* pointer, uint size);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _invalid_parameter_noinfo_noreturn();
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* @new(uint size);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void ThrowBadAlloc();
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void __ExceptionPtrCopy(void* destination, void* source);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void __ExceptionPtrDestroy(void* exceptionPtr);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void FreeNative(void* pointer, uint size);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void delete(void* pointer);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void __std_exception_destroy(__std_exception_data* data);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void __std_exception_copy(__std_exception_data* source, __std_exception_data* destination);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* memmove(void* destination, void* source, uint count);
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe void* _getFiberPtrId();
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void _cexit();
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void Sleep(uint milliseconds);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void abort();
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
[SuppressUnmanagedCodeSecurity]
internal static extern void __security_init_cookie();
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);
[DllImport("", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[SuppressUnmanagedCodeSecurity]
internal static extern void terminate();
/// <summary>
/// Compares the two GUIDs one byte at a time across all 16 bytes and stops at the first mismatch.
/// It returns the native-style 1 for equal and 0 for different, and it reads raw memory, so both
/// pointers must point at 16 readable bytes.
/// </summary>
internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2) {
    byte* first = (byte*)rguid1;
    byte* second = (byte*)rguid2;
    for (int index = 0; index < 16; index++)
    {
        if (first[index] != second[index])
        {
            return 0;
        }
    }
    return 1;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool GuidEquals(_GUID* guidOne, _GUID* guidOther) {
    int result;
    if (IsEqualGUID(guidOne, guidOther) == 0)
    {
        result = 0;
    }
    else
    {
        result = 1;
    }
    return result != 0;
}
/// <summary>
/// Hashes _Count bytes from _First: each byte is XORed into the running value, which is then
/// multiplied by the prime. A count of zero returns the starting constant, and bytes past _Count
/// are never read, so the buffer needs no terminator.
/// </summary>
internal static unsafe uint HashBytes(byte* _First, uint _Count) {
    uint hash = 0x811c9dc5u;
    for (uint index = 0; index < _Count; index++)
    {
        // The XOR comes before the multiply, and swapping them would give different hashes. The
        // uint multiply wraps modulo 2^32 because the code is unchecked by default.
        hash = (_First[index] ^ hash) * 0x1000193u;
    }
    return hash;
}
/// <summary>
/// Releases whatever the native exception_ptr refers to. It must run once for every exception_ptr
/// that was constructed or copied.
/// </summary>
internal static unsafe void DestroyExceptionPtr(exception_ptr* exceptionPtr) {
    __ExceptionPtrDestroy(exceptionPtr);
}
[SpecialName]
internal static unsafe exception_ptr* CopyExceptionPtr(exception_ptr* a, exception_ptr* _Rhs) {
    __ExceptionPtrCopy(a, _Rhs);
    return a;
}
/// <summary>
/// Placement form: it allocates nothing and returns _Where, so the caller owns that storage and
/// must make sure it is large enough for _Size bytes. The matching placement delete below does
/// nothing for the same reason.
/// </summary>
internal static unsafe void* @new(uint _Size, void* _Where) {
    return _Where;
}
internal static unsafe void delete(void* pointer, void* place) {
}
/// <summary>
/// Compares bytes as unsigned values even though the pointers are sbyte, so 0xFF sorts above 0x01:
/// comparing -1 with 1 returns 1, not -1. The first differing byte decides the result, and it
/// returns 0 if all _Count bytes match, including when _Count is 0.
/// </summary>
internal static unsafe int CompareChars(sbyte* _First1, sbyte* _First2, uint _Count) {
    for (uint index = 0; index < _Count; index++)
    {
        byte left = (byte)_First1[index];
        byte right = (byte)_First2[index];
        if (left < right)
        {
            return -1;
        }
        if (left > right)
        {
            return 1;
        }
    }
    return 0;
}
/// <summary>
/// Counts bytes up to the first zero byte, not counting that byte, so "abc" gives 3. The string
/// must be zero-terminated, or the loop runs past the buffer.
/// </summary>
internal static unsafe uint GetStringLength(sbyte* _First) {
    sbyte* current = _First;
    while (*current != 0)
    {
        current++;
    }
    return (uint)(current - _First);
}
/// <summary>
/// memmove allows the source and destination ranges to overlap. Returning early for a count of zero
/// skips the call and hands back the destination pointer, just as the non-empty path does.
/// </summary>
internal static unsafe sbyte* CopyChars(sbyte* _First1, sbyte* _First2, uint _Count) {
    sbyte* result;
    if (_Count == 0)
    {
        result = _First1;
    }
    else
    {
        result = (sbyte*)memmove(_First1, _First2, _Count);
    }
    return result;
}
internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right) {
    *_Left = *_Right;
}
/// <summary>
/// This container base keeps no bookkeeping, so resetting, swapping and adopting are no-ops, and an
/// iterator of this kind always reports a null container.
/// </summary>
internal static unsafe void ResetContainer(_Container_base0* container) {
}
internal static unsafe void SwapContainers(_Container_base0* container, _Container_base0* other) {
}
internal static unsafe void AdoptIterator(_Iterator_base0* iterator, void* parent) {
}
internal static unsafe _Container_base0* GetIteratorContainer(_Iterator_base0* iterator) {
    return null;
}
[SpecialName]
internal static unsafe _Container_base12* InitializeContainer(_Container_base12* a, _Container_base12* other) {
    *(int*)a = 0;
    return a;
}
/// <summary>
/// Copies the parent's first int into the iterator. When _Parent is null the iterator is left as it
/// was, not cleared.
/// </summary>
internal static unsafe void AdoptParentContainer(_Iterator_base12* a, _Container_base12* _Parent) {
    if (_Parent != null)
    {
        *(int*)a = *(int*)_Parent;
    }
}
/// <summary>
/// Returns null for a zero count without allocating. Otherwise it checks that _Count * _Sz fits in
/// a uint, then allocates either a plain block or, when requested and the size is at least 0x1000
/// bytes, a block aligned to 32 bytes. DeallocateElements must later get the same _Count and _Sz,
/// because it uses the same 0x1000 threshold to decide which layout to undo.
/// </summary>
internal static unsafe void* AllocateElements(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation) {
    if (_Count == 0)
    {
        return null;
    }
    // Dividing first catches overflow before the multiply: with _Sz 8, any _Count above 536870911
    // would wrap past uint.MaxValue, so bad_alloc is raised instead.
    if (uint.MaxValue / _Sz < _Count)
    {
        ThrowBadAlloc();
    }
    void* block;
    uint size = _Count * _Sz;
    if (_Try_aligned_allocation && size >= 0x1000)
    {
        // Adds 35 bytes, which is 31 to reach the next 32-byte boundary plus 4 to store the
        // original pointer just below the aligned block. If the addition wraps, paddedSize comes
        // out no larger than size, and that is treated as an allocation failure.
        uint paddedSize = size + 35;
        if (paddedSize <= size)
        {
            ThrowBadAlloc();
        }
        // The raw address is held in a uint, so this path assumes 32-bit pointers, like the 4-byte
        // slot used to save it.
        uint raw = (uint)@new(paddedSize);
        if (raw == 0)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        // Rounds raw + 35 down to a multiple of 32 and saves raw in the 4 bytes just before the
        // result. For example, raw 0x1000 gives 0x1020 (32 bytes in) and raw 0x101C also gives
        // 0x1020 (4 bytes in), so the gap is always between 4 and 35 bytes.
        block = (void*)((raw + 35) & 0xffffffe0u);
        *(int*)((byte*)block - 4) = (int)raw;
    }
    else
    {
        block = @new(size);
        if (block == null)
        {
            _invalid_parameter_noinfo_noreturn();
        }
    }
    return block;
}
/// <summary>
/// Undoes AllocateElements with the same count and element size. A block of 0x1000 bytes or more is
/// assumed to use the aligned layout, so the original pointer stored 4 bytes below it is what
/// actually gets freed.
/// </summary>
internal static unsafe void DeallocateElements(void* _Ptr, uint _Count, uint _Sz) {
    if (_Count > uint.MaxValue / _Sz)
    {
        _invalid_parameter_noinfo_noreturn();
    }
    if (_Count * _Sz >= 0x1000)
    {
        // An aligned block always starts on a 32-byte boundary, so any low bits set here mean the
        // pointer did not come from the aligned path.
        if (((uint)_Ptr & 31) != 0)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        // Reads the original allocation address saved just below the block. The checks that follow
        // require it to lie below the block, at a distance that the rounding in AllocateElements
        // can produce.
        uint raw = (uint)(*(int*)((byte*)_Ptr - 4));
        if (raw >= (uint)_Ptr)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        uint offset = (uint)_Ptr - raw;
        // The gap must be at least the 4-byte slot and at most the 35 bytes of padding. With raw
        // 0x101C and block 0x1020 the gap is 4 and passes, while a gap of 36 would be rejected.
        if (4 > offset)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        if (offset > 35)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        // From here on the original allocation is freed, not the aligned address that was handed
        // out.
        _Ptr = (void*)raw;
    }
    delete(_Ptr);
}
[SpecialName]
internal static unsafe go* AssignValue(go* a, go* _Right) {
    return a;
}
/// <summary>
/// Both overloads return a unchanged, so default construction and copy construction of this type
/// write nothing.
/// </summary>
internal static unsafe gy* InitializeValue(gy* a) {
    return a;
}
[SpecialName]
internal static unsafe gy* InitializeValue(gy* a, gy* _That) {
    return a;
}
/// <summary>
/// Each of these Destroy overloads reinterprets the pointer as the type its native teardown routine
/// expects and only runs that routine. The storage itself is never freed here.
/// </summary>
internal static unsafe void Destroy(hk* value) {
    bti((ju*)value);
}
internal static unsafe void Destroy(hl* a) {
    btz((kd*)a);
}
internal static unsafe void Destroy(ho* value) {
    bth((jt*)value);
}
internal static unsafe void Destroy(hp* value) {
    btb((js*)value);
}
/// <summary>
/// Uses only the first four bytes of the GUID as the hash. Equal GUIDs always hash alike, as
/// AreGuidsEqual requires, but GUIDs that differ only in later bytes fall into the same bucket.
/// </summary>
internal static unsafe uint GetGuidHash(cf* a, _GUID* guid) {
    return (uint)(*(int*)guid);
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool AreGuidsEqual(ce* a, _GUID* guid1, _GUID* guid2) {
    byte* first = (byte*)guid1;
    byte* second = (byte*)guid2;
    for (int index = 0; index < 16; index++)
    {
        if (first[index] != second[index])
        {
            return false;
        }
    }
    return true;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool CharsEqualIgnoreCase(e.__l2.bt* a, sbyte _Left, sbyte _Right) {
    return tolower(_Left) == tolower(_Right);
}
internal static unsafe void Destroy(ht* value) {
    bsf((jk*)value);
}
internal static unsafe void Destroy(hu* a) {
    bse((jj*)a);
}
internal static unsafe void Destroy(hv* value) {
    bsd((ji*)value);
}
internal static unsafe void Destroy(hw* a) {
    bsc((jh*)a);
}
/// <summary>
/// Runs the teardown routine, then frees the 32-byte object only when bit 0 of __flags is set, so
/// flags 0 destroys in place and flags 1 also releases the storage. The returned pointer must not
/// be used after a freeing call.
/// </summary>
internal static unsafe void* DeletingDestroy(bv* a, uint __flags) {
    bqn((iy*)a);
    if ((__flags & 1) != 0)
    {
        delete(a, 32u);
    }
    return a;
}
/// <summary>
/// Same pattern for ConversionOptions: teardown always runs, and the 456-byte block is freed only
/// when bit 0 of __flags is set. The size passed to delete must match the allocation size of this
/// type.
/// </summary>
internal static unsafe void* DeletingDestroy(ConversionOptions* a, uint __flags) {
    bon(a);
    if ((__flags & 1) != 0)
    {
        delete(a, 456u);
    }
    return a;
}
internal static unsafe void Destroy(hx* a) {
    bro((je*)a);
}
internal static unsafe void Destroy(hy* a) {
    brm((jd*)a);
}
internal static unsafe void Destroy(hz* value) {
    brg((jc*)value);
}
internal static unsafe void Destroy(ia* value) {
    bra((jb*)value);
}
internal static unsafe void Destroy(ib* a) {
    bqt((ja*)a);
}
internal static unsafe void Destroy(bv* a) {
    bqn((iy*)a);
}
/// <summary>
/// destination must hold at least source.Length bytes, since both the length and the capacity of
/// the wrapping stream are set to that value. Copying starts at the source's current position, so a
/// source that is not at 0 fills only the front of the buffer. The source must support Length,
/// which rules out streams that cannot report their length.
/// </summary>
internal static unsafe void CopyStreamToBuffer(System.IO.Stream source, byte* destination) {
    using (UnmanagedMemoryStream unmanagedMemoryStream = new UnmanagedMemoryStream(destination, source.Length, source.Length, FileAccess.Write))
    {
        source.CopyTo(unmanagedMemoryStream);
    }
}
/// <summary>
/// Wraps sourceSize bytes of unmanaged memory in a read-only stream and appends them at the
/// destination's current position. The source memory must stay valid until the copy returns.
/// </summary>
internal static unsafe void CopyBufferToStream(void* source, uint sourceSize, System.IO.Stream destination) {
    long length = sourceSize;
    using (UnmanagedMemoryStream unmanagedMemoryStream = new UnmanagedMemoryStream((byte*)source, length, length, FileAccess.Read))
    {
        unmanagedMemoryStream.CopyTo(destination);
    }
}
/// <summary>
/// Reads the first three fields as uint and ushort values in the machine's byte order and then the
/// remaining eight bytes one by one, matching the native GUID layout, so the managed Guid holds the
/// same value and not a byte-swapped one.
/// </summary>
internal static unsafe Guid ToManagedGuid(_GUID* guid) {
    byte* bytes = (byte*)guid;
    return new Guid(*(uint*)bytes, *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]);
}
}
