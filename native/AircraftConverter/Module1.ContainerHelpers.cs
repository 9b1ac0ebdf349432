using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using std;

internal static partial class Module1
{
    [DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* destination, void* source, uint count);

    internal static unsafe void cnk(aih* p, agt* _First, agt* _Last)
    {
    }

    internal static unsafe aiw* cnn(ajc* p) => (aiw*)p;

    internal static unsafe bool cno(agr* p, agr* _Right) => *(int*)p == *(int*)_Right;

    internal static unsafe agr* cnp(agr* p, aiv* _Pnode, aiw* _Plist)
    {
    *(int*)p = (int)_Pnode;
    return p;
    }

    internal static unsafe aiv** cnq(aiv* _Pnode) => (aiv**)_Pnode;

    internal static unsafe aiv** dtx(aix* p) => (aiv**)p;

    internal static unsafe void cnr(aix* p, aiv* _Pnode) => bfm(_Pnode, 1U, 16U);

    /// <summary>
    /// Each bucket takes 8 bytes in the bucket array, whose base pointer is at offset 12 of the
    /// table. This returns the second 4-byte slot of the bucket, e.g. bucket 3 is the base plus 28.
    /// </summary>
    internal static unsafe agr* cnu(ahk* p, uint _Bucket) => (agr*)((int)(_Bucket * 8U) + *(int*)((nint)p + 12) + 4);

    /// <summary>
    /// The first 4-byte slot of the same 8-byte bucket, so bucket 3 is the base plus 24.
    /// </summary>
    internal static unsafe agr* cnv(ahk* p, uint _Bucket) => (agr*)((int)(_Bucket * 8U) + *(int*)((nint)p + 12));

    internal static unsafe agr* cnw(ahk* p, agr* s)
    {
        *(int*)s = *(int*)((nint)p + 4);
        return s;
    }

    internal static unsafe agt* cnw(ahk* p, agt* s)
    {
        *(int*)s = *(int*)((nint)p + 4);
        return s;
    }

    internal static unsafe float* cnx(aij* p) => (float*)p;

    internal static unsafe agp* cny(aij* p) => (agp*)p;

    internal static unsafe uint cme(aij* p, AIRFile.Token* _Keyval)
    {
    // 32-bit FNV-1a over the four bytes of the token: each byte is XORed into the running value,
    // which is then multiplied by the FNV prime 16777619, starting from the offset basis
    // 0x811C9DC5. Only the first four bytes are read, so tokens whose first four bytes match
    // always land in the same bucket.
    return ((((*(byte*)_Keyval ^ 0x811C9DC5U) * 16777619U ^ *(byte*)((nint)_Keyval + 1)) * 16777619U ^ *(byte*)((nint)_Keyval + 2)) * 16777619U ^ *(byte*)((nint)_Keyval + 3)) * 16777619U;
    }

    internal static unsafe bool cnz(agp* p, AIRFile.Token* _Left, AIRFile.Token* _Right) => *(int*)_Left == *(int*)_Right;

    internal static unsafe na* coa(re* p) => (na*)p;

    internal static unsafe na* dun(re* p) => (na*)p;

    /// <summary>
    /// Largest count of 8-byte doubles whose byte size still fits in 32 bits (0xFFFFFFFF / 8).
    /// </summary>
    internal static unsafe uint cob(my* p, _Nil tag) => 536870911U;

    internal static unsafe double* coc(my* p, uint _Count) => (double*)bfl(_Count, 8U, true);

    internal static unsafe double** dtf(iy* p) => (double**)((nint)p + 8);

    internal static unsafe my* dti(iy* p) => (my*)p;

    /// <summary>
    /// Capacity in doubles: the byte span from the first slot to the end of storage, shifted right
    /// by 3 for 8-byte elements.
    /// </summary>
    internal static unsafe uint cod(fr* p) => (uint)(*(int*)((nint)p + 8) - *(int*)p >> 3);

    internal static unsafe void coe(rf* p, double* _Ptr, uint _Count) => bfm(_Ptr, _Count, 8U);

    internal static unsafe nd* cof(rg* p) => (nd*)p;

    internal static unsafe nd* duo(rg* p) => (nd*)p;

    /// <summary>
    /// Largest count of 16-byte entries that fits the 32-bit byte range (0xFFFFFFFF / 16).
    /// </summary>
    internal static unsafe uint cog(nb* p, _Nil tag) => 268435455U;

