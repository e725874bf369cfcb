/*
 * Low-level helpers work directly on the raw memory of native containers through fixed byte
 * offsets. They cover keyed maps (insert-or-replace and clearing), growable arrays (append, grow,
 * resize and destroy), and a binary tree whose empty links point to a shared sentinel node. The
 * arrays share one layout: offset 0 holds the data pointer, 4 the element count, 8 the capacity
 * and 12 the grow-by step. Append, resize and append-range all rely on a grow step that keeps the
 * old buffer when allocation fails. Smaller helpers do overflow-checked arithmetic, read managed
 * objects back from GCHandle values, trim trailing whitespace and map memmove_s results to codes
 * passed to afg.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Web.Script.Serialization;
using ClientSocketServices;
using SocketServices;

internal partial class Module1 {
    /// <summary>
    /// Inserts or replaces the value for key. bka looks the key up first, so a key that is already
    /// present is never inserted a second time. The returned pair pointer doubles as the position.
    /// </summary>
    internal static unsafe __POSITION* bgx(ATL.gs* r, char* key, DoorsNetClient.CReader* value)
    {
        ATL.gr.CPair* pair = (ATL.gr.CPair*) bka((ATL.gr*) r, key);
        __POSITION* result;
        if (pair == null)
        {
            // The key is absent, so bjz adds a new pair and its result becomes the returned
            // position.
            result = (__POSITION*) bjz((ATL.gr*) r, key, value);
        }
        else
        {
            // The stored value sits 8 bytes into the pair, after the pair's leading fields.
            DoorsNetClient.CReader* storedValue = (DoorsNetClient.CReader*) ((byte*) pair + 8);
            // Assigning a value to itself is skipped, so amu never reads from the same object it
            // writes to.
            if (storedValue != value)
            {
                amu(storedValue, value, true, true, true);
            }
            result = (__POSITION*) pair;
        }
        return result;
    }

    /// <summary>
    /// Empties the map and returns it to its starting bin count. The field at offset 20 holds that
    /// starting count and the field at offset 0 holds the current one. bkc runs only when the two
    /// differ, and it is given the current count before that count is overwritten at the end.
    /// </summary>
    internal static unsafe void bgy(ATL.gt* r)
    {
        byte* map = (byte*) r;
        uint hashTableSize = (uint) *(int*) map;
        if ((int) hashTableSize != *(int*) (map + 20))
        {
            bkc(r, hashTableSize);
        }
        *(int*) (map + 4) = 0;
        // Node blocks form a singly linked list from offset 12, and the first word of each block
        // points to the next one. The next pointer is read before the block is freed, because the
        // block's memory cannot be read afterwards.
        ATL.CAtlPlex* block = (ATL.CAtlPlex*) *(int*) (map + 12);
        while (block != null)
        {
            ATL.CAtlPlex* nextBlock = (ATL.CAtlPlex*) *(int*) block;
            free((void*) block);
            block = nextBlock;
        }
        *(int*) (map + 12) = 0;
        *(int*) (map + 8) = 0;
        *(int*) map = *(int*) (map + 20);
    }

    /// <summary>
    /// Follows the same insert-or-replace steps as bgx, but for CCardHolder values, using bkg to
    /// look up, bkf to insert and ano to assign onto the stored value at offset 8.
    /// </summary>
    internal static unsafe __POSITION* bgz(ATL.gu* r, char* key, DoorsNetClient.CCardHolder* value)
    {
        ATL.gt.CPair* pair = (ATL.gt.CPair*) bkg((ATL.gt*) r, key);
        __POSITION* result;
        if (pair == null)
        {
            result = (__POSITION*) bkf((ATL.gt*) r, key, value);
        }
        else
        {
            DoorsNetClient.CCardHolder* storedValue = (DoorsNetClient.CCardHolder*) ((byte*) pair + 8);
            if (storedValue != value)
            {
                ano(storedValue, value, true);
            }
            result = (__POSITION*) pair;
        }
        return result;
    }

    /// <summary>
    /// Appends a copy of element and returns its index, which is the element count before the
    /// append. Capacity is grown to count + 1 only when count has reached the capacity at offset 8.
    /// Elements are 112 bytes apart, so index 3 lands at byte 336 of the buffer.
    /// </summary>
    internal static unsafe uint bha(ATL.gv* r, DoorsNetClient.CCardHolder* element)
    {
        int* sizeField = (int*) ((byte*) r + 4);
        uint index = (uint) *sizeField;
        if (index >= (uint) *(int*) ((byte*) r + 8))
        {
            // When bkj reports failure, afg is called with a code. The same code follows every
            // failed growth in this file.
            bool grown = bkj(r, index + 1u);
            if (!grown)
            {
                afg(-2147024882);
            }
        }
        int dataAddress = *(int*) r;
        DoorsNetClient.CCardHolder* slot = (DoorsNetClient.CCardHolder*) ((byte*) dataAddress + index * 112u);
        bool constructed = false;
        try
        {
            // The slot is constructed in place from element by anl. A null slot skips construction
            // but still counts as done.
            if (slot != null)
            {
                anl(slot, element);
            }
            constructed = true;
        }
        finally
        {
            // Runs only when anl did not complete, so the slot is handed to delete before the
            // exception continues.
            if (!constructed)
            {
                delete((void*) slot, (std.nothrow_t*) slot);
            }
        }
        *sizeField = *sizeField + 1;
        // The count at offset 4 is bumped only after construction succeeds, so a failed copy never
        // leaves an unconstructed element counted.
        return index;
    }

    /// <summary>
    /// Destroys every counted CCardHolder by stepping through the buffer 112 bytes at a time, then
    /// frees the buffer. The data pointer and count are left as they are, and an array with no
    /// buffer is left untouched.
    /// </summary>
    internal static unsafe void bhb(ATL.gv* r)
    {
        int dataAddress = *(int*) r;
        if (dataAddress != 0)
        {
            uint count = (uint) *(int*) ((byte*) r + 4);
            DoorsNetClient.CCardHolder* item = (DoorsNetClient.CCardHolder*) dataAddress;
            if (0u < count)
            {
                uint remaining = count;
                do
                {
                    anm(item);
                    item = (DoorsNetClient.CCardHolder*) ((byte*) item + 112);
                    remaining = remaining - 1u;
                }
                while (remaining > 0u);
            }
            free((void*) *(int*) r);
        }
    }

    /// <summary>
    /// Performs the same reset as bgy for another map type, calling bkl when the current bin count
    /// differs from the starting count at offset 20.
    /// </summary>
    internal static unsafe void bhc(ATL.gw* r)
    {
        byte* map = (byte*) r;
        uint hashTableSize = (uint) *(int*) map;
        if ((int) hashTableSize != *(int*) (map + 20))
        {
            bkl(r, hashTableSize);
        }
        *(int*) (map + 4) = 0;
        ATL.CAtlPlex* block = (ATL.CAtlPlex*) *(int*) (map + 12);
        while (block != null)
        {
            ATL.CAtlPlex* nextBlock = (ATL.CAtlPlex*) *(int*) block;
            free((void*) block);
            block = nextBlock;
        }
        *(int*) (map + 12) = 0;
        *(int*) (map + 8) = 0;
        *(int*) map = *(int*) (map + 20);
    }

    /// <summary>
    /// Follows the same append steps as bha for CCardHolderPhoto elements, 48 bytes apart, growing
    /// with bkr and copy-constructing with ang.
    /// </summary>
    internal static unsafe uint bhd(ATL.gy* r, DoorsNetClient.CCardHolderPhoto* element)
    {
        int* sizeField = (int*) ((byte*) r + 4);
        uint index = (uint) *sizeField;
        if (index >= (uint) *(int*) ((byte*) r + 8))
        {
            bool grown = bkr(r, index + 1u);
            if (!grown)
            {
                afg(-2147024882);
            }
        }
        int dataAddress = *(int*) r;
        DoorsNetClient.CCardHolderPhoto* slot = (DoorsNetClient.CCardHolderPhoto*) ((byte*) dataAddress + index * 48u);
        bool constructed = false;
        try
        {
            if (slot != null)
            {
                ang(slot, element);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) slot, (std.nothrow_t*) slot);
            }
        }
        *sizeField = *sizeField + 1;
        return index;
    }

    /// <summary>
    /// Destroys each CCardHolderPhoto with anh in 48-byte steps, then frees the buffer, doing
    /// nothing when there is no buffer.
    /// </summary>
    internal static unsafe void bhe(ATL.gy* r)
    {
        int dataAddress = *(int*) r;
        if (dataAddress != 0)
        {
            uint count = (uint) *(int*) ((byte*) r + 4);
            DoorsNetClient.CCardHolderPhoto* item = (DoorsNetClient.CCardHolderPhoto*) dataAddress;
            if (0u < count)
            {
                uint remaining = count;
                do
                {
                    anh(item);
                    item = (DoorsNetClient.CCardHolderPhoto*) ((byte*) item + 48);
                    remaining = remaining - 1u;
                }
                while (remaining > 0u);
            }
            free((void*) *(int*) r);
        }
    }

    /// <summary>
    /// Performs the same map reset as bgy, calling bkt when the bin count has changed.
    /// </summary>
    internal static unsafe void bhf(ATL.gz* r)
    {
        byte* map = (byte*) r;
        uint hashTableSize = (uint) *(int*) map;
        if ((int) hashTableSize != *(int*) (map + 20))
        {
            bkt(r, hashTableSize);
        }
        *(int*) (map + 4) = 0;
        ATL.CAtlPlex* block = (ATL.CAtlPlex*) *(int*) (map + 12);
        while (block != null)
        {
            ATL.CAtlPlex* nextBlock = (ATL.CAtlPlex*) *(int*) block;
            free((void*) block);
            block = nextBlock;
        }
        *(int*) (map + 12) = 0;
        *(int*) (map + 8) = 0;
        *(int*) map = *(int*) (map + 20);
    }

    /// <summary>
    /// Inserts or replaces for an integer key, looked up with bkx and inserted with bkw. The stored
    /// value starts 4 bytes into the pair here, not 8.
    /// </summary>
    internal static unsafe __POSITION* bhg(ATL.ha* r, int key, std.dg* value)
    {
        ATL.gz.CPair* pair = (ATL.gz.CPair*) bkx((ATL.gz*) r, key);
        __POSITION* result;
        if (pair == null)
        {
            result = (__POSITION*) bkw((ATL.gz*) r, key, value);
        }
        else
        {
            // On replace, the ints at offsets 8 and 4 of the value are copied directly, and the
            // part at offset 0 is assigned through bbg.
            std.dg* storedValue = (std.dg*) ((byte*) pair + 4);
            *(int*) ((byte*) storedValue + 8) = *(int*) ((byte*) value + 8);
            *(int*) ((byte*) storedValue + 4) = *(int*) ((byte*) value + 4);
            bbg((ATL.en*) storedValue, (ATL.en*) value);
            result = (__POSITION*) pair;
        }
        return result;
    }

    /// <summary>
    /// Follows the same append steps as bha for 12-byte CEventDescription elements, growing with
    /// bla and copy-constructing with aon.
    /// </summary>
    internal static unsafe uint bhi(ATL.hb* r, DoorsNetClient.CEventDescription* element)
    {
        int* sizeField = (int*) ((byte*) r + 4);
        uint index = (uint) *sizeField;
        if (index >= (uint) *(int*) ((byte*) r + 8))
        {
            bool grown = bla(r, index + 1u);
            if (!grown)
            {
                afg(-2147024882);
            }
        }
        int dataAddress = *(int*) r;
        DoorsNetClient.CEventDescription* slot = (DoorsNetClient.CEventDescription*) ((byte*) dataAddress + index * 12u);
        bool constructed = false;
        try
        {
            if (slot != null)
            {
                aon(slot, element);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) slot, (std.nothrow_t*) slot);
            }
        }
        *sizeField = *sizeField + 1;
        return index;
    }

    /// <summary>
    /// Appends every element of aSrc and returns the index where the copies start. For example,
    /// with 4 elements in r and 3 in aSrc, bjk gives 7, and the copies go to byte 48 onward, which
    /// is index 4.
    /// </summary>
    internal static unsafe uint bhj(ATL.hb* r, ATL.hb* aSrc)
    {
        uint startIndex = (uint) *(int*) ((byte*) r + 4);
        // bjk adds the two counts with an overflow check, so a sum past uint.MaxValue leads to afg
        // rather than wrapping.
        uint newSize = bjk(startIndex, (uint) *(int*) ((byte*) aSrc + 4));
        // The -1 passed to bkz is the same value bjh treats as "keep the current grow-by".
        if (!bkz(r, newSize, -1))
        {
            afg(-2147024882);
        }
        int destinationAddress = *(int*) r;
        int sourceAddress = *(int*) aSrc;
        // Elements are copied one at a time by bip, which assigns each field rather than copying
        // raw bytes.
        bip((DoorsNetClient.CEventDescription*) ((byte*) destinationAddress + startIndex * 12u), (DoorsNetClient.CEventDescription*) sourceAddress, (uint) *(int*) ((byte*) aSrc + 4));
        return startIndex;
    }

    /// <summary>
    /// Follows the same append steps as bha for 96-byte CReportMessage elements, growing with blg
    /// and copy-constructing with anr.
    /// </summary>
    internal static unsafe uint bht(ATL.hg* r, DoorsNetClient.CReportMessage* element)
    {
        int* sizeField = (int*) ((byte*) r + 4);
        uint index = (uint) *sizeField;
        if (index >= (uint) *(int*) ((byte*) r + 8))
        {
            bool grown = blg(r, index + 1u);
            if (!grown)
            {
                afg(-2147024882);
            }
        }
        int dataAddress = *(int*) r;
        DoorsNetClient.CReportMessage* slot = (DoorsNetClient.CReportMessage*) ((byte*) dataAddress + index * 96u);
        bool constructed = false;
        try
        {
            if (slot != null)
            {
                anr(slot, element);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*) slot, (std.nothrow_t*) slot);
            }
        }
        *sizeField = *sizeField + 1;
        return index;
    }

    /// <summary>
    /// Destroys each CReportMessage with atx in 96-byte steps, then frees the buffer, skipping all
    /// of it when no buffer exists.
    /// </summary>
    internal static unsafe void bhu(ATL.hg* r)
    {
        int dataAddress = *(int*) r;
        if (dataAddress != 0)
        {
            uint count = (uint) *(int*) ((byte*) r + 4);
            DoorsNetClient.CReportMessage* item = (DoorsNetClient.CReportMessage*) dataAddress;
            if (0u < count)
            {
                uint remaining = count;
                do
                {
                    atx(item);
                    item = (DoorsNetClient.CReportMessage*) ((byte*) item + 96);
                    remaining = remaining - 1u;
                }
                while (remaining > 0u);
            }
            free((void*) *(int*) r);
        }
    }

    /// <summary>
    /// Sets up the six 4-byte fields of a fresh map. All of them start at zero except field 4,
    /// which takes nBlockSize, and r is returned so the call can be chained.
    /// </summary>
    internal static unsafe ATL.hi* bhx(ATL.hi* r, uint nBlockSize)
    {
        int* fields = (int*) r;
        fields[0] = 0;
        fields[1] = 0;
        fields[2] = 0;
        fields[3] = 0;
        fields[4] = (int) nBlockSize;
        fields[5] = 0;
        return r;
    }

    /// <summary>
    /// Inserts or replaces a std.ec value, with blp looking up and blo inserting. On replace, bbg
    /// assigns the part at offset 0 before the int at offset 4 is copied.
    /// </summary>
    internal static unsafe __POSITION* bhy(ATL.hi* r, char* key, std.ec* value)
    {
        ATL.hj.CPair* pair = (ATL.hj.CPair*) blp((ATL.hj*) r, key);
        __POSITION* result;
        if (pair == null)
        {
            result = (__POSITION*) blo((ATL.hj*) r, key, value);
        }
        else
        {
            std.ec* storedValue = (std.ec*) ((byte*) pair + 4);
            bbg((ATL.en*) storedValue, (ATL.en*) value);
            *(int*) ((byte*) storedValue + 4) = *(int*) ((byte*) value + 4);
            result = (__POSITION*) pair;
        }
        return result;
    }

    /// <summary>
    /// Reports whether a request carried no exception message. A null request, or an exception
    /// while reading the property, also counts as true. It returns false only when ExceptionMessage
    /// is non-null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bia(RemoteRequest pObject)
    {
        if ((object) pObject != null)
        {
            try
            {
                return pObject.ExceptionMessage == null;
            }
            catch (Exception)
            {
            }
        }
        return true;
    }

    /// <summary>
    /// Multiplies in 64 bits so the true product can be checked before narrowing. For example,
    /// 65536 × 65536 = 4294967296 exceeds uint.MaxValue, so afg is called and 0 is returned.
    /// </summary>
    internal static uint bib(uint tLeft, uint tRight)
    {
        ulong product = unchecked((ulong) tLeft)*unchecked((ulong) tRight);
        uint result = default(uint);
        if (product <= 4294967295u)
        {
            result = unchecked((uint) product);
        }
        else
        {
            afg(-2147024362);
        }
        return result;
    }

    /// <summary>
    /// Adds two ints only when int.MaxValue - tLeft still leaves room for tRight. For example,
    /// tLeft 2147483000 leaves 647, so tRight 1000 goes to afg and the result stays 0.
    /// </summary>
    internal static int bic(int tLeft, int tRight)
    {
        int result = default(int);
        if ((long) (int.MaxValue - tLeft) >= (long) tRight)
        {
            result = tLeft + tRight;
        }
        else
        {
            afg(-2147024362);
        }
        return result;
    }

    internal static unsafe void bif(void* A_0, char** A_1)
    {
    }

    /// <summary>
    /// Clears the VARIANT held 8 bytes into the request context.
    /// </summary>
    internal static unsafe void bik(Helper.CRequestContext* r)
    {
        VariantClear((tagVARIANT*) (unchecked((nint) r) + 8L));
    }

    /// <summary>
    /// Copies Array into r. Self-assignment is skipped, so bjt never clears r before bgr reads from
    /// it. r is returned for chaining.
    /// </summary>
    internal static unsafe cv* bim(cv* r, cv* Array)
    {
        if (r != Array)
        {
            bjt((ATL.gq*) r, 0u, -1);
            bgr((ATL.gq*) r, (ATL.gq*) Array);
        }
        return r;
    }

    /// <summary>
    /// Moves nElements items of 40 bytes each, so 3 items are 120 bytes. The byte count is also
    /// passed as the destination size.
    /// </summary>
    internal static unsafe void bin(Helper.CRequestItem* pDest, Helper.CRequestItem* pSrc, uint nElements)
    {
        uint byteCount = unchecked(nElements*40u);
        int errorCode = memmove_s((void*) pDest, byteCount, (void*) pSrc, byteCount);
        // A result of 0 or 80 returns without calling afg.
        if (errorCode == 0 || errorCode == 80)
        {
            return;
        }
        // The result codes are checked in order: 12 is handled first with its own afg code, then
        // 12, 22 or 34 with a second code, and any other code reaches the final afg call.
        if (errorCode == 12)
        {
            afg(-2147024882);
        }
        if (errorCode == 12 || errorCode == 22 || errorCode == 34)
        {
            afg(-2147024809);
        }
        afg(-2147467259);
    }

    /// <summary>
    /// Reads a GCHandle value stored at r and returns its target cast to JavaScriptSerializer. The
    /// cast throws if the target is another type.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe JavaScriptSerializer bio(cx* r)
    {
        IntPtr handleValue = new IntPtr(*(int*) r);
        GCHandle gcHandle = (GCHandle) handleValue;
        return (JavaScriptSerializer) gcHandle.Target;
    }

    /// <summary>
    /// Copies nElements 12-byte CEventDescription items in order, front to back. Items whose source
    /// and destination addresses are equal are skipped.
    /// </summary>
    internal static unsafe void bip(DoorsNetClient.CEventDescription* pDest, DoorsNetClient.CEventDescription* pSrc, uint nElements)
    {
        if (0u < nElements)
        {
            byte* source = (byte*) pSrc;
            byte* destination = (byte*) pDest;
            uint remaining = nElements;
            do
            {
                // For each item, the first two ints are copied raw and the part at offset 8 is
                // assigned through bbg.
                if (destination != source)
                {
                    *(int*) destination = *(int*) source;
                    *(int*) (destination + 4) = *(int*) (source + 4);
                    bbg((ATL.en*) (destination + 8), (ATL.en*) (source + 8));
                }
                source = source + 12;
                destination = destination + 12;
                remaining = remaining - 1u;
            }
            while (remaining > 0u);
        }
    }

    /// <summary>
    /// Recovers the ClientAppServer behind the GCHandle value stored at r.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ClientAppServer bir(dl* r)
    {
        IntPtr handleValue = new IntPtr(*(int*) r);
        GCHandle gcHandle = (GCHandle) handleValue;
        return (ClientAppServer) gcHandle.Target;
    }

    /// <summary>
    /// Recovers the RemoteRequest behind the GCHandle value stored at r.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe RemoteRequest biu(cu* r)
    {
        IntPtr handleValue = new IntPtr(*(int*) r);
        GCHandle gcHandle = (GCHandle) handleValue;
        return (RemoteRequest) gcHandle.Target;
    }

    /// <summary>
    /// Locates trailing whitespace in the string at r and passes the length of the text before it
    /// to bda. For example, "ab  " yields 2, and an all-whitespace string yields 0.
    /// </summary>
    internal static unsafe ATL.av* bbb(ATL.av* r)
    {
        int textAddress = *(int*) r;
        char* start = (char*) textAddress;
        char* current = start;
        char* trailingSpace = null;
        if (*current != '\0')
        {
            do
            {
                char character = *current;
                // Only the start of the current whitespace run is kept, and a non-space character
                // clears it. This way only a run that reaches the end survives the loop.
                if (iswspace(character) != 0)
                {
                    if (trailingSpace == null)
                    {
                        trailingSpace = current;
                    }
                }
                else
                {
                    trailingSpace = null;
                }
                current++;
            }
            while (*current != '\0');
            // When there is no trailing whitespace, or the string is empty, bda is never called.
            if (trailingSpace != null)
            {
                bda((ATL.en*) r, (int) (trailingSpace - start));
            }
        }
        return r;
    }

    /// <summary>
    /// Ensures room for nNewSize 4-byte elements and returns false when allocation fails. When the
    /// capacity is already large enough, nothing changes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool biy(ATL.cl* r, uint nNewSize)
    {
        byte* array = (byte*) r;
        uint allocSize = (uint) *(int*) (array + 8);
        if (nNewSize > allocSize)
        {
            int oldData = *(int*) array;
            if (oldData == 0)
            {
                // With no buffer yet, the capacity becomes the larger of grow-by and nNewSize.
                uint growBy = (uint) *(int*) (array + 12);
                uint newAllocSize = growBy <= nNewSize ? nNewSize : growBy;
                // The pointer is stored before the null check, so a failed calloc leaves the array
                // empty with its capacity unchanged.
                void* newData = calloc(newAllocSize, 4u);
                *(int*) array = (int) newData;
                if (newData == null)
                {
                    return false;
                }
                *(int*) (array + 8) = (int) newAllocSize;
            }
            else
            {
                uint growBy = (uint) *(int*) (array + 12);
                // A grow-by of zero means growing by half the capacity, or by the exact shortfall
                // when that is larger. For example, capacity 10 and nNewSize 11 give growBy 5 and
                // a new capacity of 15.
                if (growBy == 0u)
                {
                    uint half = allocSize >> 1;
                    uint shortfall = nNewSize - allocSize;
                    growBy = shortfall <= half ? half : shortfall;
                }
                uint grownSize = growBy + allocSize;
                uint newAllocSize = nNewSize >= grownSize ? nNewSize : grownSize;
                ATL.av* newData = (ATL.av*) calloc(newAllocSize, 4u);
                // On failure the old buffer, count and capacity are left intact.
                if (newData == null)
                {
                    return false;
                }
                // The counted elements are moved into the new buffer by blx before the old one is
                // freed.
                blx(newData, (ATL.av*) oldData, (uint) *(int*) (array + 4));
                free((void*) *(int*) array);
                *(int*) array = (int) newData;
                *(int*) (array + 8) = (int) newAllocSize;
            }
        }
        return true;
    }

    /// <summary>
    /// Follows the same growth rules as biy for 12-byte CEventEntry elements, moved by bma.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool biz(ATL.gj* r, uint nNewSize)
    {
        byte* array = (byte*) r;
        uint allocSize = (uint) *(int*) (array + 8);
        if (nNewSize > allocSize)
        {
            int oldData = *(int*) array;
            if (oldData == 0)
            {
                uint growBy = (uint) *(int*) (array + 12);
                uint newAllocSize = growBy <= nNewSize ? nNewSize : growBy;
                void* newData = calloc(newAllocSize, 12u);
                *(int*) array = (int) newData;
                if (newData == null)
                {
                    return false;
                }
                *(int*) (array + 8) = (int) newAllocSize;
            }
            else
            {
                uint growBy = (uint) *(int*) (array + 12);
                if (growBy == 0u)
                {
                    uint half = allocSize >> 1;
                    uint shortfall = nNewSize - allocSize;
                    growBy = shortfall <= half ? half : shortfall;
                }
                uint grownSize = growBy + allocSize;
                uint newAllocSize = nNewSize >= grownSize ? nNewSize : grownSize;
                ThreadHelper.CWaitObject.CEventEntry* newData = (ThreadHelper.CWaitObject.CEventEntry*) calloc(newAllocSize, 12u);
                if (newData == null)
                {
                    return false;
                }
                bma(newData, (ThreadHelper.CWaitObject.CEventEntry*) oldData, (uint) *(int*) (array + 4));
                free((void*) *(int*) array);
                *(int*) array = (int) newData;
                *(int*) (array + 8) = (int) newAllocSize;
            }
        }
        return true;
    }

    /// <summary>
    /// Stores the three load thresholds as floats at offsets 12, 16 and 20, then calls bmx.
    /// </summary>
    internal static unsafe void bjc(ATL.gk* r, float fOptimalLoad, float fLoThreshold, float fHiThreshold, [MarshalAs(UnmanagedType.U1)] bool bRehashNow)
    {
        byte* map = (byte*) r;
        *(float*) (map + 12) = fOptimalLoad;
        *(float*) (map + 16) = fLoThreshold;
        *(float*) (map + 20) = fHiThreshold;
        bmx(r);
        if (bRehashNow)
        {
            uint binCount = (uint) *(int*) (map + 4);
            // A rehash happens only when bRehashNow is set and the bin count at offset 4 lies
            // above the value at offset 24 or below the value at offset 28. bms picks the new
            // count and bmr applies it.
            if (binCount > (uint) *(int*) (map + 24) || binCount < (uint) *(int*) (map + 28))
            {
                bmr(r, bms(r, binCount));
            }
        }
    }

    /// <summary>
    /// Follows the same growth rules as biy for 4-byte pointer elements, moved by blz.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bje(ATL.cn* r, uint nNewSize)
    {
        byte* array = (byte*) r;
        uint allocSize = (uint) *(int*) (array + 8);
        if (nNewSize > allocSize)
        {
            int oldData = *(int*) array;
            if (oldData == 0)
            {
                uint growBy = (uint) *(int*) (array + 12);
                uint newAllocSize = growBy <= nNewSize ? nNewSize : growBy;
                void* newData = calloc(newAllocSize, 4u);
                *(int*) array = (int) newData;
                if (newData == null)
                {
                    return false;
                }
                *(int*) (array + 8) = (int) newAllocSize;
            }
            else
            {
                uint growBy = (uint) *(int*) (array + 12);
                if (growBy == 0u)
                {
                    uint half = allocSize >> 1;
                    uint shortfall = nNewSize - allocSize;
                    growBy = shortfall <= half ? half : shortfall;
                }
                uint grownSize = growBy + allocSize;
                uint newAllocSize = nNewSize >= grownSize ? nNewSize : grownSize;
                void** newData = (void**) calloc(newAllocSize, 4u);
                if (newData == null)
                {
                    return false;
                }
                blz(newData, (void**) oldData, (uint) *(int*) (array + 4));
                free((void*) *(int*) array);
                *(int*) array = (int) newData;
                *(int*) (array + 8) = (int) newAllocSize;
            }
        }
        return true;
    }

    /// <summary>
    /// Sets the element count of a 96-byte CReader array. A nGrowBy of -1 keeps the stored grow-by.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bjh(ATL.gm* r, uint nNewSize, int nGrowBy)
    {
        byte* array = (byte*) r;
        if (nGrowBy != -1)
        {
            *(int*) (array + 12) = nGrowBy;
        }
        // A size of zero destroys every element with amq, frees the buffer and zeroes the data
        // pointer, count and capacity.
        if (nNewSize == 0u)
        {
            int dataAddress = *(int*) array;
            if (dataAddress != 0)
            {
                uint count = (uint) *(int*) (array + 4);
                DoorsNetClient.CReader* item = (DoorsNetClient.CReader*) dataAddress;
                if (0u < count)
                {
                    uint remaining = count;
                    do
                    {
                        amq(item);
                        item = (DoorsNetClient.CReader*) ((byte*) item + 96);
                        remaining = remaining - 1u;
                    }
                    while (remaining > 0u);
                }
                free((void*) *(int*) array);
                *(int*) array = 0;
            }
            *(int*) (array + 4) = 0;
            *(int*) (array + 8) = 0;
        }
        else if (nNewSize <= (uint) *(int*) (array + 8))
        {
            uint currentSize = (uint) *(int*) (array + 4);
            if (nNewSize > currentSize)
            {
                int dataAddress = *(int*) array;
                bmy((DoorsNetClient.CReader*) ((byte*) dataAddress + currentSize * 96u), nNewSize - currentSize);
            }
            else if (currentSize > nNewSize)
            {
                uint removedCount = currentSize - nNewSize;
                int dataAddress = *(int*) array;
                DoorsNetClient.CReader* item = (DoorsNetClient.CReader*) ((byte*) dataAddress + nNewSize * 96u);
                if (0u < removedCount)
                {
                    uint remaining = removedCount;
                    do
                    {
                        amq(item);
                        item = (DoorsNetClient.CReader*) ((byte*) item + 96);
                        remaining = remaining - 1u;
                    }
                    while (remaining > 0u);
                }
            }
            *(int*) (array + 4) = (int) nNewSize;
        }
        else
        {
            // Past capacity, bji grows the buffer first, and a failed growth returns false with
            // the count unchanged.
            if (!bji(r, nNewSize))
            {
                return false;
            }
            uint currentSize = (uint) *(int*) (array + 4);
            int dataAddress = *(int*) array;
            bmy((DoorsNetClient.CReader*) ((byte*) dataAddress + currentSize * 96u), nNewSize - currentSize);
            *(int*) (array + 4) = (int) nNewSize;
        }
        return true;
    }

    /// <summary>
    /// Follows the same growth rules as biy for 96-byte CReader elements, moved by bmb.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bji(ATL.gm* r, uint nNewSize)
    {
        byte* array = (byte*) r;
        uint allocSize = (uint) *(int*) (array + 8);
        if (nNewSize > allocSize)
        {
            int oldData = *(int*) array;
            if (oldData == 0)
            {
                uint growBy = (uint) *(int*) (array + 12);
                uint newAllocSize = growBy <= nNewSize ? nNewSize : growBy;
                void* newData = calloc(newAllocSize, 96u);
                *(int*) array = (int) newData;
                if (newData == null)
                {
                    return false;
                }
                *(int*) (array + 8) = (int) newAllocSize;
            }
            else
            {
                uint growBy = (uint) *(int*) (array + 12);
                if (growBy == 0u)
                {
                    uint half = allocSize >> 1;
                    uint shortfall = nNewSize - allocSize;
                    growBy = shortfall <= half ? half : shortfall;
                }
                uint grownSize = growBy + allocSize;
                uint newAllocSize = nNewSize >= grownSize ? nNewSize : grownSize;
                DoorsNetClient.CReader* newData = (DoorsNetClient.CReader*) calloc(newAllocSize, 96u);
                if (newData == null)
                {
                    return false;
                }
                bmb(newData, (DoorsNetClient.CReader*) oldData, (uint) *(int*) (array + 4));
                free((void*) *(int*) array);
                *(int*) array = (int) newData;
                *(int*) (array + 8) = (int) newAllocSize;
            }
        }
        return true;
    }

    /// <summary>
    /// Calls amq on each of nElements CReader items in 96-byte steps. Zero elements does nothing.
    /// </summary>
    internal static unsafe void bjj(DoorsNetClient.CReader* pElements, uint nElements)
    {
        if (0u < nElements)
        {
            uint remaining = nElements;
            DoorsNetClient.CReader* item = pElements;
            do
            {
                amq(item);
                item = (DoorsNetClient.CReader*) ((byte*) item + 96);
                remaining = unchecked(remaining - 1u);
            }
            while (remaining > 0u);
        }
    }

    /// <summary>
    /// Adds two uints only if uint.MaxValue - tLeft leaves room for tRight. For example, tLeft
    /// 4294967000 leaves 295, so tRight 300 goes to afg and 0 is returned.
    /// </summary>
    internal static uint bjk(uint tLeft, uint tRight)
    {
        uint result = default(uint);
        if ((ulong) unchecked(uint.MaxValue - tLeft) >= (ulong) tRight)
        {
            result = unchecked(tLeft + tRight);
        }
        else
        {
            afg(-2147024362);
        }
        return result;
    }

    /// <summary>
    /// Follows the same growth rules as biy for 36-byte CController elements, moved by bmc.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bjl(ATL.gn* r, uint nNewSize)
    {
        byte* array = (byte*) r;
        uint allocSize = (uint) *(int*) (array + 8);
        if (nNewSize > allocSize)
        {
            int oldData = *(int*) array;
            if (oldData == 0)
            {
                uint growBy = (uint) *(int*) (array + 12);
                uint newAllocSize = growBy <= nNewSize ? nNewSize : growBy;
                void* newData = calloc(newAllocSize, 36u);
                *(int*) array = (int) newData;
                if (newData == null)
                {
                    return false;
                }
                *(int*) (array + 8) = (int) newAllocSize;
            }
            else
            {
                uint growBy = (uint) *(int*) (array + 12);
                if (growBy == 0u)
                {
                    uint half = allocSize >> 1;
                    uint shortfall = nNewSize - allocSize;
                    growBy = shortfall <= half ? half : shortfall;
                }
                uint grownSize = growBy + allocSize;
                uint newAllocSize = nNewSize >= grownSize ? nNewSize : grownSize;
                DoorsNetClient.CController* newData = (DoorsNetClient.CController*) calloc(newAllocSize, 36u);
                if (newData == null)
                {
                    return false;
                }
                bmc(newData, (DoorsNetClient.CController*) oldData, (uint) *(int*) (array + 4));
                free((void*) *(int*) array);
                *(int*) array = (int) newData;
                *(int*) (array + 8) = (int) newAllocSize;
            }
        }
        return true;
    }

    /// <summary>
    /// Releases a subtree in post-order: the left child at offset 24 first, then the right at
    /// offset 28, then the node itself through bmz. The sentinel at offset 20 of r ends the
    /// recursion, and the recursion depth equals the subtree height.
    /// </summary>
    internal static unsafe void bjn(ATL.go* r, ATL.go.CNode* pNode)
    {
        int nilAddress = *(int*) ((byte*) r + 20);
        if ((nint) pNode != nilAddress)
        {
            bjn(r, (ATL.go.CNode*) *(int*) ((byte*) pNode + 24));
            bjn(r, (ATL.go.CNode*) *(int*) ((byte*) pNode + 28));
            bmz(r, pNode);
        }
    }

    /// <summary>
    /// Returns the leftmost node under pNode by following left links until the next one is the
    /// sentinel. A null or sentinel start returns null.
    /// </summary>
    internal static unsafe ATL.go.CNode* bjo(ATL.go* r, ATL.go.CNode* pNode)
    {
        if (pNode != null)
        {
            int nilAddress = *(int*) ((byte*) r + 20);
            if ((nint) pNode != nilAddress)
            {
                ATL.go.CNode* node = pNode;
                for (;;)
                {
                    int leftAddress = *(int*) ((byte*) node + 24);
                    if (leftAddress == nilAddress)
                    {
                        break;
                    }
                    node = (ATL.go.CNode*) leftAddress;
                }
                return node;
            }
        }
        return null;
    }

    /// <summary>
    /// Calls bgp first, then frees the sentinel whose address is read afterwards from offset 20,
    /// skipping the free when that address is zero.
    /// </summary>
    internal static unsafe void bjs(ATL.go* r)
    {
        bgp(r);
        int nilAddress = *(int*) ((byte*) r + 20);
        if (nilAddress != 0)
        {
            free((void*) nilAddress);
        }
    }
}
