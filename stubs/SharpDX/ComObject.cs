// Stand-in for SharpDX (Direct2D/DirectWrite/WIC): the reference-counted object base, native pointers, errors and data pointers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SharpDX
{
    /// <summary>
    /// Unlike SharpDX's IUnknown, this interface has no QueryInterface; it imitates only the
    /// reference counting.
    /// </summary>
    public interface IUnknown
    {
        int AddReference();

        int Release();
    }

    /// <summary>
    /// Keeps the objects behind native pointers: each object gets one pointer (a GC handle) and a
    /// reference count; when the count reaches zero the object is released (and disposed when it
    /// is disposable).
    /// </summary>
    internal static class NativeObjects
    {
        private class Entry
        {
            public object Target;
            public GCHandle Handle;
            public int References;
        }

        private static readonly Dictionary<IntPtr, Entry> Entries = new Dictionary<IntPtr, Entry>();

        /// <summary>
        /// The pointer handed out is a GCHandle value for a managed object, not the address of a
        /// native COM object as in SharpDX, so it means nothing to native code.
        /// </summary>
        public static IntPtr Register(object target)
        {
            lock (Entries)
            {
                var handle = GCHandle.Alloc(target);
                var pointer = GCHandle.ToIntPtr(handle);
                Entries.Add(pointer, new Entry { Target = target, Handle = handle, References = 1 });
                return pointer;
            }
        }

        public static object Get(IntPtr pointer)
        {
            lock (Entries)
            {
                Entry entry;
                if (pointer == IntPtr.Zero || !Entries.TryGetValue(pointer, out entry))
                    throw new SharpDXException(CommonResults.InvalidPointer);
                return entry.Target;
            }
        }

        public static int AddReference(IntPtr pointer)
        {
            lock (Entries)
            {
                Entry entry;
                if (!Entries.TryGetValue(pointer, out entry))
                    throw new SharpDXException(CommonResults.InvalidPointer);
                return ++entry.References;
            }
        }

        public static int Release(IntPtr pointer)
        {
            Entry released;
            lock (Entries)
            {
                Entry entry;
                if (!Entries.TryGetValue(pointer, out entry))
                    return 0;
                if (--entry.References > 0)
                    return entry.References;
                Entries.Remove(pointer);
                entry.Handle.Free();
                released = entry;
            }

            var disposable = released.Target as IDisposable;
            if (disposable != null)
                disposable.Dispose();
            return 0;
        }
    }

    /// <summary>
    /// Base of the wrappers. A wrapper made by a constructor owns one reference to a new object;
    /// a wrapper made from a pointer takes none (call AddReference to keep the object beyond it).
    /// Dispose releases the wrapper's reference.
    /// </summary>
    public class ComObject : IUnknown, IDisposable
    {
        private IntPtr _nativePointer;

        public ComObject(IntPtr nativePointer)
        {
            _nativePointer = nativePointer;
        }

        internal ComObject(object native)
        {
            _nativePointer = NativeObjects.Register(native);
        }

        public IntPtr NativePointer
        {
            get { return _nativePointer; }
        }

        internal object NativeObject
        {
            get
            {
                if (_nativePointer == IntPtr.Zero)
                    throw new ObjectDisposedException(GetType().Name);
                return NativeObjects.Get(_nativePointer);
            }
        }

        internal T NativeAs<T>() where T : class
        {
            var native = NativeObject as T;
            if (native == null)
                throw new SharpDXException(CommonResults.NoInterface);
            return native;
        }

        public int AddReference()
        {
            return NativeObjects.AddReference(_nativePointer);
        }

        public int Release()
        {
            return NativeObjects.Release(_nativePointer);
        }

        public void Dispose()
        {
            var pointer = _nativePointer;
            if (pointer == IntPtr.Zero)
                return;
            _nativePointer = IntPtr.Zero;
            NativeObjects.Release(pointer);
        }
    }

    public static class Configuration
    {
        /// <summary>
        /// Nothing in this stub reads the flag, while in SharpDX it turns on tracking of created
        /// ComObjects.
        /// </summary>
        public static bool EnableObjectTracking;
    }

    public struct ResultDescriptor : IEquatable<ResultDescriptor>
    {
        public ResultDescriptor(int code, string apiCode, string description)
            : this()
        {
            Code = code;
            ApiCode = apiCode;
            Description = description;
        }

        public int Code { get; private set; }

        public string ApiCode { get; private set; }

        public string Description { get; private set; }

        public bool Equals(ResultDescriptor other)
        {
            return Code == other.Code;
        }

        public override bool Equals(object obj)
        {
            return obj is ResultDescriptor && Equals((ResultDescriptor)obj);
        }

        public override int GetHashCode()
        {
            return Code;
        }

        public static bool operator ==(ResultDescriptor a, ResultDescriptor b)
        {
            return a.Code == b.Code;
        }

        public static bool operator !=(ResultDescriptor a, ResultDescriptor b)
        {
            return a.Code != b.Code;
        }

        public override string ToString()
        {
            // The module is always written as SharpDX here, while SharpDX's descriptor names the
            // module that defined the result.
            return string.Format("HRESULT: [0x{0:X}], Module: [SharpDX], ApiCode: [{1}], Message: {2}", Code, ApiCode, Description);
        }
    }

    internal static class CommonResults
    {
        public static readonly ResultDescriptor InvalidPointer =
            new ResultDescriptor(unchecked((int)0x80004003), "E_POINTER", "Invalid pointer");

        public static readonly ResultDescriptor NoInterface =
            new ResultDescriptor(unchecked((int)0x80004002), "E_NOINTERFACE", "No such interface supported");

        public static readonly ResultDescriptor InvalidArgument =
            new ResultDescriptor(unchecked((int)0x80070057), "E_INVALIDARG", "The parameter is incorrect");
    }

    public class SharpDXException : Exception
    {
        public SharpDXException(ResultDescriptor descriptor)
            : base(descriptor.ToString())
        {
            Descriptor = descriptor;
            HResult = descriptor.Code;
        }

        public ResultDescriptor Descriptor { get; private set; }
    }

    public struct DataPointer
    {
        public DataPointer(IntPtr pointer, int size)
        {
            Pointer = pointer;
            Size = size;
        }

        public IntPtr Pointer;

        public int Size;
    }

    public class DataRectangle
    {
        public DataRectangle(IntPtr dataPointer, int pitch)
        {
            DataPointer = dataPointer;
            Pitch = pitch;
        }

        public IntPtr DataPointer { get; set; }

        public int Pitch { get; set; }
    }
}