    internal static unsafe AIRFile.TableEntry* coh(nb* p, uint _Count) => (AIRFile.TableEntry*)bfl(_Count, 16U, true);

    internal static unsafe AIRFile.TableEntry** dtj(iz* p) => (AIRFile.TableEntry**)((nint)p + 8);

    internal static unsafe nb* dtm(iz* p) => (nb*)p;

    /// <summary>
    /// Capacity in 16-byte table entries, so the shift is by 4.
    /// </summary>
    internal static unsafe uint coi(fs* p) => (uint)(*(int*)((nint)p + 8) - *(int*)p >> 4);

    internal static unsafe void coj(rh* p, AIRFile.TableEntry* _Ptr, uint _Count) => bfm(_Ptr, _Count, 16U);

    internal static unsafe abe* dtu(abn* p) => (abe*)p;

    /// <summary>
    /// For single bytes the limit is the full 32-bit range.
    /// </summary>
    internal static unsafe uint cok(abp* _Al) => 4294967295U;

    internal static unsafe byte* col(abp* p, uint _Count) => (byte*)bfl(_Count, 1U, true);

    internal static unsafe aiz* com(aje* p) => (aiz*)p;

    internal static unsafe ajf* con(ajb* p) => (ajf*)p;

    internal static unsafe void coq(aih* p) => *(int*)((nint)p + 4) = *(int*)p;

    internal static unsafe ajg* cor(aih* p, ajg* s, ags _Where, uint _Count, agt* _Val)
    {
    cpt(p, s, _Where, _Count, _Val);
    return s;
    }

    internal static unsafe agt* cos(aih* p, uint _Pos) => (agt*)((int)(_Pos * 4U) + *(int*)p);

    /// <summary>
    /// Largest count of 4-byte elements that fits the 32-bit byte range; the growth helper caps at
    /// the same limit.
    /// </summary>
    internal static unsafe uint cot(aih* p) => 1073741823U;

    internal static unsafe ajg* cou(aih* p, ajg* s)
    {
        *(int*)s = *(int*)p;
        return s;
    }

    /// <summary>
    /// This measures to offset 8, the end of storage, so it is the capacity in 4-byte elements;
    /// compare the size helper, which stops at offset 4.
    /// </summary>
    internal static unsafe uint cov(aih* p) => (uint)(*(int*)((nint)p + 8) - *(int*)p >> 2);

    internal static unsafe void cow(ait* p, agt* _Ptr, uint _Count) => bfm(_Ptr, _Count, 4U);

    internal static unsafe agv* cox(agv* p, aiv* _Pnode, aiw* _Plist)
    {
    *(int*)p = (int)_Pnode;
    return p;
    }

    internal static unsafe void coy(ajh* p, aiv* _Ptr, uint _Count) => bfm(_Ptr, _Count, 16U);

    internal static unsafe uint* coz(aix* p) => (uint*)((nint)p + 4);

    internal static unsafe aiw* dty(aix* p) => (aiw*)p;

    internal static unsafe ajh* cpa(aix* p) => (ajh*)p;

    internal static unsafe aiv** cpb(aiv* _Pnode) => (aiv**)((nint)_Pnode + 4);

    internal static unsafe aiv** cpc(aiv* _Pnode) => (aiv**)_Pnode;

    internal static unsafe void cpd(ail* p, aiv* _Pnode)
    {
        // Destroys the stored pair before freeing the 16-byte node; freeing first would leave the
        // owned value unreachable.
        czf((ahc*)((nint)_Pnode + 8), 0U);
        bfm(_Pnode, 1U, 16U);
    }

    internal static unsafe agr* cpe(aii* p, agr* s)
    {
        *(int*)s = *(int*)p;
        return s;
    }

    internal static unsafe agt* cpe(aii* p, agt* s)
    {
        *(int*)s = *(int*)p;
        return s;
    }

    internal static unsafe ajk* cpf(ajj* p) => (ajk*)p;

    internal static unsafe ajk* duu(ajj* p) => (ajk*)p;

