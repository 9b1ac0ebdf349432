/*
 * Pointer-level helpers for a native converter's containers: growable vectors stored as three
 * four-byte words (first, last, end), a node list, a hash map keyed by four-byte tokens, owning
 * pointers, and small constructors that stamp a type tag into the first word of each data record.
 * Sizes and capacities come from address differences shifted by the element size. Every release
 * goes through DeallocateElements or delete with a byte size that must match the one used to
 * allocate. Map lookups hash a token's four bytes with FNV-1a, mask the hash with a word stored in
 * the map, and compare keys as 32-bit integers. Tidy routines zero the vector words after freeing,
 * so a repeated call frees nothing.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Returns a fixed upper bound without reading the allocator; the tag argument only picks this
	/// overload.
	/// </summary>
	internal unsafe static uint AllocatorMaxSize(std.vi* _This, std._Nil _Tag)
	{
		return 134217727u;
	}

	internal unsafe static std.vi* GetAllocator(std.qs* _This)
	{
		return (std.vi*)_This;
	}

	/// <summary>
	/// Reads the second word of the object, at byte offset 4. GetSizeReference uses the same offset
	/// for its type, so both treat that word as the element count.
	/// </summary>
	internal unsafe static uint GetCount(std.lr* _This)
	{
		return *(uint*)((byte*)_This + 1 * 4);
	}

	/// <summary>
	/// The maximum load factor is the object's first field, so the object pointer itself is
	/// returned as a float pointer.
	/// </summary>
	internal unsafe static float* GetMaxLoadFactor(std.jh* _This)
	{
		return (float*)_This;
	}

	internal unsafe static std.vi* GetAllocator(std.vh* _This)
	{
		return (std.vi*)_This;
	}

	internal unsafe static uint AllocatorTraitsMaxSize(std.xv* _Al)
	{
		return 134217727u;
	}

	/// <summary>
	/// Returns the address of the count word rather than its value, so callers can update the count
	/// in place.
	/// </summary>
	internal unsafe static uint* GetSizeReference(std.qo* _This)
	{
		return (uint*)((byte*)_This + 1 * 4);
	}

	internal unsafe static float* GetMaxLoadFactor(std.xs* _This)
	{
		return (float*)_This;
	}

	internal unsafe static uint AllocatorMaxSize(std.xv* _This)
	{
		return 134217727u;
	}

	/// <summary>
	/// Forward and Move overloads return their argument unchanged; they exist so callers can pass a
	/// pointer through without copying the pointee.
	/// </summary>
	internal unsafe static std.cy* Forward(std.cy* _Arg1)
	{
		return _Arg1;
	}

	internal unsafe static std.co* Forward(std.co* _Arg1)
	{
		return _Arg1;
	}

	/// <summary>
	/// Only returns the pointer. The tag argument selects this constructor and writes nothing.
	/// </summary>
	internal unsafe static std.eu* ConstructExactArgs(std.eu* _This, std._Exact_args_t _Tag)
	{
		return _This;
	}

	/// <summary>
	/// The tuple's single field is the pointer to the key, stored in its first word;
	/// GetTupleElement reads that same word back.
	/// </summary>
	internal unsafe static std.ace* ConstructTuple(std.ace* _This, _GUID* _Arg1)
	{
		*(_GUID**)_This = _Arg1;
		return _This;
	}

	internal unsafe static std.ha* Forward(std.ha* _Arg1)
	{
		return _Arg1;
	}

	internal unsafe static std.ach* ConstructTuple(std.ach* _This, QMID* _Arg1)
	{
		*(QMID**)_This = _Arg1;
		return _This;
	}

	/// <summary>
	/// Allocator construction copies nothing, so the source allocator is ignored and the target is
	/// returned as is.
	/// </summary>
	internal unsafe static std.xq* ConstructAllocator(std.xq* _This, std.ls* _Al)
	{
		return _This;
	}

	internal unsafe static std.xv* ConstructAllocator(std.xv* _This, std.lx* _Al)
	{
		return _This;
	}

	/// <summary>
	/// Empty: these element types need no cleanup, so destroying one leaves its memory untouched.
	/// </summary>
	internal unsafe static void Destroy(std.qm* _Param1, std.cy* _Ptr, std.cn _Tag)
	{
	}

	internal unsafe static void Destroy(std.qq* _Param1, std.co* _Ptr, std.cn _Tag)
	{
	}

	/// <summary>
	/// Copies one pointer into the slot only when the slot is not null; a null slot makes the call
	/// a no-op, and the source is always dereferenced when it is not.
	/// </summary>
	internal unsafe static void Construct(std.xq* _This, std.lq** _Ptr, std.lq** _Source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Source;
		}
	}

	internal unsafe static void Construct(std.xv* _This, std.lv** _Ptr, std.lv** _Source)
	{
		if (_Ptr != null)
		{
			*_Ptr = *_Source;
		}
	}

	internal unsafe static std.rb* Forward(std.rb* _Arg1)
	{
		return _Arg1;
	}

	/// <summary>
	/// This bound differs from the one returned for other allocator types above; the allocator type
	/// decides which constant applies.
	/// </summary>
	internal unsafe static uint AllocatorMaxSize(std.lr* _This)
	{
		return 119304647u;
	}

	internal unsafe static uint AllocatorMaxSize(std.vb* _This, std._Nil _Tag)
	{
		return 119304647u;
	}

	internal unsafe static std.vb* GetAllocator(std.qo* _This)
	{
		return (std.vb*)_This;
	}

	internal unsafe static std.vb* GetAllocator(std.va* _This)
	{
		return (std.vb*)_This;
	}

	internal unsafe static uint AllocatorTraitsMaxSize(std.xq* _Al)
	{
		return 119304647u;
	}

	internal unsafe static uint AllocatorMaxSize(std.xq* _This)
	{
		return 119304647u;
	}

	internal unsafe static std.dk* Forward(std.dk* _Arg1)
	{
		return _Arg1;
	}

	internal unsafe static std.cy* Move(std.cy* _Arg1)
	{
		return _Arg1;
	}

	internal unsafe static std.co* Move(std.co* _Arg1)
	{
		return _Arg1;
	}

	internal unsafe static std.aax* Forward(std.aax* _Arg1)
	{
		return _Arg1;
	}

	/// <summary>
	/// Reads back the pointer that ConstructTuple stored in the tuple's first word; the tuple does
	/// not own what it points to.
	/// </summary>
	internal unsafe static _GUID* GetTupleElement(std.aax* _Tuple)
	{
		return *(_GUID**)_Tuple;
	}

	internal unsafe static std.aba* Forward(std.aba* _Arg1)
	{
		return _Arg1;
	}

	internal unsafe static QMID* GetTupleElement(std.aba* _Tuple)
	{
		return *(QMID**)_Tuple;
	}

	/// <summary>
	/// Converts the character count to bytes, since each char is two bytes: 5 chars become 10
	/// bytes. memmove handles overlapping ranges.
	/// </summary>
	internal unsafe static char* wmemmove(char* _S1, char* _S2, uint _N)
	{
		return (char*)memmove(_S1, _S2, _N * 2u);
	}

	/// <summary>
	/// FNV-1a over _Count bytes: each byte is XORed into the hash, which is then multiplied by the
	/// FNV prime. With _Count 0 the loop does not run and the offset basis 2166136261 is returned.
	/// </summary>
	internal unsafe static uint HashBytes(byte* _First, uint _Count)
	{
		uint hash = 2166136261u;
		for (uint index = 0u; index < _Count; index++)
		{
			hash = (_First[index] ^ hash) * 16777619u;
		}
		return hash;
	}

	/// <summary>
	/// Each ConstructData overload writes only the type tag in the record's first int and leaves
	/// all other fields as they were.
	/// </summary>
	internal unsafe static AIRFile.Data* ConstructData(AIRFile.Data* _This, AIRFile.DataType eType)
	{
		*(int*)_This = (int)eType;
		return _This;
	}

	internal unsafe static AIRFile.PrimaryAeroData* ConstructData(AIRFile.PrimaryAeroData* _This)
	{
		*(int*)_This = 20;
		return _This;
	}

	internal unsafe static AIRFile.Bool2Data* ConstructData(AIRFile.Bool2Data* _This)
	{
		*(int*)_This = 2;
		return _This;
	}

	/// <summary>
	/// Lays out the entry as two doubles: input at byte offset 0 and output at offset 8, so each
	/// entry takes 16 bytes.
	/// </summary>
	internal unsafe static AIRFile.TableEntry* ConstructTableEntry(AIRFile.TableEntry* _This, double @in, double @out)
	{
		*(double*)_This = @in;
		*(double*)((byte*)_This + 1 * 8) = @out;
		return _This;
	}

	/// <summary>
	/// Writes tag 0 in the first int, then zeroes the entries vector that starts at byte offset 4
	/// (first, last and end), leaving an empty table with no buffer.
	/// </summary>
	internal unsafe static AIRFile.TableData* ConstructTableData(AIRFile.TableData* _This)
	{
		*(int*)_This = 0;
		std.fs* entries = (std.fs*)((byte*)_This + 1 * 4);
		*(int*)entries = 0;
		*(int*)((byte*)entries + 1 * 4) = 0;
		*(int*)((byte*)entries + 2 * 4) = 0;
		return _This;
	}

	/// <summary>
	/// The map teardown always runs. The 32-byte block is freed only when bit 0 of _Flags is set,
	/// so flags 0 tears down the contents and keeps the storage.
	/// </summary>
	internal unsafe static void* DeletingDestructor(AIRFile* _This, uint _Flags)
	{
		HashMapDestroy((std.ahk*)_This);
		if ((_Flags & 1) != 0)
		{
			delete(_This, 32u);
		}
		return _This;
	}

	/// <summary>
	/// An entry holds its key in the first word and a data pointer at offset 4. The pointee is
	/// freed as 4 bytes, the same size UniquePointerDestroy uses for Data, and a null pointer is
	/// skipped.
	/// </summary>
	internal unsafe static void DestroyEntry(std.ahc* _This)
	{
		void* data = *(void**)((byte*)_This + 1 * 4);
		if (data != null)
		{
			delete(data, 4u);
		}
	}

	internal unsafe static void DestroyTokenMap(std.ahd* _This)
	{
		HashMapDestroy((std.ahk*)_This);
	}

	internal unsafe static void DestroyAirFile(AIRFile* _This)
	{
		HashMapDestroy((std.ahk*)_This);
	}

	/// <summary>
	/// The owning pointer is a single word, so get, arrow and value all read that word and do not
	/// give up ownership.
	/// </summary>
	internal unsafe static AIRFile.ahb* UniquePointerGet(std.ahe* _This)
	{
		return *(AIRFile.ahb**)_This;
	}

	internal unsafe static AIRFile.ahb* UniquePointerArrow(std.ahe* _This)
	{
		return *(AIRFile.ahb**)_This;
	}

	/// <summary>
	/// Frees 112 bytes, the same size DeleterInvoke uses for this type; if either size changes,
	/// both must change together.
	/// </summary>
	internal unsafe static void UniquePointerDestroy(std.ahe* _This)
	{
		AIRFile.ahb* pointer = *(AIRFile.ahb**)_This;
		if (pointer != null)
		{
			delete(pointer, 112u);
		}
	}

	/// <summary>
	/// Stores _Ptr without freeing any earlier pointee, so this may only run on an uninitialised
	/// slot.
	/// </summary>
	internal unsafe static std.ahe* UniquePointerConstruct(std.ahe* _This, AIRFile.ahb* _Ptr)
	{
		*(AIRFile.ahb**)_This = _Ptr;
		return _This;
	}

	internal unsafe static AIRFile.ahb* ConstructData(AIRFile.ahb* _This)
	{
		*(int*)_This = 14;
		return _This;
	}

	internal unsafe static AIRFile.aha* UniquePointerGet(std.ahf* _This)
	{
		return *(AIRFile.aha**)_This;
	}

	internal unsafe static AIRFile.aha* UniquePointerArrow(std.ahf* _This)
	{
		return *(AIRFile.aha**)_This;
	}

	/// <summary>
	/// Frees 80 bytes for this record type, matching its DeleterInvoke; a null pointer is skipped.
	/// </summary>
	internal unsafe static void UniquePointerDestroy(std.ahf* _This)
	{
		AIRFile.aha* pointer = *(AIRFile.aha**)_This;
		if (pointer != null)
		{
			delete(pointer, 80u);
		}
	}

	internal unsafe static std.ahf* UniquePointerConstruct(std.ahf* _This, AIRFile.aha* _Ptr)
	{
		*(AIRFile.aha**)_This = _Ptr;
		return _This;
	}

	internal unsafe static AIRFile.aha* ConstructData(AIRFile.aha* _This)
	{
		*(int*)_This = 10;
		return _This;
	}

	internal unsafe static AIRFile.agz* UniquePointerGet(std.ahg* _This)
	{
		return *(AIRFile.agz**)_This;
	}

	internal unsafe static AIRFile.agz* UniquePointerArrow(std.ahg* _This)
	{
		return *(AIRFile.agz**)_This;
	}

	/// <summary>
	/// Frees 56 bytes, matching the DeleterInvoke for the same record type.
	/// </summary>
	internal unsafe static void UniquePointerDestroy(std.ahg* _This)
	{
		AIRFile.agz* pointer = *(AIRFile.agz**)_This;
		if (pointer != null)
		{
			delete(pointer, 56u);
		}
	}

	internal unsafe static std.ahg* UniquePointerConstruct(std.ahg* _This, AIRFile.agz* _Ptr)
	{
		*(AIRFile.agz**)_This = _Ptr;
		return _This;
	}

	internal unsafe static AIRFile.agz* ConstructData(AIRFile.agz* _This)
	{
		*(int*)_This = 7;
		return _This;
	}

	internal unsafe static AIRFile.agy* UniquePointerGet(std.ahh* _This)
	{
		return *(AIRFile.agy**)_This;
	}

	internal unsafe static AIRFile.agy* UniquePointerArrow(std.ahh* _This)
	{
		return *(AIRFile.agy**)_This;
	}

	/// <summary>
	/// Frees 40 bytes, matching the DeleterInvoke for the same record type.
	/// </summary>
	internal unsafe static void UniquePointerDestroy(std.ahh* _This)
	{
		AIRFile.agy* pointer = *(AIRFile.agy**)_This;
		if (pointer != null)
		{
			delete(pointer, 40u);
		}
	}

	internal unsafe static std.ahh* UniquePointerConstruct(std.ahh* _This, AIRFile.agy* _Ptr)
	{
		*(AIRFile.agy**)_This = _Ptr;
		return _This;
	}

	internal unsafe static AIRFile.agy* ConstructData(AIRFile.agy* _This)
	{
		*(int*)_This = 5;
		return _This;
	}

	internal unsafe static AIRFile.agx* UniquePointerGet(std.ahi* _This)
	{
		return *(AIRFile.agx**)_This;
	}

	internal unsafe static AIRFile.agx* UniquePointerArrow(std.ahi* _This)
	{
		return *(AIRFile.agx**)_This;
	}

	/// <summary>
	/// Frees 32 bytes, matching the DeleterInvoke for the same record type.
	/// </summary>
	internal unsafe static void UniquePointerDestroy(std.ahi* _This)
	{
		AIRFile.agx* pointer = *(AIRFile.agx**)_This;
		if (pointer != null)
		{
			delete(pointer, 32u);
		}
	}

	internal unsafe static std.ahi* UniquePointerConstruct(std.ahi* _This, AIRFile.agx* _Ptr)
	{
		*(AIRFile.agx**)_This = _Ptr;
		return _This;
	}

	internal unsafe static AIRFile.agx* ConstructData(AIRFile.agx* _This)
	{
		*(int*)_This = 4;
		return _This;
	}

	internal unsafe static AIRFile.agw* UniquePointerGet(std.ahj* _This)
	{
		return *(AIRFile.agw**)_This;
	}

	internal unsafe static AIRFile.agw* UniquePointerArrow(std.ahj* _This)
	{
		return *(AIRFile.agw**)_This;
	}

	/// <summary>
	/// Frees 24 bytes, matching the DeleterInvoke for the same record type.
	/// </summary>
	internal unsafe static void UniquePointerDestroy(std.ahj* _This)
	{
		AIRFile.agw* pointer = *(AIRFile.agw**)_This;
		if (pointer != null)
		{
			delete(pointer, 24u);
		}
	}

	internal unsafe static std.ahj* UniquePointerConstruct(std.ahj* _This, AIRFile.agw* _Ptr)
	{
		*(AIRFile.agw**)_This = _Ptr;
		return _This;
	}

	internal unsafe static AIRFile.agw* ConstructData(AIRFile.agw* _This)
	{
		*(int*)_This = 3;
		return _This;
	}

	internal unsafe static byte* VectorData(std.abb* _This)
	{
		return *(byte**)_This;
	}

	/// <summary>
	/// Byte vector: elements are one byte each, so the size is last minus first with no shift.
	/// Example: first 1000, last 1012 gives 12.
	/// </summary>
	internal unsafe static uint VectorSize(std.abb* _This)
	{
		return (uint)(*(int*)((byte*)_This + 1 * 4) - *(int*)_This);
	}

	internal unsafe static void VectorDestroy(std.abb* _This)
	{
		VectorTidy(_This);
	}

	internal unsafe static std.abb* VectorConstruct(std.abb* _This)
	{
		*(int*)_This = 0;
		*(int*)((byte*)_This + 1 * 4) = 0;
		*(int*)((byte*)_This + 2 * 4) = 0;
		return _This;
	}

	/// <summary>
	/// The node's value sits 8 bytes past the node's start, the same offset NodeValue uses; the
	/// iterator's first word holds the node pointer.
	/// </summary>
	internal unsafe static std.ahc* IteratorArrow(std.agr* _Left)
	{
		return (std.ahc*)(*(byte**)_Left + 8);
	}

	/// <summary>
	/// Iterators are equal exactly when their node-pointer words match, and this returns the
	/// negation of that.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEqual(std.agu* _Left, std.agu* _Right)
	{
		return !(*(int*)_Left == *(int*)_Right);
	}

	/// <summary>
	/// cjp fills _Result, and the same buffer is returned so the caller can compare it straight
	/// away with the result of HashMapEnd.
	/// </summary>
	internal unsafe static std.agu* HashMapFind(std.ahk* _This, std.agu* _Result, AIRFile.Token* _Keyval)
	{
		cjp(_This, _Result, _Keyval);
		return _Result;
	}

	/// <summary>
	/// The map's node list starts at byte offset 4, and its end iterator is the list head node, so
	/// a failed find must yield that head for the comparison to work.
	/// </summary>
	internal unsafe static std.agu* HashMapEnd(std.ahk* _This, std.agu* _Where)
	{
		ListEnd((std.aii*)((byte*)_This + 1 * 4), _Where);
		return _Where;
	}

	internal unsafe static AIRFile.Data* UniquePointerGet(std.ahl* _This)
	{
		return *(AIRFile.Data**)_This;
	}

	internal unsafe static void UniquePointerDestroy(std.ahl* _This)
	{
		AIRFile.Data* pointer = *(AIRFile.Data**)_This;
		if (pointer != null)
		{
			delete(pointer, 4u);
		}
	}

	internal unsafe static std.ahl* UniquePointerConstruct(std.ahl* _This, AIRFile.Data* _Ptr)
	{
		*(AIRFile.Data**)_This = _Ptr;
		return _This;
	}

	/// <summary>
	/// Elements are 8-byte doubles, so the byte difference is shifted right by 3: first 1000, last
	/// 1024 gives 3.
	/// </summary>
	internal unsafe static uint VectorSize(std.fr* _This)
	{
		return (uint)(*(int*)((byte*)_This + 1 * 4) - *(int*)_This >> 3);
	}

	internal unsafe static void VectorDestroy(std.fr* _This)
	{
		VectorTidy(_This);
	}

	internal unsafe static std.fr* VectorConstruct(std.fr* _This)
	{
		*(int*)_This = 0;
		*(int*)((byte*)_This + 1 * 4) = 0;
		*(int*)((byte*)_This + 2 * 4) = 0;
		return _This;
	}

	/// <summary>
	/// TableEntry is 16 bytes, so the byte difference is shifted right by 4: first 1000, last 1048
	/// gives 3.
	/// </summary>
	internal unsafe static uint VectorSize(std.fs* _This)
	{
		return (uint)(*(int*)((byte*)_This + 1 * 4) - *(int*)_This >> 4);
	}

	internal unsafe static void VectorDestroy(std.fs* _This)
	{
		VectorTidy(_This);
	}

	internal unsafe static std.fs* VectorConstruct(std.fs* _This)
	{
		*(int*)_This = 0;
		*(int*)((byte*)_This + 1 * 4) = 0;
		*(int*)((byte*)_This + 2 * 4) = 0;
		return _This;
	}

	internal unsafe static std.ahc* Move(std.ahc* _Val)
	{
		return _Val;
	}

	internal unsafe static AIRFile.agw* Move(AIRFile.agw* _Val)
	{
		return _Val;
	}

	internal unsafe static AIRFile.agx* Move(AIRFile.agx* _Val)
	{
		return _Val;
	}

	internal unsafe static AIRFile.agy* Move(AIRFile.agy* _Val)
	{
		return _Val;
	}

	internal unsafe static AIRFile.agz* Move(AIRFile.agz* _Val)
	{
		return _Val;
	}

	internal unsafe static AIRFile.aha* Move(AIRFile.aha* _Val)
	{
		return _Val;
	}

	internal unsafe static AIRFile.ahb* Move(AIRFile.ahb* _Val)
	{
		return _Val;
	}

	internal unsafe static AIRFile.ahb** CompressedPairGetSecond(std.aht* _This)
	{
		return (AIRFile.ahb**)_This;
	}

	internal unsafe static std.ahu* CompressedPairGetFirst(std.aht* _This)
	{
		return (std.ahu*)_This;
	}

	internal unsafe static AIRFile.ahb* UniquePointerValue(std.ahe* _This)
	{
		return *(AIRFile.ahb**)_This;
	}

	/// <summary>
	/// Frees without a null check, unlike UniquePointerDestroy, so callers must pass a non-null
	/// pointer. The 112-byte size must match the allocation.
	/// </summary>
	internal unsafe static void DeleterInvoke(std.ahu* _This, AIRFile.ahb* _Ptr)
	{
		delete(_Ptr, 112u);
	}

	internal unsafe static AIRFile.aha** CompressedPairGetSecond(std.ahv* _This)
	{
		return (AIRFile.aha**)_This;
	}

	internal unsafe static std.ahw* CompressedPairGetFirst(std.ahv* _This)
	{
		return (std.ahw*)_This;
	}

	internal unsafe static AIRFile.aha* UniquePointerValue(std.ahf* _This)
	{
		return *(AIRFile.aha**)_This;
	}

	internal unsafe static void DeleterInvoke(std.ahw* _This, AIRFile.aha* _Ptr)
	{
		delete(_Ptr, 80u);
	}

	internal unsafe static AIRFile.agz** CompressedPairGetSecond(std.ahx* _This)
	{
		return (AIRFile.agz**)_This;
	}

	internal unsafe static std.ahy* CompressedPairGetFirst(std.ahx* _This)
	{
		return (std.ahy*)_This;
	}

	internal unsafe static AIRFile.agz* UniquePointerValue(std.ahg* _This)
	{
		return *(AIRFile.agz**)_This;
	}

	internal unsafe static void DeleterInvoke(std.ahy* _This, AIRFile.agz* _Ptr)
	{
		delete(_Ptr, 56u);
	}

	internal unsafe static AIRFile.agy** CompressedPairGetSecond(std.ahz* _This)
	{
		return (AIRFile.agy**)_This;
	}

	internal unsafe static std.aia* CompressedPairGetFirst(std.ahz* _This)
	{
		return (std.aia*)_This;
	}

	internal unsafe static AIRFile.agy* UniquePointerValue(std.ahh* _This)
	{
		return *(AIRFile.agy**)_This;
	}

	internal unsafe static void DeleterInvoke(std.aia* _This, AIRFile.agy* _Ptr)
	{
		delete(_Ptr, 40u);
	}

	internal unsafe static AIRFile.agx** CompressedPairGetSecond(std.aib* _This)
	{
		return (AIRFile.agx**)_This;
	}

	internal unsafe static std.aic* CompressedPairGetFirst(std.aib* _This)
	{
		return (std.aic*)_This;
	}

	internal unsafe static AIRFile.agx* UniquePointerValue(std.ahi* _This)
	{
		return *(AIRFile.agx**)_This;
	}

	internal unsafe static void DeleterInvoke(std.aic* _This, AIRFile.agx* _Ptr)
	{
		delete(_Ptr, 32u);
	}

	internal unsafe static AIRFile.agw** CompressedPairGetSecond(std.aid* _This)
	{
		return (AIRFile.agw**)_This;
	}

	internal unsafe static std.aie* CompressedPairGetFirst(std.aid* _This)
	{
		return (std.aie*)_This;
	}

	internal unsafe static AIRFile.agw* UniquePointerValue(std.ahj* _This)
	{
		return *(AIRFile.agw**)_This;
	}

	internal unsafe static void DeleterInvoke(std.aie* _This, AIRFile.agw* _Ptr)
	{
		delete(_Ptr, 24u);
	}

	/// <summary>
	/// The deleter carries no state, so the pair's first and second parts share address 0: the
	/// stored pointer is the pair's only word.
	/// </summary>
	internal unsafe static AIRFile.Data** CompressedPairGetSecond(std.aif* _This)
	{
		return (AIRFile.Data**)_This;
	}

	internal unsafe static std.aig* CompressedPairGetFirst(std.aif* _This)
	{
		return (std.aig*)_This;
	}

	internal unsafe static byte** VectorLast(std.abg* _This)
	{
		return (byte**)((byte*)_This + 1 * 4);
	}

	internal unsafe static byte** VectorLastConst(std.abg* _This)
	{
		return (byte**)((byte*)_This + 1 * 4);
	}

	internal unsafe static byte** VectorFirst(std.abg* _This)
	{
		return (byte**)_This;
	}

	internal unsafe static byte** VectorFirstConst(std.abg* _This)
	{
		return (byte**)_This;
	}

	internal unsafe static std.abe* VectorAllocator(std.abg* _This)
	{
		return (std.abe*)_This;
	}

	internal unsafe static std.abg* VectorConstruct(std.abg* _This)
	{
		*(int*)_This = 0;
		*(int*)((byte*)_This + 1 * 4) = 0;
		*(int*)((byte*)_This + 2 * 4) = 0;
		return _This;
	}

	/// <summary>
	/// Frees the byte buffer, then zeroes first, last and end so that a second tidy or destroy sees
	/// an empty vector and frees nothing. The size passed to DeallocateElements is the full capacity,
	/// measured as end minus first, not the used size.
	/// </summary>
	internal unsafe static void VectorTidy(std.abb* _This)
	{
		uint first = *(uint*)_This;
		if (first != 0)
		{
			uint capacity = *(uint*)((byte*)_This + 2 * 4) - first;
			DeallocateElements((void*)first, capacity, 1u);
			*(int*)_This = 0;
			*(int*)((byte*)_This + 1 * 4) = 0;
			*(int*)((byte*)_This + 2 * 4) = 0;
		}
	}

	/// <summary>
	/// Only moves the last pointer back by _Count bytes. Nothing checks that _Count is no greater
	/// than the size or frees anything.
	/// </summary>
	internal unsafe static void VectorDropLast(std.abb* _This, uint _Count)
	{
		*(int*)((byte*)_This + 1 * 4) -= (int)_Count;
	}

	internal unsafe static void VectorDestroy(std.aih* _This)
	{
		VectorTidy(_This);
	}

	internal unsafe static std.ahc* IteratorValue(std.agr* _Left)
	{
		return (std.ahc*)(*(byte**)_Left + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorEqual(std.agu* _Left, std.agu* _Right)
	{
		return *(int*)_Left == *(int*)_Right;
	}

	/// <summary>
	/// Copies the head node pointer into the result iterator; the head marks the end of the list,
	/// so end never points at a real element.
	/// </summary>
	internal unsafe static std.agu* ListEnd(std.aii* _This, std.agu* _Result)
	{
		int head = *(int*)_This;
		*(int*)_Result = head;
		return _Result;
	}

	/// <summary>
	/// Sets the float at offset 0 to 0; the hasher and key-equality arguments carry no data and are
	/// not stored.
	/// </summary>
	internal unsafe static std.aij* ConstructHashTraits(std.aij* _This, std.agq _Hasharg, std.agp _Keyeqarg)
	{
		*(float*)_This = 0f;
		return _This;
	}

	internal unsafe static std.aik* ConstructAllocator(std.aik* _This)
	{
		return _This;
	}

	internal unsafe static void DeleterInvoke(std.aig* _This, AIRFile.Data* _Ptr)
	{
		delete(_Ptr, 4u);
	}

	internal unsafe static double** VectorEnd(std.iy* _This)
	{
		return (double**)((byte*)_This + 2 * 4);
	}

	internal unsafe static double** VectorLast(std.iy* _This)
	{
		return (double**)((byte*)_This + 1 * 4);
	}

	internal unsafe static double** VectorLastConst(std.iy* _This)
	{
		return (double**)((byte*)_This + 1 * 4);
	}

	internal unsafe static double** VectorFirst(std.iy* _This)
	{
		return (double**)_This;
	}

	internal unsafe static double** VectorFirstConst(std.iy* _This)
	{
		return (double**)_This;
	}

	internal unsafe static std.my* VectorAllocator(std.iy* _This)
	{
		return (std.my*)_This;
	}

	internal unsafe static std.iy* VectorConstruct(std.iy* _This)
	{
		*(int*)_This = 0;
		*(int*)((byte*)_This + 1 * 4) = 0;
		*(int*)((byte*)_This + 2 * 4) = 0;
		return _This;
	}

	/// <summary>
	/// Empty: no iterator tracking is kept, so invalidating a range needs no action.
	/// </summary>
	internal unsafe static void OrphanRange(std.fr* _This, double* _First, double* _Last)
	{
	}

	/// <summary>
	/// Capacity in elements is (end minus first) shifted right by 3, passed with element size 8.
	/// Example: a 64-byte buffer is freed as 8 elements of 8 bytes. The words are zeroed afterwards
	/// so a second tidy frees nothing.
	/// </summary>
	internal unsafe static void VectorTidy(std.fr* _This)
	{
		uint first = *(uint*)_This;
		if (first != 0)
		{
			uint count = (*(uint*)((byte*)_This + 2 * 4) - first) >> 3;
			DeallocateElements((void*)first, count, 8u);
			*(int*)_This = 0;
			*(int*)((byte*)_This + 1 * 4) = 0;
			*(int*)((byte*)_This + 2 * 4) = 0;
		}
	}

	/// <summary>
	/// Half-open test against the used range: a pointer equal to last, or lying between last and
	/// end, counts as outside.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool VectorInside(std.fr* _This, double* _Ptr)
	{
		uint last = *(uint*)((byte*)_This + 1 * 4);
		return (uint)_Ptr < last && *(uint*)_This <= (uint)_Ptr;
	}

	internal unsafe static AIRFile.TableEntry** VectorEnd(std.iz* _This)
	{
		return (AIRFile.TableEntry**)((byte*)_This + 2 * 4);
	}

	internal unsafe static AIRFile.TableEntry** VectorLast(std.iz* _This)
	{
		return (AIRFile.TableEntry**)((byte*)_This + 1 * 4);
	}

	internal unsafe static AIRFile.TableEntry** VectorLastConst(std.iz* _This)
	{
		return (AIRFile.TableEntry**)((byte*)_This + 1 * 4);
	}

	internal unsafe static AIRFile.TableEntry** VectorFirst(std.iz* _This)
	{
		return (AIRFile.TableEntry**)_This;
	}

	internal unsafe static AIRFile.TableEntry** VectorFirstConst(std.iz* _This)
	{
		return (AIRFile.TableEntry**)_This;
	}

	internal unsafe static std.nb* VectorAllocator(std.iz* _This)
	{
		return (std.nb*)_This;
	}

	internal unsafe static std.iz* VectorConstruct(std.iz* _This)
	{
		*(int*)_This = 0;
		*(int*)((byte*)_This + 1 * 4) = 0;
		*(int*)((byte*)_This + 2 * 4) = 0;
		return _This;
	}

	internal unsafe static void OrphanRange(std.fs* _This, AIRFile.TableEntry* _First, AIRFile.TableEntry* _Last)
	{
	}

	/// <summary>
	/// Same as the double tidy but with 16-byte entries: a 96-byte buffer is freed as count 6, size
	/// 16.
	/// </summary>
	internal unsafe static void VectorTidy(std.fs* _This)
	{
		uint first = *(uint*)_This;
		if (first != 0)
		{
			uint count = (*(uint*)((byte*)_This + 2 * 4) - first) >> 4;
			DeallocateElements((void*)first, count, 16u);
			*(int*)_This = 0;
			*(int*)((byte*)_This + 1 * 4) = 0;
			*(int*)((byte*)_This + 2 * 4) = 0;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool VectorInside(std.fs* _This, AIRFile.TableEntry* _Ptr)
	{
		uint last = *(uint*)((byte*)_This + 1 * 4);
		return (uint)_Ptr < last && *(uint*)_This <= (uint)_Ptr;
	}

	/// <summary>
	/// A node is a single 16-byte block freed with count 1; the pointer is read from the object's
	/// first word.
	/// </summary>
	internal unsafe static void DeallocateNode(std.ail* _This)
	{
		DeallocateElements(*(void**)_This, 1u, 16u);
	}

	internal unsafe static AIRFile.ahb** CompressedPairGetSecond(std.aim* _This)
	{
		return (AIRFile.ahb**)_This;
	}

	internal unsafe static std.ahu* CompressedPairGetFirst(std.aim* _This)
	{
		return (std.ahu*)_This;
	}

	internal unsafe static AIRFile.aha** CompressedPairGetSecond(std.ain* _This)
	{
		return (AIRFile.aha**)_This;
	}

	internal unsafe static std.ahw* CompressedPairGetFirst(std.ain* _This)
	{
		return (std.ahw*)_This;
	}

	internal unsafe static AIRFile.agz** CompressedPairGetSecond(std.aio* _This)
	{
		return (AIRFile.agz**)_This;
	}

	internal unsafe static std.ahy* CompressedPairGetFirst(std.aio* _This)
	{
		return (std.ahy*)_This;
	}

	internal unsafe static AIRFile.agy** CompressedPairGetSecond(std.aip* _This)
	{
		return (AIRFile.agy**)_This;
	}

	internal unsafe static std.aia* CompressedPairGetFirst(std.aip* _This)
	{
		return (std.aia*)_This;
	}

	internal unsafe static AIRFile.agx** CompressedPairGetSecond(std.aiq* _This)
	{
		return (AIRFile.agx**)_This;
	}

	internal unsafe static std.aic* CompressedPairGetFirst(std.aiq* _This)
	{
		return (std.aic*)_This;
	}

	internal unsafe static AIRFile.agw** CompressedPairGetSecond(std.air* _This)
	{
		return (AIRFile.agw**)_This;
	}

	internal unsafe static std.aie* CompressedPairGetFirst(std.air* _This)
	{
		return (std.aie*)_This;
	}

	internal unsafe static AIRFile.Data** CompressedPairGetSecond(std.ais* _This)
	{
		return (AIRFile.Data**)_This;
	}

	internal unsafe static std.aig* CompressedPairGetFirst(std.ais* _This)
	{
		return (std.aig*)_This;
	}

	internal unsafe static std.abe* VectorAllocator(std.abn* _This)
	{
		return (std.abe*)_This;
	}

	internal unsafe static void Deallocate(std.abe* _This, byte* _Ptr, uint _Count)
	{
		DeallocateElements(_Ptr, _Count, 1u);
	}

	internal unsafe static byte** VectorEnd(std.abg* _This)
	{
		return (byte**)((byte*)_This + 2 * 4);
	}

	internal unsafe static std.abo* GetCompressedPair(std.abg* _This)
	{
		return (std.abo*)_This;
	}

	internal unsafe static std.abo* GetCompressedPairConst(std.abg* _This)
	{
		return (std.abo*)_This;
	}

	internal unsafe static void VectorDestroy(std.abg* _This)
	{
	}

	/// <summary>
	/// Grows the capacity by half, clamped from below by the requested count. Capacity 10 gives 15;
	/// a request for 20 returns 20. If adding half would pass the maximum, grown becomes 0 and the
	/// requested count is returned.
	/// </summary>
	internal unsafe static uint CalculateGrowth(std.abb* _This, uint _Count)
	{
		uint capacity = (uint)(*(int*)((byte*)_This + 2 * 4) - *(int*)_This);
		uint half = capacity >> 1;
		uint grown;
		if (uint.MaxValue - half < capacity)
		{
			grown = 0u;
		}
		else
		{
			grown = half + capacity;
		}
		if (grown < _Count)
		{
			grown = _Count;
		}
		return grown;
	}

	/// <summary>
	/// Empty: bytes need no per-element teardown, so shrinking or freeing only touches the pointers
	/// and the buffer.
	/// </summary>
	internal unsafe static void DestroyRange(std.abb* _This, byte* _First, byte* _Last)
	{
	}

	internal unsafe static uint VectorMaxSize(std.abb* _This)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// Space left before a reallocation is needed, in bytes: end minus last.
	/// </summary>
	internal unsafe static uint VectorUnusedCapacity(std.abb* _This)
	{
		return (uint)(*(int*)((byte*)_This + 2 * 4) - *(int*)((byte*)_This + 1 * 4));
	}

	/// <summary>
	/// Elements are 4 bytes, so capacity is (end minus first) shifted right by 2: a 40-byte buffer
	/// is freed as count 10, size 4.
	/// </summary>
	internal unsafe static void VectorTidy(std.aih* _This)
	{
		uint first = *(uint*)_This;
		if (first != 0)
		{
			uint count = (*(uint*)((byte*)_This + 2 * 4) - first) >> 2;
			DeallocateElements((void*)first, count, 4u);
			*(int*)_This = 0;
			*(int*)((byte*)_This + 1 * 4) = 0;
			*(int*)((byte*)_This + 2 * 4) = 0;
		}
	}

	internal unsafe static std.aih* VectorConstruct(std.aih* _This, std.ait* _Al)
	{
		*(int*)_This = 0;
		*(int*)((byte*)_This + 1 * 4) = 0;
		*(int*)((byte*)_This + 2 * 4) = 0;
		return _This;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IteratorNotEqual(std.agr* _Left, std.agr* _Right)
	{
		return !(*(int*)_Left == *(int*)_Right);
	}

	/// <summary>
	/// Stores only the node pointer; the list pointer is not kept, so iterators from different
	/// lists cannot be told apart.
	/// </summary>
	internal unsafe static std.agu* ConstructIterator(std.agu* _This, std.aiv* _Pnode, std.aiw* _Plist)
	{
		*(std.aiv**)_This = _Pnode;
		return _This;
	}

	internal unsafe static std.ahc* NodeValue(std.aiv* _Pnode)
	{
		return (std.ahc*)((byte*)_Pnode + 8);
	}

	internal unsafe static std.aiv** CompressedPairGetSecond(std.aix* _This)
	{
		return (std.aiv**)_This;
	}

	internal unsafe static std.aiw* CompressedPairGetFirst(std.aix* _This)
	{
		return (std.aiw*)_This;
	}

	internal unsafe static void DeallocateNode(std.aix* _This)
	{
		DeallocateElements(*(void**)_This, 1u, 16u);
	}

	internal unsafe static void ListDestroy(std.aii* _This)
	{
		ListTidy(_This);
	}

	/// <summary>
	/// Clears both words before asking BuyHeadNode for the head node, so the list never holds an
	/// uninitialised head. The size word stays 0.
	/// </summary>
	internal unsafe static std.aii* ListConstruct(std.aii* _This, std.aik* _Al)
	{
		*(int*)_This = 0;
		*(int*)((byte*)_This + 1 * 4) = 0;
		*(int*)_This = (int)BuyHeadNode((std.aix*)_This, 0, 0);
		return _This;
	}

	internal unsafe static float* GetMaxLoadFactor(std.ahk* _This)
	{
		return (float*)_This;
	}

	/// <summary>
	/// FNV-1a over the token's first four bytes, unrolled, then ANDed with the word at byte offset
	/// 24. With that word at 7 the bucket falls in 0..7. Equal keys as judged by KeysDiffer hash to
	/// the same bucket.
	/// </summary>
	internal unsafe static uint HashBucket(std.ahk* _This, AIRFile.Token* _Keyval)
	{
		byte* key = (byte*)_Keyval;
		uint hash = (((key[0] ^ 2166136261u) * 16777619u ^ key[1]) * 16777619u ^ key[2]) * 16777619u ^ key[3];
		hash *= 16777619u;
		return *(uint*)((byte*)_This + 6 * 4) & hash;
	}

	/// <summary>
	/// Keys are compared as one 32-bit integer, the same four bytes HashBucket hashes; the traits
	/// argument is not used.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool KeysDiffer(std.aij* _Key1, AIRFile.Token* _Keyval1, AIRFile.Token* _Keyval2)
	{
		return !(*(int*)_Keyval1 == *(int*)_Keyval2);
	}

	internal unsafe static std.my* VectorAllocator(std.re* _This)
	{
		return (std.my*)_This;
	}

	internal unsafe static void Deallocate(std.my* _This, double* _Ptr, uint _Count)
	{
		DeallocateElements(_Ptr, _Count, 8u);
	}

	internal unsafe static std.na* GetCompressedPair(std.iy* _This)
	{
		return (std.na*)_This;
	}

	internal unsafe static std.na* GetCompressedPairConst(std.iy* _This)
	{
		return (std.na*)_This;
	}

	internal unsafe static void VectorDestroy(std.iy* _This)
	{
	}

	/// <summary>
	/// Same half-again growth counted in doubles. The overflow bound equals the value VectorMaxSize
	/// returns for this type. Capacity 4 with a request for 5 gives 6.
	/// </summary>
	internal unsafe static uint CalculateGrowth(std.fr* _This, uint _Count)
	{
		uint capacity = (uint)(*(int*)((byte*)_This + 2 * 4) - *(int*)_This >> 3);
		uint half = capacity >> 1;
		uint grown;
		if (536870911u - half < capacity)
		{
			grown = 0u;
		}
		else
		{
			grown = half + capacity;
		}
		if (grown < _Count)
		{
			grown = _Count;
		}
		return grown;
	}

	internal unsafe static void DestroyRange(std.fr* _This, double* _First, double* _Last)
	{
	}

	/// <summary>
	/// Largest element count for this double vector; CalculateGrowth uses the same bound.
	/// </summary>
	internal unsafe static uint VectorMaxSize(std.fr* _This)
	{
		return 536870911u;
	}

	/// <summary>
	/// Free slots, in elements: (end minus last) shifted right by 3.
	/// </summary>
	internal unsafe static uint VectorUnusedCapacity(std.fr* _This)
	{
		return (uint)(*(int*)((byte*)_This + 2 * 4) - *(int*)((byte*)_This + 1 * 4) >> 3);
	}

	internal unsafe static std.nb* VectorAllocator(std.rg* _This)
	{
		return (std.nb*)_This;
	}

	internal unsafe static void Deallocate(std.nb* _This, AIRFile.TableEntry* _Ptr, uint _Count)
	{
		DeallocateElements(_Ptr, _Count, 16u);
	}

	internal unsafe static std.nd* GetCompressedPair(std.iz* _This)
	{
		return (std.nd*)_This;
	}

	internal unsafe static std.nd* GetCompressedPairConst(std.iz* _This)
	{
		return (std.nd*)_This;
	}

	internal unsafe static void VectorDestroy(std.iz* _This)
	{
	}

	/// <summary>
	/// Half-again growth counted in 16-byte entries, bounded by the value VectorMaxSize returns for
	/// this type. Capacity 0 with a request for 1 gives 1.
	/// </summary>
	internal unsafe static uint CalculateGrowth(std.fs* _This, uint _Count)
	{
		uint capacity = (uint)(*(int*)((byte*)_This + 2 * 4) - *(int*)_This >> 4);
		uint half = capacity >> 1;
		uint grown;
		if (268435455u - half < capacity)
		{
			grown = 0u;
		}
		else
		{
			grown = half + capacity;
		}
		if (grown < _Count)
		{
			grown = _Count;
		}
		return grown;
	}

	internal unsafe static void DestroyRange(std.fs* _This, AIRFile.TableEntry* _First, AIRFile.TableEntry* _Last)
	{
	}

	internal unsafe static uint VectorMaxSize(std.fs* _This)
	{
		return 268435455u;
	}

	/// <summary>
	/// Free entry slots: (end minus last) shifted right by 4.
	/// </summary>
	internal unsafe static uint VectorUnusedCapacity(std.fs* _This)
	{
		return (uint)(*(int*)((byte*)_This + 2 * 4) - *(int*)((byte*)_This + 1 * 4) >> 4);
	}

	internal unsafe static std.abo* GetCompressedPair(std.abn* _This)
	{
		return (std.abo*)_This;
	}

	internal unsafe static std.abo* GetCompressedPairConst(std.abn* _This)
	{
		return (std.abo*)_This;
	}

	/// <summary>
	/// The byte allocator reports the full unsigned range as its maximum.
	/// </summary>
	internal unsafe static uint AllocatorMaxSize(std.abe* _This, std._Nil _Tag)
	{
		return uint.MaxValue;
	}

	/// <summary>
	/// Allocates _Count bytes with an element size of 1. Deallocate must pass the same count and
	/// size back to DeallocateElements.
	/// </summary>
	internal unsafe static byte* Allocate(std.abe* _This, uint _Count)
	{
		return (byte*)AllocateElements(_Count, 1u, true);
	}

	internal unsafe static byte** VectorEndConst(std.abg* _This)
	{
		return (byte**)((byte*)_This + 2 * 4);
	}

	internal unsafe static std.abe* VectorAllocatorConst(std.abg* _This)
	{
		return (std.abe*)_This;
	}

	/// <summary>
	/// Total buffer size in bytes, end minus first, which is also the amount VectorTidy passes when
	/// it frees.
	/// </summary>
	internal unsafe static uint VectorCapacity(std.abb* _This)
	{
		return (uint)(*(int*)((byte*)_This + 2 * 4) - *(int*)_This);
	}

	internal unsafe static void Deallocate(std.abp* _This, byte* _Ptr, uint _Count)
	{
		DeallocateElements(_Ptr, _Count, 1u);
	}

	/// <summary>
	/// Releases _Count four-byte elements; the count must match the one used to allocate.
	/// </summary>
	internal unsafe static void Deallocate(std.aiz* _This, std.agt* _Ptr, uint _Count)
	{
		DeallocateElements(_Ptr, _Count, 4u);
	}

	internal unsafe static std.agt** VectorEnd(std.ajb* _This)
	{
		return (std.agt**)((byte*)_This + 2 * 4);
	}

	internal unsafe static std.agt** VectorLast(std.ajb* _This)
	{
		return (std.agt**)((byte*)_This + 1 * 4);
	}

	internal unsafe static std.agt** VectorFirst(std.ajb* _This)
	{
		return (std.agt**)_This;
	}

	internal unsafe static std.aiz* VectorAllocator(std.ajb* _This)
	{
		return (std.aiz*)_This;
	}

	/// <summary>
	/// Empty: this vector's teardown is done elsewhere, so destroying the wrapper frees nothing.
	/// </summary>
	internal unsafe static void VectorDestroy(std.ajb* _This)
	{
	}
}
