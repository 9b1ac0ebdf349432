/*
 * Low-level helpers for native container objects, all working on raw addresses. Count and size
 * accessors read or write an unsigned 32-bit word at byte offset 4, and head, hasher and
 * load-factor accessors reinterpret the object's first bytes. Allocate overloads request arrays of
 * fixed-size nodes through AllocateElements, and ConstructCompressedPair zeroes the first two
 * words of a fresh header. Iterator and tuple constructors store a pointer in their first slot.
 * Copies go through memmove, and Destroy routines either do nothing or pass a member at a fixed
 * offset to a release routine, without freeing the storage.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Reads the unsigned 32-bit count at byte offset 4 without checking the pointer, so a must
    /// point at a live object. Every ListSize and GetSizeReference overload here uses the same
    /// offset, so a layout change must be mirrored in each.
    /// </summary>
    internal static unsafe uint ListSize(std.mv* a) => *(uint*)((nint)a + 4);
    /// <summary>
    /// Returns the same address under the second member's type with no offset added. The second
    /// member is therefore taken to begin at the pair's first byte.
    /// </summary>
    internal static unsafe std.xm* CompressedPairGetSecond(std.adc* a) => (std.xm*)a;
    /// <summary>
    /// Stores only the node pointer in the iterator's first slot and ignores _Plist, so the
    /// iterator keeps no link back to its list. It returns a so the call can be chained.
    /// </summary>
    internal static unsafe std.ep* ConstructIterator(std.ep* a, std.sk* _Pnode, std.xm* _Plist)
    {
        *(std.sk**)a = _Pnode;
        return a;
    }
    
    /// <summary>
    /// Allocates room for _Count nodes of 40 bytes each through AllocateElements. The byte count is
    /// _Count * 40, e.g. 3 nodes take 120 bytes.
    /// </summary>
    internal static unsafe std.sk* Allocate(std.ade* a, uint _Count) => (std.sk*)AllocateElements(_Count, 40u, true);
    
    /// <summary>
    /// Same offset-4 read as the other ListSize overloads; a null a is dereferenced, not tested.
    /// </summary>
    internal static unsafe uint ListSize(std.mz* a) => *(uint*)((nint)a + 4);
    
    /// <summary>
    /// 48 bytes per node, so a request for 2 nodes asks AllocateElements for 96 bytes.
    /// </summary>
    internal static unsafe std.so* Allocate(std.adh* a, uint _Count) => (std.so*)AllocateElements(_Count, 48u, true);
    
    internal static unsafe uint ListSize(std.nd* a) => *(uint*)((nint)a + 4);
    
    /// <summary>
    /// 44 bytes per node, so 5 nodes take 220 bytes.
    /// </summary>
    internal static unsafe std.su* Allocate(std.adk* a, uint _Count) => (std.su*)AllocateElements(_Count, 44u, true);
    
    internal static unsafe uint ListSize(std.nh* a) => *(uint*)((nint)a + 4);
    
    /// <summary>
    /// Also 44 bytes per node; only the pointer types differ from the adk overload.
    /// </summary>
    internal static unsafe std.ta* Allocate(std.adn* a, uint _Count) => (std.ta*)AllocateElements(_Count, 44u, true);
    
    internal static unsafe uint ListSize(std.nk* a) => *(uint*)((nint)a + 4);
    
    internal static unsafe std.yp* CompressedPairGetSecond(std.adq* a) => (std.yp*)a;
    /// <summary>
    /// Like the other ConstructIterator overloads, the list argument is not read and a is returned
    /// after its first slot is set.
    /// </summary>
    internal static unsafe std.ey* ConstructIterator(std.ey* a, std.th* _Pnode, std.yp* _Plist)
    {
        *(std.th**)a = _Pnode;
        return a;
    }
    
    /// <summary>
    /// 156 bytes per node, so 10 nodes request 1560 bytes. This is the node type whose Destroy
    /// overload below reaches a ModelOptions value at byte 16.
    /// </summary>
    internal static unsafe std.th* Allocate(std.adr* a, uint _Count) => (std.th*)AllocateElements(_Count, 156u, true);
    
    internal static unsafe uint ListSize(std.nn* a) => *(uint*)((nint)a + 4);
    
    /// <summary>
    /// Returns the argument reinterpreted, so the hasher is taken to sit at the object's first
    /// byte.
    /// </summary>
    internal static unsafe std.cf* GetHasher(std.ads* a) => (std.cf*)a;
    
    /// <summary>
    /// The maximum load factor is read as a float from offset 0; writing through the result changes
    /// the stored factor in place.
    /// </summary>
    internal static unsafe float* GetMaxLoadFactor(std.na* a) => (float*)a;
    internal static unsafe std.adz* CompressedPairGetSecond(std.aib* a) => (std.adz*)a;
    internal static unsafe std.ea* ConstructIterator(std.ea* a, std.yx* _Pnode, std.adz* _Plist)
    {
        *(std.yx**)a = _Pnode;
        return a;
    }
    
    /// <summary>
    /// 80 bytes per node, so 3 nodes request 240 bytes.
    /// </summary>
    internal static unsafe std.yx* Allocate(std.aic* a, uint _Count) => (std.yx*)AllocateElements(_Count, 80u, true);
    /// <summary>
    /// Returns the object's first field as a node-pointer slot. GetSizeReference for the same tl
    /// type targets offset 4, so the head pointer comes first and the count follows it.
    /// </summary>
    internal static unsafe std.yx** GetHeadReference(std.tl* a) => (std.yx**)a;
    internal static unsafe uint ListSize(std.nq* a) => *(uint*)((nint)a + 4);
    
    internal static unsafe std.aef* CompressedPairGetSecond(std.aie* a) => (std.aef*)a;
    internal static unsafe std.ev* ConstructIterator(std.ev* a, std.zb* _Pnode, std.aef* _Plist)
    {
        *(std.zb**)a = _Pnode;
        return a;
    }
    
    /// <summary>
    /// 28 bytes per node, so 4 nodes request 112 bytes.
    /// </summary>
    internal static unsafe std.zb* Allocate(std.aif* a, uint _Count) => (std.zb*)AllocateElements(_Count, 28u, true);
    /// <summary>
    /// Writing through the returned slot replaces the head node pointer; the count at offset 4 is
    /// not adjusted by this call.
    /// </summary>
    internal static unsafe std.zb** GetHeadReference(std.tp* a) => (std.zb**)a;
    internal static unsafe uint ListSize(std.nt* a) => *(uint*)((nint)a + 4);
    
    /// <summary>
    /// Returns the argument reinterpreted with no offset, in the same way as GetHasher.
    /// </summary>
    internal static unsafe std.cb* fyz(std.aeg* a) => (std.cb*)a;
    
    internal static unsafe float* GetMaxLoadFactor(std.mj* a) => (float*)a;
    internal static unsafe std.aen* CompressedPairGetSecond(std.aii* a) => (std.aen*)a;
    internal static unsafe std.es* ConstructIterator(std.es* a, std.zf* _Pnode, std.aen* _Plist)
    {
        *(std.zf**)a = _Pnode; 
        return a;
    }
    
    /// <summary>
    /// 52 bytes per node, so 2 nodes request 104 bytes.
    /// </summary>
    internal static unsafe std.zf* Allocate(std.aij* a, uint _Count) => (std.zf*)AllocateElements(_Count, 52u, true);
    internal static unsafe std.zf** GetHeadReference(std.tt* a) => (std.zf**)a;
    internal static unsafe uint ListSize(std.nw* a) => *(uint*)((nint)a + 4);
    
    internal static unsafe std.aet* CompressedPairGetSecond(std.ail* a) => (std.aet*)a;
    internal static unsafe std.eg* ConstructIterator(std.eg* a, std.zj* _Pnode, std.aet* _Plist)
    {
        *(std.zj**)a = _Pnode;
        return a;
    }
    
    /// <summary>
    /// 348 bytes per node, the largest size here, so 4 nodes request 1392 bytes.
    /// </summary>
    internal static unsafe std.zj* Allocate(std.aim* a, uint _Count) => (std.zj*)AllocateElements(_Count, 348u, true);
    internal static unsafe std.zj** GetHeadReference(std.tx* a) => (std.zj**)a;
    internal static unsafe uint ListSize(std.nz* a) => *(uint*)((nint)a + 4);
    
    internal static unsafe std.aez* CompressedPairGetSecond(std.aio* a) => (std.aez*)a;
    internal static unsafe std.ed* ConstructIterator(std.ed* a, std.zn* _Pnode, std.aez* _Plist)
    {
        *(std.zn**)a = _Pnode;
        return a;
    }
    
    /// <summary>
    /// 44 bytes per element, the same size as the adk and adn storage.
    /// </summary>
    internal static unsafe std.zn* Allocate(std.aip* a, uint _Count) => (std.zn*)AllocateElements(_Count, 44u, true);
    /// <summary>
    /// Head slot at offset 0, paired with GetSizeReference for ub at offset 4.
    /// </summary>
    internal static unsafe std.zn** GetHeadReference(std.ub* a) => (std.zn**)a;
    internal static unsafe uint ListSize(std.oc* a) => *(uint*)((nint)a + 4);
    
    internal static unsafe float* GetMaxLoadFactor(std.ne* a) => (float*)a;
    internal static unsafe float* GetMaxLoadFactor(std.mw* a) => (float*)a;
    /// <summary>
    /// 12 bytes per element, so 8 elements request 96 bytes.
    /// </summary>
    internal static unsafe std.pg* Allocate(std.ajf* a, uint _Count) => (std.pg*)AllocateElements(_Count, 12u, true);
    /// <summary>
    /// Writable counterpart of ListSize: it returns the address of the offset-4 count, so callers
    /// can raise or lower it directly after linking or unlinking nodes.
    /// </summary>
    internal static unsafe uint* GetSizeReference(std.sf* a) => (uint*)((nint)a + 4);
    internal static unsafe uint* GetSizeReference(std.sj* a) => (uint*)((nint)a + 4);
    internal static unsafe uint* GetSizeReference(std.sq* a) => (uint*)((nint)a + 4);
    internal static unsafe uint* GetSizeReference(std.sw* a) => (uint*)((nint)a + 4);
    internal static unsafe uint* GetSizeReference(std.tc* a) => (uint*)((nint)a + 4);
    internal static unsafe uint* GetSizeReference(std.tg* a) => (uint*)((nint)a + 4);
    internal static unsafe float* GetMaxLoadFactor(std.adt* a) => (float*)a;
    internal static unsafe uint* GetSizeReference(std.tl* a) => (uint*)((nint)a + 4);
    internal static unsafe uint* GetSizeReference(std.tp* a) => (uint*)((nint)a + 4);
    internal static unsafe float* GetMaxLoadFactor(std.aeh* a) => (float*)a;
    internal static unsafe uint* GetSizeReference(std.tt* a) => (uint*)((nint)a + 4);
    internal static unsafe uint* GetSizeReference(std.tx* a) => (uint*)((nint)a + 4);
    internal static unsafe uint* GetSizeReference(std.ub* a) => (uint*)((nint)a + 4);
    internal static unsafe float* GetMaxLoadFactor(std.afb* a) => (float*)a;
    internal static unsafe float* GetMaxLoadFactor(std.agj* a) => (float*)a;
    /// <summary>
    /// Returns true for any two allocators, so callers treat storage obtained through one as
    /// releasable through the other. The U1 attribute marshals the result as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocatorsEqual(std.acc* _Left, std.acc* _Right) => true;
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocatorsEqual(std.qo* _Left, std.qo* _Right) => true;
    /// <summary>
    /// Identity conversion: the raw pointer is already the plain address.
    /// </summary>
    internal static unsafe std.eo* Unfancy(std.eo* _Ptr) => _Ptr;
    internal static unsafe std.el* Unfancy(std.el* _Ptr) => _Ptr;
    internal static unsafe std.ej* Unfancy(std.ej* _Ptr) => _Ptr;
    internal static unsafe std.eh* Unfancy(std.eh* _Ptr) => _Ptr;
    internal static unsafe std.ex* Unfancy(std.ex* _Ptr) => _Ptr;
    internal static unsafe std.wx* Unfancy(std.wx* _Ptr) => _Ptr;
    internal static unsafe std.fm* Unfancy(std.fm* _Ptr) => _Ptr;
    internal static unsafe std.dw* Unfancy(std.dw* _Ptr) => _Ptr;
    internal static unsafe std.dz* Unfancy(std.dz* _Ptr) => _Ptr;
    internal static unsafe std.eu* Unfancy(std.eu* _Ptr) => _Ptr;
    internal static unsafe std.er* Unfancy(std.er* _Ptr) => _Ptr;
    internal static unsafe std.ef* Unfancy(std.ef* _Ptr) => _Ptr;
    internal static unsafe std.ec* Unfancy(std.ec* _Ptr) => _Ptr;
    internal static unsafe std.du* Unfancy(std.du* _Ptr) => _Ptr;
    internal static unsafe std.fk* Unfancy(std.fk* _Ptr) => _Ptr;
    internal static unsafe std.aaq* Unfancy(std.aaq* _Ptr) => _Ptr;
    internal static unsafe std.abv* Unfancy(std.abv* _Ptr) => _Ptr;
    /// <summary>
    /// The key is read from the element's first byte; no offset is added, so the key must be the
    /// element's leading member.
    /// </summary>
    internal static unsafe std.gp* GetKey(std.ij* _Val) => (std.gp*)_Val; 
    internal static unsafe std.gp* GetKey(std.ik* _Val) => (std.gp*)_Val; 
    internal static unsafe std.gp* GetKey(std.il* _Val) => (std.gp*)_Val; 
    /// <summary>
    /// The GUID key occupies the element's first 16 bytes.
    /// </summary>
    internal static unsafe _GUID* GetKey(std.xp* _Val) => (_GUID*)_Val; 
    internal static unsafe std.gp* GetKey(std.ir* _Val) => (std.gp*)_Val; 
    /// <summary>
    /// Key is the leading 32-bit int of the element.
    /// </summary>
    internal static unsafe int* GetKey(std.aig* _Val) => (int*)_Val; 
    internal static unsafe _GUID* GetKey(std.it* _Val) => (_GUID*)_Val;
    /// <summary>
    /// Returns the argument unchanged; nothing is copied or moved.
    /// </summary>
    internal static unsafe AlneRa.f.__l2.Key* Forward(AlneRa.f.__l2.Key* _Arg) => _Arg;
    /// <summary>
    /// Stores the key's address, not a copy, in the tuple's first slot. The key must therefore
    /// outlive any use of the tuple.
    /// </summary>
    internal static unsafe std.amx* ConstructTuple(std.amx* a, AlneRa.f.__l2.Key* _Arg1) {
        *(AlneRa.f.__l2.Key**)a = _Arg1;
        return a;
    }
    /// <summary>
    /// Returns the argument unchanged.
    /// </summary>
    internal static unsafe std.gy* gcc(std.gy* a) => a;
    internal static unsafe MDL.Model** Forward(MDL.Model** _Arg) => _Arg;
    /// <summary>
    /// When _Ptr is null nothing happens. Otherwise _Ptr and _Source are handed to bpr.
    /// </summary>
    internal static unsafe void Construct(std.ys* a, AnimationSimScriptMapping* _Ptr, AnimationSimScriptMapping* _Source) {
        if (_Ptr != null)
        {
            bpr(_Ptr, _Source);
        }
    }
    /// <summary>
    /// When _Ptr is non-null, copies 4 bytes from _Source, which must then be non-null too; a is
    /// not read.
    /// </summary>
    internal static unsafe void Construct(std.acc* a, uint* _Ptr, uint* _Source) {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Source;
        }
    }
    /// <summary>
    /// Same 4-byte copy as Construct above, with the same null rule for _Ptr.
    /// </summary>
    internal static unsafe void ConstructConst(std.acc* a, uint* _Ptr, uint* _Source) {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Source;
        }
    }
    internal static unsafe std.qg* Forward(std.qg* _Arg) => _Arg;
    /// <summary>
    /// Nothing to tear down for a pointer slot; the pointed-to data is not touched.
    /// </summary>
    internal static unsafe void Destroy(std.qo* a, sbyte** _Ptr) {
    }
    internal static unsafe void Construct(std.qo* a, sbyte** _Ptr, sbyte** _Source) {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)_Source;
        }
    }
    /// <summary>
    /// Returns a unchanged; nothing is read from _Right.
    /// </summary>
    internal static unsafe std.wv* ConstructAllocator(std.wv* a, std.ro* _Right) => a;
    /// <summary>
    /// Writes zero to the 32-bit words at offsets 0 and 4. The tag and _Val1 are not read, so every
    /// pair built here starts as two zero words whatever _Val1 holds.
    /// </summary>
    internal static unsafe std.ahj* ConstructCompressedPair(std.ahj* a, std._One_then_variadic_args_t tag, std.mk* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.xa* ConstructAllocator(std.xa* a, std.rt* _Right) => a;
    internal static unsafe std.xd* ConstructCompressedPair(std.xd* a, std._One_then_variadic_args_t tag, std.mq* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.xe* ConstructAllocator(std.xe* a, std.sb* _Right) => a;
    internal static unsafe std.xh* ConstructCompressedPair(std.xh* a, std._One_then_variadic_args_t tag, std.mx* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.xi* ConstructAllocator(std.xi* a, std.sh* _Right) => a;
    /// <summary>
    /// A node-pointer slot needs no teardown, so this does nothing.
    /// </summary>
    internal static unsafe void Destroy(std.ade* a, std.sk** _Ptr) {
    }
    /// <summary>
    /// Destroying this element does nothing, and its storage remains with the container.
    /// </summary>
    internal static unsafe void Destroy(std.ade* a, std.xp* _Ptr) {
    }
    /// <summary>
    /// Zeroes offsets 0 and 4; since ListSize overloads read offset 4, a header laid out that way
    /// reports a count of 0 right after this call.
    /// </summary>
    internal static unsafe std.adc* ConstructCompressedPair(std.adc* a, std._One_then_variadic_args_t tag, std.nb* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.xq* ConstructAllocator(std.xq* a, std.sm* _Right) => a;
    internal static unsafe void Destroy(std.adh* a, std.so** _Ptr) {
    }
    internal static unsafe std.xu* ConstructCompressedPair(std.xu* a, std._One_then_variadic_args_t tag, std.nf* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.xx* ConstructAllocator(std.xx* a, std.ss* _Right) => a;
    internal static unsafe void Destroy(std.adk* a, std.su** _Ptr) {
    }
    internal static unsafe std.yb* ConstructCompressedPair(std.yb* a, std._One_then_variadic_args_t tag, std.ni* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.ye* ConstructAllocator(std.ye* a, std.sy* _Right) => a;
    internal static unsafe void Destroy(std.adn* a, std.ta** _Ptr) {
    }
    internal static unsafe std.yi* ConstructCompressedPair(std.yi* a, std._One_then_variadic_args_t tag, std.nl* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.yl* ConstructAllocator(std.yl* a, std.te* _Right) => a;
    internal static unsafe void Destroy(std.adr* a, std.th** _Ptr) {
    }
    /// <summary>
    /// GetKey for it reads a 16-byte GUID from offset 0, so the ModelOptions value begins right
    /// after it at byte 16 and is passed to bog. Bytes before offset 16 are left as they are.
    /// </summary>
    internal static unsafe void Destroy(std.adr* a, std.it* _Ptr) {
        ModelOptions* options = (ModelOptions*)((nint)_Ptr + 16);
        bog(options);
    }
    internal static unsafe std.adq* ConstructCompressedPair(std.adq* a, std._One_then_variadic_args_t tag, std.no* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// Identity conversion.
    /// </summary>
    internal static unsafe AnimationSimScriptMapping* Unchecked(AnimationSimScriptMapping* _Src) => _Src;
    /// <summary>
    /// Writes _Src into the slot _Dest points at and returns _Dest, so the caller's iterator
    /// variable is updated in place.
    /// </summary>
    internal static unsafe AnimationSimScriptMapping** Rechecked(AnimationSimScriptMapping** _Dest, AnimationSimScriptMapping* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// Teardown is delegated to bps; the element's storage is not freed here.
    /// </summary>
    internal static unsafe void Destroy(std.mc* a, AnimationSimScriptMapping* _Ptr) => bps(_Ptr);
    internal static unsafe AnimationScriptVariableMapping* Unchecked(AnimationScriptVariableMapping* _Src) => _Src;
    internal static unsafe AnimationScriptVariableMapping** Rechecked(AnimationScriptVariableMapping** _Dest, AnimationScriptVariableMapping* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// Teardown is delegated to bpp; storage stays with the container.
    /// </summary>
    internal static unsafe void Destroy(std.mf* a, AnimationScriptVariableMapping* _Ptr) => bpp(_Ptr);
    internal static unsafe std.yu* ConstructAllocator(std.yu* a, std.tj* _Right) => a;
    internal static unsafe std.aib* ConstructCompressedPair(std.aib* a, std._One_then_variadic_args_t tag, std.nr* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.yy* ConstructAllocator(std.yy* a, std.tn* _Right) => a;
    internal static unsafe std.aie* ConstructCompressedPair(std.aie* a, std._One_then_variadic_args_t tag, std.nu* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.zc* ConstructAllocator(std.zc* a, std.tr* _Right) => a;
    internal static unsafe std.aii* ConstructCompressedPair(std.aii* a, std._One_then_variadic_args_t tag, std.nx* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.zg* ConstructAllocator(std.zg* a, std.tv* _Right) => a;
    internal static unsafe std.ail* ConstructCompressedPair(std.ail* a, std._One_then_variadic_args_t tag, std.oa* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe std.zk* ConstructAllocator(std.zk* a, std.tz* _Right) => a;
    internal static unsafe std.aio* ConstructCompressedPair(std.aio* a, std._One_then_variadic_args_t tag, std.od* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe _GUID* Unchecked(_GUID* _Src) => _Src;
    /// <summary>
    /// Copies the range byte for byte with memmove, which also tolerates overlapping ranges. _Last
    /// must not precede _First. An empty range gives a count of 0 and returns _Dest.
    /// </summary>
    internal static unsafe _GUID* UninitializedCopy(_GUID* _First, _GUID* _Last, _GUID* _Dest, std.of* _Al) {
        // Byte distance, not element count: 3 GUIDs of 16 bytes give 48.
        uint count = (uint)((nint)_Last - (nint)_First); 
        Module1.memmove(_Dest, _First, count);
        // Returns the address one past the last written element, e.g. _Dest plus 48 bytes for 3
        // GUIDs.
        return (_GUID*)((int)count + (nint)_Dest);
    }
    internal static unsafe _GUID** Rechecked(_GUID** _Dest, _GUID* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe int* Unchecked(int* _Src) => _Src;
    /// <summary>
    /// Same byte copy for ints: 5 ints give a count of 20 bytes, and the result is _Dest plus 20
    /// bytes.
    /// </summary>
    internal static unsafe int* UninitializedCopy(int* _First, int* _Last, int* _Dest, std.ms* _Al) {
        uint count = (uint)((nint)_Last - (nint)_First); 
        Module1.memmove(_Dest, _First, count);
        return (int*)((int)count + (nint)_Dest);
    }
    internal static unsafe int** Rechecked(int** _Dest, int* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe byte* Unchecked(byte* _Src) => _Src;
    /// <summary>
    /// For bytes the byte count equals the element count, e.g. 7 bytes copied returns _Dest plus 7.
    /// </summary>
    internal static unsafe byte* UninitializedCopy(byte* _First, byte* _Last, byte* _Dest, std.oz* _Al) {
        uint count = (uint)((nint)_Last - (nint)_First); 
        Module1.memmove(_Dest, _First, count);
        return (byte*)((int)count + (nint)_Dest);
    }
    internal static unsafe byte** Rechecked(byte** _Dest, byte* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe MDL.ReferencePoint* Unfancy(MDL.ReferencePoint* _Ptr) => _Ptr;
    /// <summary>
    /// Destroys the reference point via DeletingDestroy with flag 0, which destroys without freeing.
    /// The storage stays with the container.
    /// </summary>
    internal static unsafe void Destroy(std.vl* a, MDL.ReferencePoint* _Ptr)
    {
        DeletingDestroy(_Ptr, 0u);
    }
    internal static unsafe MDL.LOD* Unfancy(MDL.LOD* _Ptr) => _Ptr;
    /// <summary>
    /// Only the member at byte offset 4 is passed to cbs; the rest of the object is left in place.
    /// </summary>
    internal static unsafe void Destroy(std.vn* a, MDL.LOD* _Ptr)
    {
        cbs((std.ix*)((nint)_Ptr + 4));
    }
    internal static unsafe MDL.VertexBuffer* Unfancy(MDL.VertexBuffer* _Ptr) => _Ptr;
    /// <summary>
    /// Teardown is delegated to hih.
    /// </summary>
    internal static unsafe void Destroy(std.vv* a, MDL.VertexBuffer* _Ptr) => hih(_Ptr);
    internal static unsafe MDL.IndexBuffer* Unfancy(MDL.IndexBuffer* _Ptr) => _Ptr;
    internal static unsafe MDL.AnimationScript* Unfancy(MDL.AnimationScript* _Ptr) => _Ptr;
    internal static unsafe uint* Unchecked(uint* _Src) => _Src;
    /// <summary>
    /// 4-byte elements: copying 6 values moves 24 bytes and returns _Dest plus 24 bytes.
    /// </summary>
    internal static unsafe uint* UninitializedCopy(uint* _First, uint* _Last, uint* _Dest, std.qg* _Al) {
        uint count = (uint)((nint)_Last - (nint)_First);
        Module1.memmove(_Dest, _First, count);
        return (uint*)((int)count + (nint)_Dest);
    }
    internal static unsafe uint** Rechecked(uint** _Dest, uint* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// This element type needs no teardown, so the call does nothing.
    /// </summary>
    internal static unsafe void Destroy(std.wv* a, std.wx* _Ptr) {
    }
    internal static unsafe void Destroy(std.ahk* a, std.wz** _Ptr) {
    }
    internal static unsafe void Destroy(std.xa* a, std.fm* _Ptr) {
    }
    internal static unsafe void Destroy(std.ahn* a, std.rv** _Ptr) {
    }
    internal static unsafe void Destroy(std.xe* a, std.dw* _Ptr) {
    }
    internal static unsafe void Destroy(std.ahp* a, std.sd** _Ptr) {
    }
    /// <summary>
    /// Forwards to the tag-dispatched copy. Only the tags' types select the overload; their values
    /// carry nothing.
    /// </summary>
    internal static unsafe std.eo* UninitializedCopy(std.eo* _First, std.eo* _Last, std.eo* _Dest, std.xi* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.eo** Rechecked(std.eo** _Dest, std.eo* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// No teardown is needed; storage is released by the container, not here.
    /// </summary>
    internal static unsafe void Destroy(std.xi* a, std.eo* _Ptr) {
    }
    internal static unsafe std.el* UninitializedCopy(std.el* _First, std.el* _Last, std.el* _Dest, std.xq* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.el** Rechecked(std.el** _Dest, std.el* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe void Destroy(std.xq* a, std.el* _Ptr) {
    }
    internal static unsafe std.ej* UninitializedCopy(std.ej* _First, std.ej* _Last, std.ej* _Dest, std.xx* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.ej** Rechecked(std.ej** _Dest, std.ej* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe void Destroy(std.xx* a, std.ej* _Ptr) {
    }
    internal static unsafe std.eh* UninitializedCopy(std.eh* _First, std.eh* _Last, std.eh* _Dest, std.ye* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.eh** Rechecked(std.eh** _Dest, std.eh* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe void Destroy(std.ye* a, std.eh* _Ptr) {
    }
    internal static unsafe std.ex* UninitializedCopy(std.ex* _First, std.ex* _Last, std.ex* _Dest, std.yl* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.ex** Rechecked(std.ex** _Dest, std.ex* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe void Destroy(std.yl* a, std.ex* _Ptr) {
    }
    internal static unsafe void Destroy(std.yu* a, std.dz* _Ptr) {
    }
    internal static unsafe void Destroy(std.aic* a, std.yx** _Ptr) {
    }
    internal static unsafe void Destroy(std.yy* a, std.eu* _Ptr) {
    }
    internal static unsafe void Destroy(std.aif* a, std.zb** _Ptr) {
    }
    internal static unsafe void Destroy(std.zc* a, std.er* _Ptr) {
    }
    internal static unsafe void Destroy(std.aij* a, std.zf** _Ptr) {
    }
    internal static unsafe void Destroy(std.zg* a, std.ef* _Ptr) {
    }
    internal static unsafe void Destroy(std.aim* a, std.zj** _Ptr) {
    }
    internal static unsafe void Destroy(std.zk* a, std.ec* _Ptr) {
    }
    internal static unsafe void Destroy(std.aip* a, std.zn** _Ptr) {
    }
    internal static unsafe void Destroy(std.aah* a, std.du* _Ptr) {
    }
    internal static unsafe void Destroy(std.ajd* a, std.uy** _Ptr) {
    }
    internal static unsafe void Destroy(std.aak* a, std.fk* _Ptr) {
    }
    internal static unsafe void Destroy(std.ajf* a, std.pg** _Ptr) {
    }
    internal static unsafe void Destroy(std.aao* a, std.aaq* _Ptr) {
    }
    internal static unsafe void Destroy(std.aji* a, std.aas** _Ptr) {
    }
    internal static unsafe void Destroy(std.abt* a, std.abv* _Ptr) {
    }
    internal static unsafe void Destroy(std.ajl* a, std.abx** _Ptr) {
    }
    internal static unsafe std.wx* UninitializedCopy(std.wx* _First, std.wx* _Last, std.wx* _Dest, std.wv* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.wx** Rechecked(std.wx** _Dest, std.wx* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe void Destroy(std.ahk* a, std.ahl* _Ptr) {
    }
    internal static unsafe std.fm* UninitializedCopy(std.fm* _First, std.fm* _Last, std.fm* _Dest, std.xa* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.fm** Rechecked(std.fm** _Dest, std.fm* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// Passes the member at byte offset 24 of the element to cbs, the same routine used for the LOD
    /// member at offset 4.
    /// </summary>
    internal static unsafe void Destroy(std.ahn* a, std.iv* _Ptr) => cbs((std.ix*)((nint)_Ptr + 24));
    internal static unsafe std.dw* UninitializedCopy(std.dw* _First, std.dw* _Last, std.dw* _Dest, std.xe* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.dw** Rechecked(std.dw** _Dest, std.dw* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// Copies [_First, _Last) so that it ends at _Dest, using memmove so overlapping ranges in one
    /// buffer still copy correctly. For a 24-byte range and _Dest at address 100, bytes 76 to 99
    /// are written and 76 is returned, the new first element.
    /// </summary>
    internal static unsafe std.eo* CopyBackward(std.eo* _First, std.eo* _Last, std.eo* _Dest) {
        uint count = (uint)((nint)_Last - (nint)_First);
        return (std.eo*)Module1.memmove((void*)((nint)_Dest - (int)count), _First, count);
    }
    internal static unsafe std.el* CopyBackward(std.el* _First, std.el* _Last, std.el* _Dest) {
        uint count = (uint)((nint)_Last - (nint)_First);
        return (std.el*)Module1.memmove((void*)((nint)_Dest - (int)count), _First, count);
    }
    internal static unsafe std.ej* CopyBackward(std.ej* _First, std.ej* _Last, std.ej* _Dest) {
        uint count = (uint)((nint)_Last - (nint)_First);
        return (std.ej*)Module1.memmove((void*)((nint)_Dest - (int)count), _First, count);
    }
    internal static unsafe std.eh* CopyBackward(std.eh* _First, std.eh* _Last, std.eh* _Dest) {
        uint count = (uint)((nint)_Last - (nint)_First);
        return (std.eh*)Module1.memmove((void*)((nint)_Dest - (int)count), _First, count);
    }
    internal static unsafe std.ex* CopyBackward(std.ex* _First, std.ex* _Last, std.ex* _Dest) {
        uint count = (uint)((nint)_Last - (nint)_First);
        return (std.ex*)Module1.memmove((void*)((nint)_Dest - (int)count), _First, count);
    }
    internal static unsafe std.dz* UninitializedCopy(std.dz* _First, std.dz* _Last, std.dz* _Dest, std.yu* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.dz** Rechecked(std.dz** _Dest, std.dz* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// Flag 0 destroys the element without freeing it, as with the other DeletingDestroy calls
    /// here.
    /// </summary>
    internal static unsafe void Destroy(std.aic* a, std.ij* _Ptr) => DeletingDestroy(_Ptr, 0u);
    internal static unsafe std.eu* UninitializedCopy(std.eu* _First, std.eu* _Last, std.eu* _Dest, std.yy* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.eu** Rechecked(std.eu** _Dest, std.eu* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// An int-keyed element needs no teardown.
    /// </summary>
    internal static unsafe void Destroy(std.aif* a, std.aig* _Ptr) {
    }
    internal static unsafe std.er* UninitializedCopy(std.er* _First, std.er* _Last, std.er* _Dest, std.zc* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.er** Rechecked(std.er** _Dest, std.er* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe std.ef* UninitializedCopy(std.ef* _First, std.ef* _Last, std.ef* _Dest, std.zg* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.ef** Rechecked(std.ef** _Dest, std.ef* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe std.ec* UninitializedCopy(std.ec* _First, std.ec* _Last, std.ec* _Dest, std.zk* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.ec** Rechecked(std.ec** _Dest, std.ec* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// Flag 0: destroy in place, storage kept by the container.
    /// </summary>
    internal static unsafe void Destroy(std.aip* a, std.ik* _Ptr) => DeletingDestroy(_Ptr, 0u);
    internal static unsafe std.fk* UninitializedCopy(std.fk* _First, std.fk* _Last, std.fk* _Dest, std.aak* _Al) {
        return UninitializedCopy(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }
    internal static unsafe std.fk** Rechecked(std.fk** _Dest, std.fk* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    /// <summary>
    /// A void pointer slot has nothing to release.
    /// </summary>
    internal static unsafe void Destroy(std.ajf* a, void** _Ptr) {
    }
    internal static unsafe void Destroy(std.aji* a, std.ajj* _Ptr) {
    }
    /// <summary>
    /// Flag 0 again, so the node's memory is not released by this call.
    /// </summary>
    internal static unsafe void Destroy(std.ajl* a, std.ajm* _Ptr) => DeletingDestroy(_Ptr, 0u);
    /// <summary>
    /// Same backward copy as the other CopyBackward overloads: the result is _Dest minus the byte
    /// length of the range.
    /// </summary>
    internal static unsafe std.wx* CopyBackward(std.wx* _First, std.wx* _Last, std.wx* _Dest) {
        uint count = (uint)((nint)_Last - (nint)_First); 
        return (std.wx*)Module1.memmove((void*)((nint)_Dest - (int)count), _First, count);
    }
    internal static unsafe std.fm* CopyBackward(std.fm* _First, std.fm* _Last, std.fm* _Dest) {
        uint count = (uint)((nint)_Last - (nint)_First); 
        return (std.fm*)Module1.memmove((void*)((nint)_Dest - (int)count), _First, count);
    }
}