    internal static unsafe uint cpg(ajl* p, AIRFile.Token* _Keyval)
    {
    // Same FNV-1a sequence as the hasher above; both must stay identical, or lookups through one
    // table view will search a different bucket than inserts through the other.
    return ((((*(byte*)_Keyval ^ 0x811C9DC5U) * 16777619U ^ *(byte*)((nint)_Keyval + 1)) * 16777619U ^ *(byte*)((nint)_Keyval + 2)) * 16777619U ^ *(byte*)((nint)_Keyval + 3)) * 16777619U;
    }

    internal static unsafe float* cph(ajk* p) => (float*)p;

    internal static unsafe agp* cpi(ajk* p) => (agp*)p;

    internal static unsafe agq* cpj(aij* p) => (agq*)p;

    internal static unsafe my* dua(re* p) => (my*)p;

    internal static unsafe uint cpk(rf* _Al) => 536870911U;

    internal static unsafe double* cpl(rf* p, uint _Count) => (double*)bfl(_Count, 8U, true);

    internal static unsafe nb* duc(rg* p) => (nb*)p;

    internal static unsafe uint cpm(rh* _Al) => 268435455U;

    internal static unsafe AIRFile.TableEntry* cpn(rh* p, uint _Count) => (AIRFile.TableEntry*)bfl(_Count, 16U, true);

    internal static unsafe uint cpo(abp* p) => 4294967295U;

    internal static unsafe ajf* cpp(aje* p) => (ajf*)p;

    internal static unsafe ajg* cpq(ajg* p, agt* _Parg, _Container_base0* _Pvector)
    {
        *(int*)p = (int)_Parg;
        return p;
    }

    internal static unsafe uint cpr(aiz* p, _Nil tag) => 1073741823U;

    internal static unsafe agt* cps(aiz* p, uint _Count) => (agt*)bfl(_Count, 4U, true);

    internal static unsafe agt** duf(ajb* p) => (agt**)((nint)p + 8);

    internal static unsafe agt** duh(ajb* p) => (agt**)p;

    internal static unsafe aiz* dui(ajb* p) => (aiz*)p;

    /// <summary>
    /// The element count uses the used end at offset 4, not the capacity end at offset 8, so this
    /// is the size, not the capacity.
    /// </summary>
    internal static unsafe uint cpu(aih* p) => (uint)(*(int*)((nint)p + 4) - *(int*)p >> 2);

    internal static unsafe void cpv(ajo* p, agt* _Ptr, uint _Count) => bfm(_Ptr, _Count, 4U);

    internal static unsafe aiw* duj(ajc* p) => (aiw*)p;

    internal static unsafe ajh* cpw(ajc* p) => (ajh*)p;

    internal static unsafe agt* cpx(agt* p, aiv* _Pnode, aiw* _Plist)
    {
      *(int*)p = (int)_Pnode;
      return p;
    }

    internal static unsafe aiv** cpy(aiv* _Pnode) => (aiv**)((nint)_Pnode + 4);

    internal static unsafe void cpz(ajp* p, aiv* _Ptr, uint _Count) => bfm(_Ptr, _Count, 16U);

    /// <summary>
    /// The node keeps two link pointers at offsets 0 and 4, then the stored pair from offset 8.
    /// </summary>
    internal static unsafe ahc* cqa(aiv* _Pnode) => (ahc*)((nint)_Pnode + 8);

    internal static unsafe agq* cqb(ajj* p) => (agq*)p;

    internal static unsafe uint cqc(rf* p) => 536870911U;

    internal static unsafe uint cqd(rh* p) => 268435455U;

    internal static unsafe aiz* dup(aje* p) => (aiz*)p;

    internal static unsafe ags* cqe(ags* p, agt* _Parg, _Container_base0* _Pvector)
    {
        *(int*)p = (int)_Parg;
        return p;
    }

    internal static unsafe uint cqg(ait* _Al) => 1073741823U;

    internal static unsafe agt** dug(ajb* p) => (agt**)((nint)p + 4);

    internal static unsafe ajf* duq(ajb* p) => (ajf*)p;

    internal static unsafe void cqh(aih* p, agt* _First, agt* _Last)
    {
    }

    internal static unsafe agt* cqi(aih* p, agt* _Ptr, uint _Count, agt* _Pval)
    {
    cm s = default(cm);
    cvv(_Ptr, _Count, _Pval, (aiz*)p, s);
    // Returns the slot just past the _Count filled elements, e.g. 3 elements after _Ptr give _Ptr
    // plus 12 bytes.
    return (agt*)((int)(_Count * 4U) + (nint)_Ptr);
    }

