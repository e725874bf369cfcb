// Stand-in for SharpDX (Direct2D/DirectWrite/WIC): the imaging factory, decoder, format converter and bitmaps, decoding with System.Drawing.
using System;
using System.Drawing.Imaging;
using System.IO;

namespace SharpDX.WIC
{
    public enum DecodeOptions
    {
        CacheOnDemand = 0,
        CacheOnLoad = 1
    }

    public enum BitmapCreateCacheOption
    {
        NoCache = 0,
        CacheOnDemand = 1,
        CacheOnLoad = 2
    }

    [Flags]
    public enum BitmapLockFlags
    {
        Read = 1,
        Write = 2
    }

    public static class PixelFormat
    {
        /// <summary>32 bits per pixel, bytes in blue, green, red, alpha order, color premultiplied by alpha.</summary>
        public static readonly Guid Format32bppPBGRA = new Guid("6fddc324-4e03-4bfe-b185-3d77768dc910");

        /// <summary>
        /// This stub knows only 32-bit premultiplied BGRA and throws for any other format, whereas
        /// WIC reports the bits per pixel of its other formats as well.
        /// </summary>
        public static int GetBitsPerPixel(Guid pixelFormat)
        {
            if (pixelFormat == Format32bppPBGRA)
                return 32;
            throw new SharpDXException(CommonResults.InvalidArgument);
        }
    }

    public class ImagingFactory : ComObject
    {
        internal class Native
        {
        }

        /// <summary>
        /// No native WIC factory is created here; the factory holds an empty placeholder, and the
        /// classes that take it ignore it.
        /// </summary>
        public ImagingFactory()
            : base(new Native())
        {
        }

        public ImagingFactory(IntPtr nativePointer)
            : base(nativePointer)
        {
        }
    }

    /// <summary>The pixels of an imaging bitmap source: a GDI+ bitmap in 32-bit premultiplied BGRA.</summary>
    internal class Pixels : IDisposable
    {
        public System.Drawing.Bitmap Image;

        public static Pixels CopyOf(System.Drawing.Image image)
        {
            var copy = new System.Drawing.Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (var g = System.Drawing.Graphics.FromImage(copy))
            {
                g.Clear(System.Drawing.Color.Transparent);
                g.DrawImage(image, new System.Drawing.Rectangle(0, 0, image.Width, image.Height));
            }
            return new Pixels { Image = copy };
        }

        public void Dispose()
        {
            if (Image != null)
                Image.Dispose();
        }
    }

    public class BitmapSource : ComObject
    {
        public BitmapSource(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        internal BitmapSource(object native)
            : base(native)
        {
        }

        internal System.Drawing.Bitmap GdiImage
        {
            get
            {
                var pixels = NativeAs<Pixels>();
                if (pixels.Image == null)
                    throw new SharpDXException(Direct2D1.ResultCode.WrongState);
                return pixels.Image;
            }
        }
    }

    public class BitmapFrameDecode : BitmapSource
    {
        public BitmapFrameDecode(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        internal BitmapFrameDecode(Pixels pixels)
            : base(pixels)
        {
        }
    }

    /// <summary>Decodes an image file (any format System.Drawing reads); the file is read once, at creation.</summary>
    public class BitmapDecoder : ComObject
    {
        internal class Native : IDisposable
        {
            public System.Drawing.Image Image;

            public void Dispose()
            {
                Image.Dispose();
            }
        }

