/*
 * Helpers behind vector, doubly linked list and token-keyed hash map containers, all kept as
 * 32-bit pointer fields and read or written through raw byte offsets. Vectors hold their first,
 * last and end-of-storage pointers at offsets 0, 4 and 8, so size, capacity and unused room are
 * byte differences shifted right by log2 of the element size. The hash map hashes a token's four
 * bytes with FNV-1a, finds each bucket's begin/end iterator pair in an 8-byte slot, and its list
 * nodes hold next, prev and a key/pointer pair in 16 bytes. Pair construction and the move helpers
 * hand over a heap pointer by reading it, zeroing the source and storing it in the target.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using std;

internal static partial class Module1
{
    /// <summary>
    /// The C runtime's memmove, which copies count bytes and handles overlapping ranges. It is used
    /// for raw element copies of bytes, doubles and 4-byte elements.
    /// </summary>
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* destination, void* source, uint count);

    internal static unsafe void OrphanRange(aih* p, agt* _First, agt* _Last)
    {
    }

    internal static unsafe aiw* CompressedPairGetFirst(ajc* p) => (aiw*)p;

    /// <summary>
    /// Iterators are a single 32-bit node or element pointer at offset 0, so two iterators are
    /// equal exactly when that pointer matches.
    /// </summary>
    internal static unsafe bool IteratorEqual(agr* p, agr* _Right) => *(int*)p == *(int*)_Right;

    /// <summary>
    /// Only the node pointer is stored in the iterator; the list argument is not kept, so no
    /// container back-link exists to check against.
    /// </summary>
    internal static unsafe agr* ConstructIterator(agr* p, aiv* _Pnode, aiw* _Plist)
    {
    *(int*)p = (int)_Pnode;
    return p;
    }

    /// <summary>
    /// List nodes start with the next pointer at offset 0, then prev at offset 4 and the stored
    /// value at offset 8, for 16 bytes in all.
    /// </summary>
    internal static unsafe aiv** NextNode(aiv* _Pnode) => (aiv**)_Pnode;

    internal static unsafe aiv** CompressedPairGetSecondConst(aix* p) => (aiv**)p;

    /// <summary>
    /// Releases the 16-byte node storage without running anything on the value at offset 8. Use
    /// DestroyAndFreeNode when the value's contents must be destroyed too.
    /// </summary>
    internal static unsafe void FreeNode(aix* p, aiv* _Pnode) => DeallocateElements(_Pnode, 1U, 16U);

    /// <summary>
    /// Each bucket takes 8 bytes in the array whose base pointer is at offset 12: a begin iterator
    /// and then an end iterator 4 bytes later. For bucket 3 this yields base + 28, while
    /// BucketBegin yields base + 24.
    /// </summary>
    internal static unsafe agr* BucketEnd(ahk* p, uint _Bucket) => (agr*)((int)(_Bucket * 8U) + *(int*)((nint)p + 12) + 4);

    internal static unsafe agr* BucketBegin(ahk* p, uint _Bucket) => (agr*)((int)(_Bucket * 8U) + *(int*)((nint)p + 12));

    /// <summary>
    /// The end iterator is copied from the pointer stored at offset 4 of the map, and both
    /// overloads read the same field.
    /// </summary>
    internal static unsafe agr* HashMapEnd(ahk* p, agr* _Result)
    {
        *(int*)_Result = *(int*)((nint)p + 4);
        return _Result;
    }

    internal static unsafe agt* HashMapEnd(ahk* p, agt* _Result)
    {
        *(int*)_Result = *(int*)((nint)p + 4);
        return _Result;
    }

    internal static unsafe float* GetMaxLoadFactor(aij* p) => (float*)p;

    internal static unsafe agp* GetKeyEqual(aij* p) => (agp*)p;

    /// <summary>
    /// 32-bit FNV-1a over the token's four bytes. Each step XORs in one byte, starting from the
    /// offset basis 0x811C9DC5, and then multiplies by the FNV prime 16777619, wrapping modulo
    /// 2^32. This hashes the same four bytes that KeysEqual compares, so equal keys always land in
    /// the same bucket.
    /// </summary>
    internal static unsafe uint HashKey(aij* p, AIRFile.Token* _Keyval)
    {
    return ((((*(byte*)_Keyval ^ 0x811C9DC5U) * 16777619U ^ *(byte*)((nint)_Keyval + 1)) * 16777619U ^ *(byte*)((nint)_Keyval + 2)) * 16777619U ^ *(byte*)((nint)_Keyval + 3)) * 16777619U;
    }

    /// <summary>
    /// Tokens are compared as one 32-bit value, which matches the four bytes hashed by HashKey and
    /// HashToken.
    /// </summary>
    internal static unsafe bool KeysEqual(agp* p, AIRFile.Token* _Left, AIRFile.Token* _Right) => *(int*)_Left == *(int*)_Right;

    internal static unsafe na* GetCompressedPair(re* p) => (na*)p;

    internal static unsafe na* GetCompressedPairConst(re* p) => (na*)p;

    /// <summary>
    /// 536870911 is 2^32 / 8 - 1, the largest count of 8-byte doubles whose byte size fits in 32
    /// bits.
    /// </summary>
    internal static unsafe uint AllocatorMaxSize(my* p, _Nil tag) => 536870911U;

    internal static unsafe double* Allocate(my* p, uint _Count) => (double*)AllocateElements(_Count, 8U, true);

    /// <summary>
    /// The end-of-storage pointer lives at offset 8, after first (0) and last (4).
    /// </summary>
    internal static unsafe double** VectorEndConst(iy* p) => (double**)((nint)p + 8);

    internal static unsafe my* VectorAllocatorConst(iy* p) => (my*)p;

    /// <summary>
    /// Capacity is (end - first) bytes shifted right by 3 for 8-byte doubles; a 40-byte block gives
    /// 5.
    /// </summary>
    internal static unsafe uint VectorCapacity(fr* p) => (uint)(*(int*)((nint)p + 8) - *(int*)p >> 3);

    internal static unsafe void Deallocate(rf* p, double* _Ptr, uint _Count) => DeallocateElements(_Ptr, _Count, 8U);

    internal static unsafe nd* GetCompressedPair(rg* p) => (nd*)p;

    internal static unsafe nd* GetCompressedPairConst(rg* p) => (nd*)p;

    /// <summary>
    /// 268435455 is 2^32 / 16 - 1, the matching limit for 16-byte TableEntry elements.
    /// </summary>
    internal static unsafe uint AllocatorMaxSize(nb* p, _Nil tag) => 268435455U;

    internal static unsafe AIRFile.TableEntry* Allocate(nb* p, uint _Count) => (AIRFile.TableEntry*)AllocateElements(_Count, 16U, true);

    internal static unsafe AIRFile.TableEntry** VectorEndConst(iz* p) => (AIRFile.TableEntry**)((nint)p + 8);

    internal static unsafe nb* VectorAllocatorConst(iz* p) => (nb*)p;

    /// <summary>
    /// The shift of 4 divides by the 16-byte TableEntry size; 64 bytes of storage yields a capacity
    /// of 4.
    /// </summary>
    internal static unsafe uint VectorCapacity(fs* p) => (uint)(*(int*)((nint)p + 8) - *(int*)p >> 4);

    internal static unsafe void Deallocate(rh* p, AIRFile.TableEntry* _Ptr, uint _Count) => DeallocateElements(_Ptr, _Count, 16U);

    internal static unsafe abe* VectorAllocatorConst(abn* p) => (abe*)p;

    /// <summary>
    /// Single-byte elements have no size factor, so the limit is the whole 32-bit range.
    /// </summary>
    internal static unsafe uint AllocatorTraitsMaxSize(abp* _Al) => 4294967295U;

    internal static unsafe byte* Allocate(abp* p, uint _Count) => (byte*)AllocateElements(_Count, 1U, true);

    internal static unsafe aiz* VectorAllocator(aje* p) => (aiz*)p;

    internal static unsafe ajf* GetCompressedPair(ajb* p) => (ajf*)p;

    /// <summary>
    /// Moves the last pointer back to first, leaving size 0 while the allocated storage and its
    /// capacity are kept.
    /// </summary>
    internal static unsafe void VectorClear(aih* p) => *(int*)((nint)p + 4) = *(int*)p;

    /// <summary>
    /// Delegates to cpt, which does the actual insertion of _Count copies of *_Val at _Where, and
    /// returns the caller-provided result iterator.
    /// </summary>
    internal static unsafe ajg* VectorInsert(aih* p, ajg* _Result, ags _Where, uint _Count, agt* _Val)
    {
    cpt(p, _Result, _Where, _Count, _Val);
    return _Result;
    }

    /// <summary>
    /// Indexing is first + _Pos * 4 bytes, so _Pos 5 addresses first + 20; no bounds check is made
    /// against size.
    /// </summary>
    internal static unsafe agt* VectorElement(aih* p, uint _Pos) => (agt*)((int)(_Pos * 4U) + *(int*)p);

    /// <summary>
    /// 1073741823 is 2^32 / 4 - 1, the most 4-byte elements whose byte size fits in 32 bits.
    /// </summary>
    internal static unsafe uint VectorMaxSize(aih* p) => 1073741823U;

    internal static unsafe ajg* VectorBegin(aih* p, ajg* _Result)
    {
        *(int*)_Result = *(int*)p;
        return _Result;
    }

    /// <summary>
    /// Capacity of the 4-byte element vector: (end - first) &gt;&gt; 2; 32 bytes of storage gives
    /// 8.
    /// </summary>
    internal static unsafe uint VectorCapacity(aih* p) => (uint)(*(int*)((nint)p + 8) - *(int*)p >> 2);

    internal static unsafe void Deallocate(ait* p, agt* _Ptr, uint _Count) => DeallocateElements(_Ptr, _Count, 4U);

    internal static unsafe agv* ConstructIterator(agv* p, aiv* _Pnode, aiw* _Plist)
    {
    *(int*)p = (int)_Pnode;
    return p;
    }

    internal static unsafe void Deallocate(ajh* p, aiv* _Ptr, uint _Count) => DeallocateElements(_Ptr, _Count, 16U);

    /// <summary>
    /// A list keeps its head node pointer at offset 0 and its element count at offset 4.
    /// </summary>
    internal static unsafe uint* GetSizeReference(aix* p) => (uint*)((nint)p + 4);

    internal static unsafe aiw* CompressedPairGetFirstConst(aix* p) => (aiw*)p;

    internal static unsafe ajh* GetNodeAllocator(aix* p) => (ajh*)p;

    internal static unsafe aiv** PrevNode(aiv* _Pnode) => (aiv**)((nint)_Pnode + 4);

    internal static unsafe aiv** NextNodeConst(aiv* _Pnode) => (aiv**)_Pnode;

    /// <summary>
    /// The value at node offset 8 is destroyed before the node is freed, because that value lives
    /// inside the node's own storage and would be gone after the free.
    /// </summary>
    internal static unsafe void DestroyAndFreeNode(ail* p, aiv* _Pnode)
    {
        DeletingDestroy((ahc*)((nint)_Pnode + 8), 0U);
        DeallocateElements(_Pnode, 1U, 16U);
    }

    /// <summary>
    /// The list head pointer at offset 0 doubles as the end position, since the head is the
    /// sentinel that iteration stops at.
    /// </summary>
    internal static unsafe agr* ListEnd(aii* p, agr* _Result)
    {
        *(int*)_Result = *(int*)p;
        return _Result;
    }

    internal static unsafe agt* ListEnd(aii* p, agt* _Result)
    {
        *(int*)_Result = *(int*)p;
        return _Result;
    }

    internal static unsafe ajk* CompressedPairGetSecond(ajj* p) => (ajk*)p;

    internal static unsafe ajk* CompressedPairGetSecondConst(ajj* p) => (ajk*)p;

    /// <summary>
    /// Same FNV-1a computation as HashKey, reached through the hasher type instead of the traits
    /// type; both must stay identical or lookups would pick different buckets.
    /// </summary>
    internal static unsafe uint HashToken(ajl* p, AIRFile.Token* _Keyval)
    {
    return ((((*(byte*)_Keyval ^ 0x811C9DC5U) * 16777619U ^ *(byte*)((nint)_Keyval + 1)) * 16777619U ^ *(byte*)((nint)_Keyval + 2)) * 16777619U ^ *(byte*)((nint)_Keyval + 3)) * 16777619U;
    }

    internal static unsafe float* CompressedPairGetSecond(ajk* p) => (float*)p;

    internal static unsafe agp* CompressedPairGetFirst(ajk* p) => (agp*)p;

    internal static unsafe agq* GetHasher(aij* p) => (agq*)p;

    internal static unsafe my* VectorAllocatorConst(re* p) => (my*)p;

    internal static unsafe uint AllocatorTraitsMaxSize(rf* _Al) => 536870911U;

    internal static unsafe double* Allocate(rf* p, uint _Count) => (double*)AllocateElements(_Count, 8U, true);

    internal static unsafe nb* VectorAllocatorConst(rg* p) => (nb*)p;

    internal static unsafe uint AllocatorTraitsMaxSize(rh* _Al) => 268435455U;

    internal static unsafe AIRFile.TableEntry* Allocate(rh* p, uint _Count) => (AIRFile.TableEntry*)AllocateElements(_Count, 16U, true);

    internal static unsafe uint AllocatorMaxSize(abp* p) => 4294967295U;

    internal static unsafe ajf* GetCompressedPair(aje* p) => (ajf*)p;

    /// <summary>
    /// Vector iterators hold only the element pointer; the owning-vector argument is not stored.
    /// </summary>
    internal static unsafe ajg* ConstructIterator(ajg* p, agt* _Parg, _Container_base0* _Pvector)
    {
        *(int*)p = (int)_Parg;
        return p;
    }

    internal static unsafe uint AllocatorMaxSize(aiz* p, _Nil tag) => 1073741823U;

    internal static unsafe agt* Allocate(aiz* p, uint _Count) => (agt*)AllocateElements(_Count, 4U, true);

    internal static unsafe agt** VectorEndConst(ajb* p) => (agt**)((nint)p + 8);

    internal static unsafe agt** VectorFirstConst(ajb* p) => (agt**)p;

    internal static unsafe aiz* VectorAllocatorConst(ajb* p) => (aiz*)p;

    /// <summary>
    /// Size is (last - first) &gt;&gt; 2; with first at 0x1000 and last at 0x1010 the size is 4.
    /// </summary>
    internal static unsafe uint VectorSize(aih* p) => (uint)(*(int*)((nint)p + 4) - *(int*)p >> 2);

    internal static unsafe void Deallocate(ajo* p, agt* _Ptr, uint _Count) => DeallocateElements(_Ptr, _Count, 4U);

    internal static unsafe aiw* CompressedPairGetFirstConst(ajc* p) => (aiw*)p;

    internal static unsafe ajh* GetNodeAllocator(ajc* p) => (ajh*)p;

    internal static unsafe agt* ConstructIterator(agt* p, aiv* _Pnode, aiw* _Plist)
    {
      *(int*)p = (int)_Pnode;
      return p;
    }

    internal static unsafe aiv** PrevNodeConst(aiv* _Pnode) => (aiv**)((nint)_Pnode + 4);

    internal static unsafe void Deallocate(ajp* p, aiv* _Ptr, uint _Count) => DeallocateElements(_Ptr, _Count, 16U);

    internal static unsafe ahc* NodeValueConst(aiv* _Pnode) => (ahc*)((nint)_Pnode + 8);

    internal static unsafe agq* CompressedPairGetFirst(ajj* p) => (agq*)p;

    internal static unsafe uint AllocatorMaxSize(rf* p) => 536870911U;

    internal static unsafe uint AllocatorMaxSize(rh* p) => 268435455U;

    internal static unsafe aiz* VectorAllocatorConst(aje* p) => (aiz*)p;

    internal static unsafe ags* ConstructIterator(ags* p, agt* _Parg, _Container_base0* _Pvector)
    {
        *(int*)p = (int)_Parg;
        return p;
    }

    internal static unsafe uint AllocatorTraitsMaxSize(ait* _Al) => 1073741823U;

    /// <summary>
    /// The last (one past the final element) pointer lives at offset 4, between first and
    /// end-of-storage.
    /// </summary>
    internal static unsafe agt** VectorLastConst(ajb* p) => (agt**)((nint)p + 4);

    internal static unsafe ajf* GetCompressedPairConst(ajb* p) => (ajf*)p;

    internal static unsafe void DestroyRange(aih* p, agt* _First, agt* _Last)
    {
    }

    /// <summary>
    /// Fills _Count elements starting at _Ptr with *_Pval and returns the pointer just past them,
    /// _Ptr + _Count * 4 bytes, for use as the new last pointer.
    /// </summary>
    internal static unsafe agt* VectorFill(aih* p, agt* _Ptr, uint _Count, agt* _Pval)
    {
    UninitializedFill(_Ptr, _Count, _Pval, (aiz*)p, default(cm));
    return (agt*)((int)(_Count * 4U) + (nint)_Ptr);
    }

    /// <summary>
    /// Proposes a new capacity 1.5 times the current one, but never less than _Count. With capacity
    /// 10 the proposal is 15, so _Count 12 gives 15 and _Count 20 gives 20. If adding half would
    /// pass the 1073741823 element limit, the proposal drops to 0 and _Count is returned as is.
    /// </summary>
    internal static unsafe uint CalculateGrowth(aih* p, uint _Count)
    {
    uint capacity = (uint)(*(int*)((nint)p + 8) - *(int*)p >> 2);
    uint half = capacity >> 1;
    // The test is written as half > max - capacity so that capacity + half is never computed when
    // it would exceed the limit; for capacity 1000000000, half 500000000 exceeds 73741823 and
    // grown becomes 0.
    uint grown = half > 1073741823U - capacity ? 0U : capacity + half;
    return grown >= _Count ? grown : _Count;
    }

    /// <summary>
    /// Room left before a reallocation is needed: (end - last) &gt;&gt; 2 elements.
    /// </summary>
    internal static unsafe uint VectorUnusedCapacity(aih* p) => (uint)(*(int*)((nint)p + 8) - *(int*)((nint)p + 4) >> 2);

    internal static unsafe agt* Allocate(ait* p, uint _Count) => (agt*)AllocateElements(_Count, 4U, true);

    internal static unsafe ajf* GetCompressedPairConst(aje* p) => (ajf*)p;

    /// <summary>
    /// _Off counts elements and is shifted left by 2 to become a byte offset, so _Off -2 moves the
    /// pointer back 8 bytes.
    /// </summary>
    internal static unsafe ajg* IteratorAdvance(ajg* p, int _Off)
    {
      *(int*)p += _Off << 2;
      return p;
    }

    internal static unsafe agt* Allocate(ajo* p, uint _Count) => (agt*)AllocateElements(_Count, 4U, true);

    internal static unsafe ags* IteratorAdvance(ags* p, int _Off)
    {
      *(int*)p += _Off << 2;
      return p;
    }

    internal static unsafe ahl* Forward(ahl* _Arg) => _Arg;

    /// <summary>
    /// Builds a key/pointer pair: the 4-byte token goes to offset 0 and the owned pointer is moved
    /// into offset 4. The source slot is zeroed before the pointer is stored, so only the pair owns
    /// the object afterwards and destroying the source frees nothing.
    /// </summary>
    internal static unsafe ahc* ConstructPair(ahc* p, AIRFile.Token* _Val1, ahl* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint second = (nint)p + 4;
    AIRFile.Data* pointer = (AIRFile.Data*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)second = (int)pointer;
    return p;
    }

    /// <summary>
    /// Forwards to the overload taking a _Nil tag, which does the insertion and fills in _Result,
    /// then returns the same _Result pointer.
    /// </summary>
    internal static unsafe ajr* HashMapInsert(ahk* p, ajr* _Result, ahc* _Val)
    {
        HashMapInsert(p, _Result, _Val, default(_Nil));
        return _Result;
    }

    internal static unsafe ahj* Forward(ahj* _Arg) => _Arg;

    /// <summary>
    /// Same ownership transfer as the other ConstructPair overloads, here for an agw pointer: the
    /// source is cleared and the pair takes the pointer.
    /// </summary>
    internal static unsafe ahc* ConstructPair(ahc* p, AIRFile.Token* _Val1, ahj* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint second = (nint)p + 4;
    AIRFile.agw* pointer = (AIRFile.agw*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)second = (int)pointer;
    return p;
    }

    internal static unsafe ahi* Forward(ahi* _Arg) => _Arg;

    internal static unsafe ahc* ConstructPair(ahc* p, AIRFile.Token* _Val1, ahi* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint second = (nint)p + 4;
    AIRFile.agx* pointer = (AIRFile.agx*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)second = (int)pointer;
    return p;
    }

    internal static unsafe ahh* Forward(ahh* _Arg) => _Arg;

    internal static unsafe ahc* ConstructPair(ahc* p, AIRFile.Token* _Val1, ahh* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint second = (nint)p + 4;
    AIRFile.agy* pointer = (AIRFile.agy*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)second = (int)pointer;
    return p;
    }

    internal static unsafe ahg* Forward(ahg* _Arg) => _Arg;

    internal static unsafe ahc* ConstructPair(ahc* p, AIRFile.Token* _Val1, ahg* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint second = (nint)p + 4;
    AIRFile.agz* pointer = (AIRFile.agz*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)second = (int)pointer;
    return p;
    }

    internal static unsafe ahf* Forward(ahf* _Arg) => _Arg;

    internal static unsafe ahc* ConstructPair(ahc* p, AIRFile.Token* _Val1, ahf* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint second = (nint)p + 4;
    AIRFile.aha* pointer = (AIRFile.aha*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)second = (int)pointer;
    return p;
    }

    internal static unsafe ahe* Forward(ahe* _Arg) => _Arg;

    internal static unsafe ahc* ConstructPair(ahc* p, AIRFile.Token* _Val1, ahe* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint second = (nint)p + 4;
    AIRFile.ahb* pointer = (AIRFile.ahb*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)second = (int)pointer;
    return p;
    }

    /// <summary>
    /// Each of these overloads stores the raw pointer in the first 4 bytes of the pair; the source
    /// pointer is not cleared here.
    /// </summary>
    internal static unsafe aht* ConstructCompressedPair(aht* p, AIRFile.ahb* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe ahv* ConstructCompressedPair(ahv* p, AIRFile.aha* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe ahx* ConstructCompressedPair(ahx* p, AIRFile.agz* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe ahz* ConstructCompressedPair(ahz* p, AIRFile.agy* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe aib* ConstructCompressedPair(aib* p, AIRFile.agx* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe aid* ConstructCompressedPair(aid* p, AIRFile.agw* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe byte* Unfancy(byte* _Ptr) => _Ptr;

    internal static unsafe aif* ConstructCompressedPair(aif* p, AIRFile.Data* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe double* AddressOf(double* _Val) => _Val;

    internal static unsafe double* Unfancy(double* _Ptr) => _Ptr;

    /// <summary>
    /// Copies one double into uninitialized storage; a null target is skipped and nothing is
    /// written.
    /// </summary>
    internal static unsafe void Construct(my* p, double* _Ptr, double* _Source)
    {
        if (_Ptr != null)
        *_Ptr = *_Source;
    }

    internal static unsafe void ConstructConst(my* p, double* _Ptr, double* _Source)
    {
        if (_Ptr != null)
        *_Ptr = *_Source;
    }

    internal static unsafe AIRFile.TableEntry* AddressOf(AIRFile.TableEntry* _Val) => _Val;

    internal static unsafe AIRFile.TableEntry* Unfancy(AIRFile.TableEntry* _Ptr) => _Ptr;

    internal static unsafe AIRFile.TableEntry* AddressOfConst(AIRFile.TableEntry* _Val) => _Val;

    internal static unsafe AIRFile.TableEntry* Forward(AIRFile.TableEntry* _Arg) => _Arg;

    internal static unsafe ahc* AddressOf(ahc* _Val) => _Val;

    internal static unsafe AIRFile.agw* AddressOf(AIRFile.agw* _Val) => _Val;

    internal static unsafe AIRFile.agx* AddressOf(AIRFile.agx* _Val) => _Val;

    internal static unsafe AIRFile.agy* AddressOf(AIRFile.agy* _Val) => _Val;

    internal static unsafe AIRFile.agz* AddressOf(AIRFile.agz* _Val) => _Val;

    internal static unsafe AIRFile.aha* AddressOf(AIRFile.aha* _Val) => _Val;

    internal static unsafe AIRFile.ahb* AddressOf(AIRFile.ahb* _Val) => _Val;

    /// <summary>
    /// A freshly built vector has first, last and end-of-storage all zero, which gives size 0 and
    /// capacity 0.
    /// </summary>
    internal static unsafe abn* ConstructCompressedPair(abn* p, _Zero_then_variadic_args_t tag)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    /// <summary>
    /// The key is the token in the first 4 bytes of the stored pair, which is what HashKey and
    /// KeysEqual read.
    /// </summary>
    internal static unsafe AIRFile.Token* GetKey(ahc* _Val) => (AIRFile.Token*)_Val;

    internal static unsafe ait* ConstructAllocator(ait* p, aik* _Right) => p;

    /// <summary>
    /// Only the maximum load factor is stored, as a float at offset 0; the hasher and key-equality
    /// arguments carry no data and write nothing.
    /// </summary>
    internal static unsafe ajj* ConstructCompressedPair(ajj* p, _One_then_variadic_args_t tag, agq* _Val1, _One_then_variadic_args_t* _Tag2, agp* _Keyeqarg, float* _MaxLoadFactor)
    {
    *(float*)p = *_MaxLoadFactor;
    return p;
    }

    internal static unsafe re* ConstructCompressedPair(re* p, _Zero_then_variadic_args_t tag)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe rg* ConstructCompressedPair(rg* p, _Zero_then_variadic_args_t tag)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    /// <summary>
    /// count is a byte difference because the elements are single bytes; the copied range ends at
    /// _Ptr + count, which is returned as the new last pointer.
    /// </summary>
    internal static unsafe byte* VectorUninitializedCopy(abb* p, byte* _First, byte* _Last, byte* _Ptr)
    {
    uint count = (uint)((int)_Last - (int)_First);
    memmove(_Ptr, _First, count);
    return (byte*)((int)count + (nint)_Ptr);
    }

    internal static unsafe void DestroyRange(byte* _First, byte* _Last, abe* _Al)
    {
    }

    internal static unsafe ajb* VectorConstruct(ajb* p, ait* _Al)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    /// <summary>
    /// Both fields are zeroed before BuyHeadNode runs, so the list holds defined values during that
    /// call. The returned head node then becomes the sentinel at offset 0, and the size at offset 4
    /// stays 0.
    /// </summary>
    internal static unsafe ail* ListConstruct(ail* p, aik* _Al)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)p = (int)BuyHeadNode((aix*)p, 0U, 0);
    return p;
    }

    /// <summary>
    /// numBytes counts bytes, not doubles: copying 3 doubles moves 24 bytes and returns _Ptr + 24.
    /// </summary>
    internal static unsafe double* VectorUninitializedCopy(fr* p, double* _First, double* _Last, double* _Ptr)
    {
    uint numBytes = (uint)((int)_Last - (int)_First);
    memmove(_Ptr, _First, numBytes);
    return (double*)((int)numBytes + (nint)_Ptr);
    }

    internal static unsafe void DestroyRange(double* _First, double* _Last, my* _Al)
    {
    }

    /// <summary>
    /// Defers to UninitializedCopy with the TableEntry allocator, which returns the end of the
    /// copied range in the destination.
    /// </summary>
    internal static unsafe AIRFile.TableEntry* VectorUninitializedCopy(fs* p, AIRFile.TableEntry* _First, AIRFile.TableEntry* _Last, AIRFile.TableEntry* _Ptr) => UninitializedCopy(_First, _Last, _Ptr, (nb*)p, default(_General_ptr_iterator_tag), default(_Any_tag));

    internal static unsafe void DestroyRange(AIRFile.TableEntry* _First, AIRFile.TableEntry* _Last, nb* _Al)
    {
    }

    internal static unsafe void DestroyRange(agt* _First, agt* _Last, aiz* _Al)
    {
    }

    internal static unsafe aiv** AddressOf(aiv** _Val) => _Val;

    internal static unsafe void Destroy(ajh* p, aiv** _Ptr)
    {
    }

    internal static unsafe agt* VectorUninitializedCopy(aih* p, agt* _First, agt* _Last, agt* _Ptr) => UninitializedCopy(_First, _Last, _Ptr, (aiz*)p, default(_General_ptr_iterator_tag), default(_Any_tag));

    internal static unsafe ahc* AddressOfConst(ahc* _Val) => _Val;

    /// <summary>
    /// Runs DeletingDestroy on a stored pair with flag 0, the same call DestroyAndFreeNode makes
    /// before freeing a node.
    /// </summary>
    internal static unsafe void Destroy(ajh* p, ahc* _Ptr)
    {
        DeletingDestroy(_Ptr, 0U);
    }

    internal static unsafe agt* AddressOf(agt* _Val) => _Val;

    internal static unsafe agt* AddressOfConst(agt* _Val) => _Val;

    /// <summary>
    /// Copies [_First, _Last) so that it ends at _Dest, starting at _Dest minus the byte length.
    /// memmove copes with source and target overlapping, which a backward shift inside one vector
    /// produces, and its return value, the start of the copied block, becomes the result.
    /// </summary>
    internal static unsafe agt* CopyBackward(agt* _First, agt* _Last, agt* _Dest)
    {
    uint count = (uint)((int)_Last - (int)_First);
    return (agt*)memmove((void*)((int)_Dest - (int)count), _First, count);
    }

    internal static unsafe uint AllocatorTraitsMaxSize(int tag, ait* _Al) => 1073741823U;

    /// <summary>
    /// Forwards to the tagged overload, passing a default cm tag value.
    /// </summary>
    internal static unsafe void UninitializedFill(agt* _First, uint _Count, agt* _Pval, aiz* _Al)
    {
        UninitializedFill(_First, _Count, _Pval, _Al, default(cm));
    }

    internal static unsafe abo* VectorConstruct(abo* p)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe abe* ConstructAllocator(abe* p) => p;

    internal static unsafe uint AllocatorMaxSize(ait* p, _Nil tag) => 1073741823U;

    /// <summary>
    /// Move-constructs an owning pointer: reads the pointer from _Right, zeroes _Right so it no
    /// longer owns the object, then stores the pointer in p.
    /// </summary>
    internal static unsafe ahl* UniquePointerMoveConstruct(ahl* p, ahl* _Right)
    {
    AIRFile.Data* pointer = (AIRFile.Data*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)pointer;
    return p;
    }

    internal static unsafe na* VectorConstruct(na* p)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe my* ConstructAllocator(my* p) => p;

    internal static unsafe nd* VectorConstruct(nd* p)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe nb* ConstructAllocator(nb* p) => p;

    internal static unsafe abp* ConstructAllocator(abp* p) => p;

    internal static unsafe uint AllocatorTraitsMaxSize(ajo* _Al) => 1073741823U;

    /// <summary>
    /// Hands the held pointer to the caller and leaves the slot zero, so the caller becomes
    /// responsible for freeing it.
    /// </summary>
    internal static unsafe AIRFile.Data* UniquePointerRelease(ahl* p)
    {
        int pointer = *(int*)p;
        *(int*)p = 0;
        return (AIRFile.Data*)pointer;
    }

    internal static unsafe rf* ConstructAllocator(rf* p) => p;

    internal static unsafe rh* ConstructAllocator(rh* p) => p;

    internal static unsafe AIRFile.Data** CompressedPairGetSecondConst(aif* p) => (AIRFile.Data**)p;

    internal static unsafe uint AllocatorMaxSize(ajo* p) => 1073741823U;

    internal static unsafe AIRFile.Data** CompressedPairGetSecondConst(ais* p) => (AIRFile.Data**)p;

    /// <summary>
    /// Each of these overloads moves a typed owning pointer into the Data-typed slot with the same
    /// read, zero, store order, so exactly one slot owns the object at any time.
    /// </summary>
    internal static unsafe ahl* UniquePointerMoveConstruct(ahl* p, ahj* _Right)
    {
    AIRFile.agw* pointer = (AIRFile.agw*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)pointer;
    return p;
    }

    internal static unsafe ahl* UniquePointerMoveConstruct(ahl* p, ahi* _Right)
    {
    AIRFile.agx* pointer = (AIRFile.agx*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)pointer;
    return p;
    }

    internal static unsafe ahl* UniquePointerMoveConstruct(ahl* p, ahh* _Right)
    {
    AIRFile.agy* pointer = (AIRFile.agy*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)pointer;
    return p;
    }

    internal static unsafe ahl* UniquePointerMoveConstruct(ahl* p, ahg* _Right)
    {
    AIRFile.agz* pointer = (AIRFile.agz*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)pointer;
    return p;
    }

    internal static unsafe ahl* UniquePointerMoveConstruct(ahl* p, ahf* _Right)
    {
    AIRFile.aha* pointer = (AIRFile.aha*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)pointer;
    return p;
    }

    internal static unsafe ahl* UniquePointerMoveConstruct(ahl* p, ahe* _Right)
    {
    AIRFile.ahb* pointer = (AIRFile.ahb*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)pointer;
    return p;
    }

    internal static unsafe AIRFile.Token* Forward(AIRFile.Token* _Arg) => _Arg;

    internal static unsafe ahl* Move(ahl* _Arg) => _Arg;

    internal static unsafe ahc* Forward(ahc* _Arg) => _Arg;

    internal static unsafe ahj* Move(ahj* _Arg) => _Arg;

    internal static unsafe ahi* Move(ahi* _Arg) => _Arg;

    internal static unsafe ahh* Move(ahh* _Arg) => _Arg;

    internal static unsafe ahg* Move(ahg* _Arg) => _Arg;

    internal static unsafe ahf* Move(ahf* _Arg) => _Arg;

    internal static unsafe ahe* Move(ahe* _Arg) => _Arg;

    /// <summary>
    /// These overloads copy the pointer value from *_Val2 into offset 0; unlike
    /// UniquePointerMoveConstruct they leave the source unchanged.
    /// </summary>
    internal static unsafe aim* ConstructCompressedPair(aim* p, _Zero_then_variadic_args_t tag, AIRFile.ahb** _Val2)
    {
    *(int*)p = *(int*)_Val2;
    return p;
    }

    internal static unsafe ain* ConstructCompressedPair(ain* p, _Zero_then_variadic_args_t tag, AIRFile.aha** _Val2)
    {
    *(int*)p = *(int*)_Val2;
    return p;
    }

    internal static unsafe aio* ConstructCompressedPair(aio* p, _Zero_then_variadic_args_t tag, AIRFile.agz** _Val2)
    {
    *(int*)p = *(int*)_Val2;
    return p;
    }

    internal static unsafe aip* ConstructCompressedPair(aip* p, _Zero_then_variadic_args_t tag, AIRFile.agy** _Val2)
    {
    *(int*)p = *(int*)_Val2;
    return p;
    }

    internal static unsafe aiq* ConstructCompressedPair(aiq* p, _Zero_then_variadic_args_t tag, AIRFile.agx** _Val2)
    {
    *(int*)p = *(int*)_Val2;
    return p;
    }

    internal static unsafe air* ConstructCompressedPair(air* p, _Zero_then_variadic_args_t tag, AIRFile.agw** _Val2)
    {
    *(int*)p = *(int*)_Val2;
    return p;
    }

    internal static unsafe ais* ConstructCompressedPair(ais* p, _Zero_then_variadic_args_t tag, AIRFile.Data** _Val2)
    {
    *(int*)p = *(int*)_Val2;
    return p;
    }

    internal static unsafe double* Forward(double* _Arg) => _Arg;

    /// <summary>
    /// Same null-guarded single-double copy as Construct(my*), reached through the allocator-traits
    /// type.
    /// </summary>
    internal static unsafe void Construct(rf* _Al, double* _Ptr, double* _Source)
    {
        if (_Ptr != null)
       *_Ptr = *_Source;
    }

    internal static unsafe double* Move(double* _Arg) => _Arg;

    internal static unsafe void ConstructConst(rf* _Al, double* _Ptr, double* _Source)
    {
        if (_Ptr != null)
        *_Ptr = *_Source;
    }

    internal static unsafe AIRFile.TableEntry* Move(AIRFile.TableEntry* _Arg) => _Arg;

    internal static unsafe AIRFile.TableEntry* ForwardConst(AIRFile.TableEntry* _Arg) => _Arg;

    internal static unsafe aik* Forward(aik* _Arg) => _Arg;

    internal static unsafe ajo* ConstructAllocator(ajo* p, aik* _Al)
    {
        return p;
    }

    internal static unsafe agq* Forward(agq* _Arg) => _Arg;

    internal static unsafe agp* Forward(agp* _Arg) => _Arg;

    /// <summary>
    /// As with the ajj overload, only the float max load factor is written; the key-equality
    /// argument contributes no bytes.
    /// </summary>
    internal static unsafe ajk* ConstructCompressedPair(ajk* p, _One_then_variadic_args_t tag, agp* _Val1, float* _Val2)
    {
    *(float*)p = *_Val2;
    return p;
    }

    /// <summary>
    /// Byte-wise copy of _Last - _First bytes to _Dest, returning _Dest + count as the end of the
    /// copied range; an empty range copies nothing and returns _Dest.
    /// </summary>
    internal static unsafe byte* UninitializedCopy(byte* _First, byte* _Last, byte* _Dest, abe* _Al)
    {
    uint count = (uint)((int)_Last - (int)_First);
    memmove(_Dest, _First, count);
    return (byte*)((int)count + (nint)_Dest);
    }

    internal static unsafe void DestroyRange(byte* _First, byte* _Last, abe* _Al, cn tag)
    {
    }

    internal static unsafe ait* Forward(ait* _Arg) => _Arg;
}