    internal static unsafe uint cqj(aih* p, uint _Count)
    {
    // The capacity is the byte distance from the first slot to the end of storage (offset 8),
    // divided by the 4-byte element size.
    uint oldsz = (uint)(*(int*)((nint)p + 8) - *(int*)p >> 2);
    uint amnt = oldsz >> 1;
    // Grows capacity by half of the current capacity, e.g. 10 becomes 15. If adding the half would
    // pass 1073741823 elements, the growth result is 0 and the requested count is used instead, so
    // the sum never wraps.
    uint maxsz = amnt > 1073741823U - oldsz ? 0U : oldsz + amnt;
    // Never returns less than the caller asked for; for a capacity of 0 the half is also 0, so the
    // requested count decides.
    return maxsz >= _Count ? maxsz : _Count;
    }

    /// <summary>
    /// Free slots: bytes between the used end (offset 4) and the end of storage (offset 8), divided
    /// by 4.
    /// </summary>
    internal static unsafe uint cqk(aih* p) => (uint)(*(int*)((nint)p + 8) - *(int*)((nint)p + 4) >> 2);

    internal static unsafe agt* cql(ait* p, uint _Count) => (agt*)bfl(_Count, 4U, true);

    internal static unsafe ajf* duw(aje* p) => (ajf*)p;

    internal static unsafe ajg* cqm(ajg* p, int _Off)
    {
      *(int*)p += _Off << 2;
      return p;
    }

    internal static unsafe agt* cqn(ajo* p, uint _Count) => (agt*)bfl(_Count, 4U, true);

    internal static unsafe ags* cqo(ags* p, int _Off)
    {
      *(int*)p += _Off << 2;
      return p;
    }

    internal static unsafe ahl* cqp(ahl* _Arg) => _Arg;

    internal static unsafe ahc* cqq(ahc* p, AIRFile.Token* _Val1, ahl* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    // Builds a key/value pair: a 4-byte token at offset 0 and an owned pointer at offset 4. The
    // source holder is zeroed before the pair takes the pointer, so exactly one owner holds it and
    // the moved-from holder frees nothing.
    nint t = (nint)p + 4;
    AIRFile.Data* s = (AIRFile.Data*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)t = (int)s;
    return p;
    }

    internal static unsafe ajr* cqr(ahk* p, ajr* s, ahc* _Val)
    {
        _Nil t = default(_Nil);
        cub(p, s, _Val, t);
        return s;
    }

    internal static unsafe ahj* cqs(ahj* _Arg) => _Arg;

    internal static unsafe ahc* cqt(ahc* p, AIRFile.Token* _Val1, ahj* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint t = (nint)p + 4;
    AIRFile.agw* s = (AIRFile.agw*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)t = (int)s;
    return p;
    }

    internal static unsafe ahi* cqu(ahi* _Arg) => _Arg;

    internal static unsafe ahc* cqv(ahc* p, AIRFile.Token* _Val1, ahi* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint t = (nint)p + 4;
    AIRFile.agx* s = (AIRFile.agx*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)t = (int)s;
    return p;
    }

    internal static unsafe ahh* cqw(ahh* _Arg) => _Arg;

    internal static unsafe ahc* cqx(ahc* p, AIRFile.Token* _Val1, ahh* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint t = (nint)p + 4;
    AIRFile.agy* s = (AIRFile.agy*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)t = (int)s;
    return p;
    }

    internal static unsafe ahg* cqy(ahg* _Arg) => _Arg;

    internal static unsafe ahc* cqz(ahc* p, AIRFile.Token* _Val1, ahg* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint t = (nint)p + 4;
    AIRFile.agz* s = (AIRFile.agz*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)t = (int)s;
    return p;
    }

    internal static unsafe ahf* cra(ahf* _Arg) => _Arg;

    internal static unsafe ahc* crb(ahc* p, AIRFile.Token* _Val1, ahf* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint t = (nint)p + 4;
    AIRFile.aha* s = (AIRFile.aha*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)t = (int)s;
    return p;
    }

    internal static unsafe ahe* crc(ahe* _Arg) => _Arg;