        public BitmapDecoder(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        /// <summary>
        /// The factory and the metadata option are ignored here. The whole file is read at once and
        /// decoded by System.Drawing, so only formats System.Drawing reads will load, whereas WIC
        /// picks one of its installed codecs.
        /// </summary>
        public BitmapDecoder(ImagingFactory factory, string filename, DecodeOptions metadataOptions)
            : base(Load(filename))
        {
        }

        private static Native Load(string filename)
        {
            var bytes = File.ReadAllBytes(filename);
            return new Native { Image = System.Drawing.Image.FromStream(new MemoryStream(bytes)) };
        }

        /// <summary>The frame's pixels; frames past the first are read along the image's first frame dimension.</summary>
        public BitmapFrameDecode GetFrame(int index)
        {
            var image = NativeAs<Native>().Image;
            lock (image)
            {
                if (index != 0)
                {
                    var dimension = new FrameDimension(image.FrameDimensionsList[0]);
                    if (index < 0 || index >= image.GetFrameCount(dimension))
                        throw new SharpDXException(CommonResults.InvalidArgument);
                    image.SelectActiveFrame(dimension, index);
                }
                return new BitmapFrameDecode(Pixels.CopyOf(image));
            }
        }
    }

    /// <summary>Converts a source to another pixel format; 32-bit premultiplied BGRA is the one supported.</summary>
    public class FormatConverter : BitmapSource
    {
        public FormatConverter(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        public FormatConverter(ImagingFactory factory)
            : base(new Pixels())
        {
        }

        public void Initialize(BitmapSource source, Guid destinationFormat)
        {
            if (destinationFormat != WIC.PixelFormat.Format32bppPBGRA)
                throw new SharpDXException(CommonResults.InvalidArgument);
            var pixels = NativeAs<Pixels>();
            if (pixels.Image != null)
                throw new SharpDXException(Direct2D1.ResultCode.WrongState);
            pixels.Image = Pixels.CopyOf(source.GdiImage).Image;
        }
    }

    public class Bitmap : BitmapSource
    {
        public Bitmap(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        /// <summary>A bitmap holding a copy of the source's pixels.</summary>
        public Bitmap(ImagingFactory factory, BitmapSource bitmapSource, BitmapCreateCacheOption option)
            : base(Pixels.CopyOf(bitmapSource.GdiImage))
        {
        }

        /// <summary>A blank (transparent) bitmap of the given size.</summary>
        public Bitmap(ImagingFactory factory, int width, int height, Guid pixelFormat, BitmapCreateCacheOption option)
            : base(CreateBlank(width, height, pixelFormat))
        {
        }

        private static Pixels CreateBlank(int width, int height, Guid pixelFormat)
        {
            if (pixelFormat != WIC.PixelFormat.Format32bppPBGRA || width <= 0 || height <= 0)
                throw new SharpDXException(CommonResults.InvalidArgument);
            return new Pixels { Image = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb) };
        }

        /// <summary>Gives access to the pixels until the lock is disposed.</summary>
        public BitmapLock Lock(BitmapLockFlags flags)
        {
            var image = GdiImage;
            var mode = flags.HasFlag(BitmapLockFlags.Write)
                ? (flags.HasFlag(BitmapLockFlags.Read) ? ImageLockMode.ReadWrite : ImageLockMode.WriteOnly)
                : ImageLockMode.ReadOnly;
            if (mode == ImageLockMode.WriteOnly)
                mode = ImageLockMode.ReadWrite;
            var data = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height), mode,
                System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            return new BitmapLock(new BitmapLock.Native { Image = image, Data = data });
        }
    }

    public class BitmapLock : ComObject
    {
        internal class Native : IDisposable
        {
            public System.Drawing.Bitmap Image;
            public BitmapData Data;

            public void Dispose()
            {
                Image.UnlockBits(Data);
            }
        }

        public BitmapLock(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        internal BitmapLock(Native native)
            : base(native)
        {
        }

        public Size2 Size
        {
            get
            {
                var data = NativeAs<Native>().Data;
                return new Size2(data.Width, data.Height);
            }
        }

        public int Stride
        {
            get { return NativeAs<Native>().Data.Stride; }
        }

        public Guid PixelFormat
        {
            // A fixed value: this stub always presents locked pixels as 32-bit premultiplied BGRA,
            // while WIC reports the locked bitmap's own format.
            get { return WIC.PixelFormat.Format32bppPBGRA; }
        }

        public DataRectangle Data
        {
            get
            {
                var data = NativeAs<Native>().Data;
                return new DataRectangle(data.Scan0, data.Stride);
            }
        }
    }
}