    internal static unsafe ahc* crd(ahc* p, AIRFile.Token* _Val1, ahe* _Val2)
    {
    *(int*)p = *(int*)_Val1;
    nint t = (nint)p + 4;
    AIRFile.ahb* s = (AIRFile.ahb*)(*(int*)_Val2);
    *(int*)_Val2 = 0;
    *(int*)t = (int)s;
    return p;
    }

    internal static unsafe aht* cre(aht* p, AIRFile.ahb* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe ahv* crf(ahv* p, AIRFile.aha* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe ahx* crg(ahx* p, AIRFile.agz* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe ahz* crh(ahz* p, AIRFile.agy* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe aib* cri(aib* p, AIRFile.agx* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe aid* crj(aid* p, AIRFile.agw* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe byte* crk(byte* _Ptr) => _Ptr;

    internal static unsafe aif* crm(aif* p, AIRFile.Data* _Ptr)
    {
    *(int*)p = (int)_Ptr;
    return p;
    }

    internal static unsafe double* crn(double* _Val) => _Val;

    internal static unsafe double* cro(double* _Ptr) => _Ptr;

    internal static unsafe void crp(my* p, double* _Ptr, double* s)
    {
        // A null destination is skipped, so nothing is written to it.
        if (_Ptr != null)
        *_Ptr = *s;
    }

    internal static unsafe void crq(my* p, double* _Ptr, double* s)
    {
        if (_Ptr != null)
        *_Ptr = *s;
    }

    internal static unsafe AIRFile.TableEntry* crr(AIRFile.TableEntry* _Val) => _Val;

    internal static unsafe AIRFile.TableEntry* crs(AIRFile.TableEntry* _Ptr) => _Ptr;

    internal static unsafe AIRFile.TableEntry* crv(AIRFile.TableEntry* _Val) => _Val;

    internal static unsafe AIRFile.TableEntry* crw(AIRFile.TableEntry* _Arg) => _Arg;

    internal static unsafe ahc* cry(ahc* _Val) => _Val;

    internal static unsafe AIRFile.agw* crz(AIRFile.agw* _Val) => _Val;

    internal static unsafe AIRFile.agx* csa(AIRFile.agx* _Val) => _Val;

    internal static unsafe AIRFile.agy* csb(AIRFile.agy* _Val) => _Val;

    internal static unsafe AIRFile.agz* csc(AIRFile.agz* _Val) => _Val;

    internal static unsafe AIRFile.aha* csd(AIRFile.aha* _Val) => _Val;

    internal static unsafe AIRFile.ahb* cse(AIRFile.ahb* _Val) => _Val;

    internal static unsafe abn* csf(abn* p, _Zero_then_variadic_args_t tag)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe AIRFile.Token* csg(ahc* _Val) => (AIRFile.Token*)_Val;

    internal static unsafe ait* csh(ait* p, aik* _Right) => p;

    internal static unsafe ajj* csi(ajj* p, _One_then_variadic_args_t tag, agq* _Val1, _One_then_variadic_args_t* s, agp* t, float* x)
    {
    _One_then_variadic_args_t copy = *s;
    *(float*)p = *x;
    return p;
    }

    internal static unsafe re* csj(re* p, _Zero_then_variadic_args_t tag)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe rg* csk(rg* p, _Zero_then_variadic_args_t tag)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe byte* csl(abb* p, byte* _First, byte* _Last, byte* _Ptr)
    {
    uint count = (uint)((int)_Last - (int)_First);
    // memmove rather than memcpy so overlapping source and destination ranges still copy
    // correctly. A count of zero copies nothing and returns _Ptr unchanged.
    memmove(_Ptr, _First, count);
    return (byte*)((int)count + (nint)_Ptr);
    }

    internal static unsafe void csm(byte* _First, byte* _Last, abe* _Al)
    {
    }

    internal static unsafe ajb* csn(ajb* p, ait* _Al)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe ail* cso(ail* p, aik* _Al)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)p = (int)cwr((aix*)p, 0U, 0);
    return p;
    }

    internal static unsafe double* csp(fr* p, double* _First, double* _Last, double* _Ptr)
    {
    uint numBytes = (uint)((int)_Last - (int)_First);
    // The byte count is the raw address difference, not an element count; the result points just
    // past the last double written.
    memmove(_Ptr, _First, numBytes);
    return (double*)((int)numBytes + (nint)_Ptr);
    }

    internal static unsafe void csq(double* _First, double* _Last, my* _Al)
    {
    }

    internal static unsafe AIRFile.TableEntry* csr(fs* p, AIRFile.TableEntry* _First, AIRFile.TableEntry* _Last, AIRFile.TableEntry* _Ptr) => czy(_First, _Last, _Ptr, (nb*)p, default(_General_ptr_iterator_tag), default(_Any_tag));

    internal static unsafe void css(AIRFile.TableEntry* _First, AIRFile.TableEntry* _Last, nb* _Al)
    {
    }

    internal static unsafe void cst(agt* _First, agt* _Last, aiz* _Al)
    {
    }

    internal static unsafe aiv** csu(aiv** _Val) => _Val;

    internal static unsafe void csv(ajh* p, aiv** _Ptr)
    {
    }

    internal static unsafe agt* csw(aih* p, agt* _First, agt* _Last, agt* _Ptr) => daa(_First, _Last, _Ptr, (aiz*)p, default(_General_ptr_iterator_tag), default(_Any_tag));

    internal static unsafe ahc* csx(ahc* _Val) => _Val;

    internal static unsafe void csy(ajh* p, ahc* _Ptr)
    {
        czf(_Ptr, 0U);
    }

    internal static unsafe agt* csz(agt* _Val) => _Val;

    internal static unsafe agt* cta(agt* _Val) => _Val;

    internal static unsafe agt* ctc(agt* _First, agt* _Last, agt* _Dest)
    {
    uint count = (uint)((int)_Last - (int)_First);
    // Copies backward into the range ending at _Dest and returns the new start of that range.
    // memmove is used because source and destination may overlap when elements shift right inside
    // one buffer.
    return (agt*)memmove((void*)((int)_Dest - (int)count), (void*)_First, count);
    }

    internal static unsafe uint ctd(int tag, ait* _Al) => 1073741823U;

    internal static unsafe void cte(agt* _First, uint _Count, agt* _Pval, aiz* _Al)
    {
        cm p = default(cm);
        cvv(_First, _Count, _Pval, _Al, p);
    }

    internal static unsafe abo* ctf(abo* p)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe abe* ctg(abe* p) => p;

    internal static unsafe uint cth(ait* p, _Nil tag) => 1073741823U;

    internal static unsafe ahl* chn(ahl* p, ahl* _Right)
    {
    // Ownership transfer: the pointer is read, the source is cleared, then the target is set. If
    // the source were not cleared, both holders would free the same object.
    AIRFile.Data* s = (AIRFile.Data*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)s;
    return p;
    }

    internal static unsafe na* cti(na* p)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe my* ctj(my* p) => p;

    internal static unsafe nd* ctk(nd* p)
    {
    *(int*)p = 0;
    *(int*)((nint)p + 4) = 0;
    *(int*)((nint)p + 8) = 0;
    return p;
    }

    internal static unsafe nb* ctl(nb* p) => p;

    internal static unsafe abp* ctm(abp* p) => p;

    internal static unsafe uint ctn(ajo* _Al) => 1073741823U;

    internal static unsafe AIRFile.Data* cto(ahl* p)
    {
        // Releases ownership: the caller gets the raw pointer and must free it, since the holder
        // is left null.
        int v = *(int*)p;
        *(int*)p = 0;
        return (AIRFile.Data*)v;
    }

    internal static unsafe rf* ctp(rf* p) => p;

    internal static unsafe rh* ctq(rh* p) => p;

    internal static unsafe AIRFile.Data** dtb(aif* p) => (AIRFile.Data**)p;

    internal static unsafe uint ctr(ajo* p) => 1073741823U;

    internal static unsafe AIRFile.Data** dtt(ais* p) => (AIRFile.Data**)p;

    internal static unsafe ahl* cts(ahl* p, ahj* _Right)
    {
    AIRFile.agw* s = (AIRFile.agw*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)s;
    return p;
    }

    internal static unsafe ahl* ctt(ahl* p, ahi* _Right)
    {
    AIRFile.agx* s = (AIRFile.agx*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)s;
    return p;
    }

    internal static unsafe ahl* ctu(ahl* p, ahh* _Right)
    {
    AIRFile.agy* s = (AIRFile.agy*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)s;
    return p;
    }

    internal static unsafe ahl* ctv(ahl* p, ahg* _Right)
    {
    AIRFile.agz* s = (AIRFile.agz*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)s;
    return p;
    }

    internal static unsafe ahl* ctw(ahl* p, ahf* _Right)
    {
    AIRFile.aha* s = (AIRFile.aha*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)s;
    return p;
    }

    internal static unsafe ahl* ctx(ahl* p, ahe* _Right)
    {
    AIRFile.ahb* s = (AIRFile.ahb*)(*(int*)_Right);
    *(int*)_Right = 0;
    *(int*)p = (int)s;
    return p;
    }

    internal static unsafe AIRFile.Token* cty(AIRFile.Token* _Arg) => _Arg;

    internal static unsafe ahl* ctz(ahl* _Arg) => _Arg;

    internal static unsafe ahc* cua(ahc* _Arg) => _Arg;

    internal static unsafe ahj* cuc(ahj* _Arg) => _Arg;

    internal static unsafe ahi* cud(ahi* _Arg) => _Arg;

    internal static unsafe ahh* cue(ahh* _Arg) => _Arg;

    internal static unsafe ahg* cuf(ahg* _Arg) => _Arg;

    internal static unsafe ahf* cug(ahf* _Arg) => _Arg;

    internal static unsafe ahe* cuh(ahe* _Arg) => _Arg;

    internal static unsafe aim* cui(aim* p, _Zero_then_variadic_args_t tag, AIRFile.ahb** s)
    {
    *(int*)p = *(int*)s;
    return p;
    }

    internal static unsafe ain* cuj(ain* p, _Zero_then_variadic_args_t tag, AIRFile.aha** s)
    {
    *(int*)p = *(int*)s;
    return p;
    }

    internal static unsafe aio* cuk(aio* p, _Zero_then_variadic_args_t tag, AIRFile.agz** s)
    {
    *(int*)p = *(int*)s;
    return p;
    }

    internal static unsafe aip* cul(aip* p, _Zero_then_variadic_args_t tag, AIRFile.agy** s)
    {
    *(int*)p = *(int*)s;
    return p;
    }

    internal static unsafe aiq* cum(aiq* p, _Zero_then_variadic_args_t tag, AIRFile.agx** s)
    {
    *(int*)p = *(int*)s;
    return p;
    }

    internal static unsafe air* cun(air* p, _Zero_then_variadic_args_t tag, AIRFile.agw** s)
    {
    *(int*)p = *(int*)s;
    return p;
    }

    internal static unsafe ais* cup(ais* p, _Zero_then_variadic_args_t tag, AIRFile.Data** s)
    {
    *(int*)p = *(int*)s;
    return p;
    }

    internal static unsafe double* cuq(double* _Arg) => _Arg;

    internal static unsafe void cur(rf* _Al, double* _Ptr, double* p)
    {
        if (_Ptr != null)
       *_Ptr = *p;
    }

    internal static unsafe double* cus(double* _Arg) => _Arg;

    internal static unsafe void cut(rf* _Al, double* _Ptr, double* p)
    {
        if (_Ptr != null)
        *_Ptr = *p;
    }

    internal static unsafe AIRFile.TableEntry* cuu(AIRFile.TableEntry* _Arg) => _Arg;

    internal static unsafe AIRFile.TableEntry* cuw(AIRFile.TableEntry* _Arg) => _Arg;

    internal static unsafe aik* cuz(aik* _Arg) => _Arg;

    internal static unsafe ajo* cva(ajo* p, aik* _Al)
    {
        return p;
    }

    internal static unsafe agq* cvb(agq* _Arg) => _Arg;

    internal static unsafe agp* cvc(agp* _Arg) => _Arg;

    internal static unsafe ajk* cvd(ajk* p, _One_then_variadic_args_t tag, agp* _Val1, float* s)
    {
    *(float*)p = *s;
    return p;
    }

    internal static unsafe byte* cve(byte* _First, byte* _Last, byte* _Dest, abe* _Al)
    {
    uint count = (uint)((int)_Last - (int)_First);
    memmove(_Dest, _First, count);
    return (byte*)((int)count + (nint)_Dest);
    }

    internal static unsafe void cvf(byte* _First, byte* _Last, abe* _Al, cn tag)
    {
    }

    internal static unsafe ait* cvg(ait* _Arg) => _Arg;
}
