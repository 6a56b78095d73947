/*
 * Wraps a GDI+ image handle in a WPF Image control and loads it from a path, a stream or a Uri.
 * Each load validates the decoded image before keeping its handle. Raw bytes are copied only when
 * the raw format matches one of two format ids and the image has more than one frame along the
 * time dimension. Otherwise Source falls back to a BitmapImage built from Uri. Animation
 * subscribes OnFrameChanged to EventDispatcher, and each tick queues UpdateFrame on the control's
 * Dispatcher, which renders the image through an HBITMAP into Source. Uri changes reload,
 * visibility changes pause or resume, Loaded loads once and Unloaded disposes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;

namespace App
{
    public sealed partial class AnimatedImage : Image, IDisposable
    {
        /// <summary>
        /// LoadFrameBytes compares the decoded raw format against this id and the next one, and
        /// images of any other format only get a static Source.
        /// </summary>
        private static readonly Guid PrimaryFormatId;
        private static readonly Guid SecondaryFormatId;
        /// <summary>
        /// Stays zero until a load succeeds, because SetNativeHandle refuses zero;
        /// OnVisibilityChanged treats zero as nothing loaded.
        /// </summary>
        internal nint NativeHandle;
        /// <summary>
        /// Holds a full copy of the source bytes, filled only for animated images of the two
        /// accepted formats.
        /// </summary>
        private byte[] frameBytes;
        /// <summary>
        /// Set by StartAnimation and cleared by StopAnimation, so showing the control again does
        /// not subscribe a second handler.
        /// </summary>
        private bool isAnimating;
        /// <summary>
        /// Makes OnLoaded do its work only on the first Loaded event that finds nothing loaded.
        /// </summary>
        private bool isLoaded;
        public static readonly DependencyProperty UriProperty;

        static AnimatedImage()
        {
            PrimaryFormatId = new Guid(ResourceStringTable.GetString(105070933));
            SecondaryFormatId = new Guid(ResourceStringTable.GetString(105070726));
            // Every assignment of Uri goes through OnUriChanged, which stops the current animation
            // and loads the new value.
            UriProperty = DependencyProperty.Register(ResourceStringTable.GetString(105070771), typeof(Uri), typeof(AnimatedImage), new PropertyMetadata(null, OnUriChanged));
            // Overriding the inherited Visibility metadata lets hiding the control pause frame
            // updates.
            VisibilityProperty.OverrideMetadata(typeof(AnimatedImage), new PropertyMetadata(Visibility.Visible, OnVisibilityChanged));
        }

        /// <summary>
        /// Only this constructor attaches Loaded and Unloaded, so the lazy load and the disposal on
        /// unload apply only to controls created this way.
        /// </summary>
        public AnimatedImage()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        public AnimatedImage(string path)
        {
            Source = null;
            LoadFromFile(path);
            StartAnimation();
        }

        public AnimatedImage(Stream stream)
        {
            Source = null;
            LoadFromStream(stream);
            StartAnimation();
        }

        private static void OnUriChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var image = (AnimatedImage)d;
            // The old subscription is removed before anything else, whether the new Uri is null or
            // not.
            image.StopAnimation();
            if (e.NewValue != null)
            {
                var uri = (Uri)e.NewValue;
                image.LoadFromUri(uri);
                image.StartAnimation();
                return;
            }
            // A null Uri clears the picture, and animation was already stopped above.
            image.Source = null;
        }

        public Uri Uri
        {
            get { return (Uri)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }

        private static void OnVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var image = (AnimatedImage)d;
            // Without a handle there is nothing to animate, so the visibility change is ignored.
            if (image.NativeHandle == IntPtr.Zero)
                return;

            if ((Visibility)e.NewValue != Visibility.Visible)
            {
                image.StopAnimation();
                return;
            }

            // Restarts only when stopped, so repeated Visible values keep a single subscription.
            if (!image.isAnimating)
                image.StartAnimation();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void LoadFromFile(string path)
        {
            // Resolves the path against the current directory, so LoadFrameBytes later reopens the
            // same absolute file.
            path = Path.GetFullPath(path);
            int status = NativeMethods.Gdip.LoadImageFromFile(path, out nint handle);
            if (status != 0)
                throw NativeMethods.Gdip.StatusException(status);

            // Forcing validation makes GDI+ decode now, so bad data fails here; the handle is
            // disposed before throwing so it is not left open.
            status = NativeMethods.Gdip.ImageForceValidation(new HandleRef(null, handle));
            if (status != 0)
            {
                NativeMethods.Gdip.DisposeImage(new HandleRef(null, handle));
                throw NativeMethods.Gdip.StatusException(status);
            }

            // The handle is stored only after validation succeeds, so NativeHandle never points at
            // an image that failed to decode.
            SetNativeHandle(handle);
            LoadFrameBytes(this, path, null);
        }

        private void LoadFromStream(Stream stream)
        {
            if (stream == null)
                throw new ArgumentException(ResourceStringTable.GetString(105070777));

            // ComStreamAdapter exposes the managed stream to GDI+ as a COM stream.
            int status = NativeMethods.Gdip.LoadImageFromStream(new ComStreamAdapter(stream), out nint handle);
            if (status != 0)
                throw NativeMethods.Gdip.StatusException(status);

            status = NativeMethods.Gdip.ImageForceValidation(new HandleRef(null, handle));
            if (status != 0)
            {
                NativeMethods.Gdip.DisposeImage(new HandleRef(null, handle));
                throw NativeMethods.Gdip.StatusException(status);
            }

            SetNativeHandle(handle);
            // Passing the stream and a null path makes LoadFrameBytes copy from this stream
            // instead of opening a file.
            LoadFrameBytes(this, null, stream);
        }

        private void LoadFromUri(Uri uri)
        {
            StreamResourceInfo resource;
            try
            {
                // A relative Uri is tried as a content file first and then as an embedded
                // resource.
                if (!uri.IsAbsoluteUri)
                {
                    resource = Application.GetContentStream(uri) ?? Application.GetResourceStream(uri);
                }
                else if (uri.GetLeftPart(UriPartial.Authority).Contains(ResourceStringTable.GetString(105070799)))
                {
                    resource = Application.GetRemoteStream(uri);
                }
                else
                {
                    resource = Application.GetContentStream(uri) ?? Application.GetResourceStream(uri);
                }

                // This exception and any from LoadFromStream end in the catch below, so callers go
                // on to StartAnimation even when nothing loaded.
                if (resource == null)
                    throw new FileNotFoundException(ResourceStringTable.GetString(105070818), uri.ToString());

                LoadFromStream(resource.Stream);
            }
            catch
            {
            }
        }

        private void SetStaticSource()
        {
            // Only fills an empty Source and needs a Uri, so path and stream loads, which leave
            // Uri null, do not change Source here.
            if (Source == null && Uri != null)
                SetCurrentValue(SourceProperty, new BitmapImage(Uri));
        }

        internal static void LoadFrameBytes(AnimatedImage image, string path, Stream stream)
        {
            // Any format other than the two accepted ids is shown as a single static picture.
            if (!image.GetFormatId().Equals(PrimaryFormatId) && !image.GetFormatId().Equals(SecondaryFormatId))
            {
                image.SetStaticSource();
                return;
            }

            bool isAnimated = false;
            // Counts as animated only when a time dimension exists and it has more than one frame;
            // a single-frame image in an accepted format takes the static branch below.
            if (image.GetFrameDimensions().Select(guid => new FrameDimension(guid)).Contains(FrameDimension.Time))
                isAnimated = image.GetFrameCount(FrameDimension.Time) > 1;

            if (!isAnimated)
            {
                image.SetStaticSource();
                return;
            }

            // Only the exception types listed below are absorbed, leaving frameBytes null; any
            // other exception reaches the caller.
            try
            {
                Stream ownedStream = null;
                // GDI+ has already read from the caller's stream, so its position is saved, the
                // copy starts at 0, and the finally block restores the position.
                long position = 0L;
                if (stream != null)
                {
                    position = stream.Position;
                    stream.Position = 0L;
                }

                try
                {
                    if (stream == null)
                    {
                        FileStream fileStream = File.OpenRead(path);
                        stream = fileStream;
                        ownedStream = fileStream;
                    }

                    // The buffer is sized to the whole stream, so every byte of the picture is
                    // copied, not only the part after the saved position.
                    image.frameBytes = new byte[(int)stream.Length];
                    stream.Read(image.frameBytes, 0, (int)stream.Length);
                }
                finally
                {
                    // A file opened here is closed, while a caller's stream stays open and only
                    // gets its position back.
                    if (ownedStream != null)
                        ownedStream.Close();
                    else if (stream != null)
                        stream.Position = position;
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (IOException)
            {
            }
            catch (NotSupportedException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (ArgumentException)
            {
            }
        }

        internal void SetNativeHandle(nint handle)
        {
            // Refusing zero keeps a zero NativeHandle meaning that no image is loaded. An image
            // loaded before is freed, as it is replaced.
            if (handle == IntPtr.Zero)
                throw new ArgumentException(ResourceStringTable.GetString(105070840));

            if (NativeHandle != IntPtr.Zero)
                NativeMethods.Gdip.DisposeImage(new HandleRef(this, NativeHandle));
            NativeHandle = handle;
        }

        internal Guid GetFormatId()
        {
            Guid format = default(Guid);
            // The HandleRef built with this keeps the control reachable until the native call
            // returns.
            int status = NativeMethods.Gdip.GetImageRawFormat(new HandleRef(this, NativeHandle), ref format);
            if (status != 0)
                throw NativeMethods.Gdip.StatusException(status);

            return format;
        }

        internal void StartAnimation()
        {
            EventDispatcher.Subscribe(this, new EventHandler(OnFrameChanged));
            isAnimating = true;
        }

        internal void StopAnimation()
        {
            EventDispatcher.Unsubscribe(this, new EventHandler(OnFrameChanged));
            isAnimating = false;
        }

        internal Guid[] GetFrameDimensions()
        {
            int status = NativeMethods.Gdip.GetFrameDimensionsCount(new HandleRef(this, NativeHandle), out int count);
            if (status != 0)
                throw NativeMethods.Gdip.StatusException(status);

            // A count of zero or less returns an empty array without allocating native memory.
            if (count <= 0)
                return new Guid[0];

            int size = Marshal.SizeOf(typeof(Guid));
            // The checked multiplication throws OverflowException for a huge count instead of
            // allocating a buffer that is too small.
            nint buffer = Marshal.AllocHGlobal(checked(size * count));
            if (buffer == IntPtr.Zero)
                throw NativeMethods.Gdip.StatusException(3);

            status = NativeMethods.Gdip.GetFrameDimensionsList(new HandleRef(this, NativeHandle), buffer, count);
            if (status != 0)
            {
                // On failure the buffer is freed before throwing; on success the finally block
                // below frees it after the copy.
                Marshal.FreeHGlobal(buffer);
                throw NativeMethods.Gdip.StatusException(status);
            }

            var dimensions = new Guid[count];
            try
            {
                for (int i = 0; i < count; i++)
                    dimensions[i] = (Guid)NativeMethods.PtrToStructure((nint)((long)buffer + (long)(size * i)), typeof(Guid));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            return dimensions;
        }

        internal int GetFrameCount(FrameDimension dimension)
        {
            // The one-element array receives the count written by the native call.
            int[] count = new int[1];
            Guid dimensionId = dimension.Guid;
            int status = NativeMethods.Gdip.GetFrameCount(new HandleRef(this, NativeHandle), ref dimensionId, count);
            if (status != 0)
                throw NativeMethods.Gdip.StatusException(status);

            return count[0];
        }

        internal BufferRecord GetFrameImage(int propertyId)
        {
            int status = NativeMethods.Gdip.GetPropertyItemSize(new HandleRef(this, NativeHandle), propertyId, out int size);
            if (status != 0)
                throw NativeMethods.Gdip.StatusException(status);

            // A property of size zero returns null without allocating.
            if (size == 0)
                return null;

            nint buffer = Marshal.AllocHGlobal(size);
            if (buffer == IntPtr.Zero)
                throw NativeMethods.Gdip.StatusException(3);

            status = NativeMethods.Gdip.GetPropertyItem(new HandleRef(this, NativeHandle), propertyId, size, buffer);
            try
            {
                if (status != 0)
                    throw NativeMethods.Gdip.StatusException(status);

                // Only the first record is returned, and the finally block frees the native buffer
                // even when the status check throws.
                return NativeArrayReader.FromPointer(buffer, 1)[0];
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        internal int GetFrameProperty(FrameDimension dimension, int frameIndex)
        {
            int[] result = new int[1];
            Guid dimensionId = dimension.Guid;
            // Selecting the frame makes it the active one, so a later CreateHBitmap draws that
            // frame.
            int status = NativeMethods.Gdip.SelectActiveFrame(new HandleRef(this, NativeHandle), ref dimensionId, frameIndex);
            if (status != 0)
                throw NativeMethods.Gdip.StatusException(status);

            return result[0];
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal nint CreateHBitmap()
        {
            // Transparent areas are filled with light gray when no background is given.
            return CreateHBitmap(Colors.LightGray);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal nint CreateHBitmap(Color background)
        {
            int status = NativeMethods.Gdip.CreateHBitmapFromBitmap(new HandleRef(this, NativeHandle), out nint hbitmap, ColorArgbConverter.ToArgb(background));
            if (status == 2)
            {
                // When the native call returns status 2 and either dimension is 32767 or more, an
                // ArgumentException takes the place of the GDI+ status error.
                if (Width >= 32767d || Height >= 32767d)
                    throw new ArgumentException(ResourceStringTable.GetString(105070604));
            }

            // Errors are raised only while a handle exists; with a zero handle the call's hbitmap
            // is returned as it is.
            if (status != 0 && NativeHandle != IntPtr.Zero)
                throw NativeMethods.Gdip.StatusException(status);

            return hbitmap;
        }

        private void RenderCurrentFrame()
        {
            // Starting at zero lets the finally block delete only a bitmap that was actually
            // created, so repeated ticks do not keep GDI objects open; if rendering fails, the
            // previous Source stays.
            nint hbitmap = IntPtr.Zero;
            try
            {
                hbitmap = CreateHBitmap();
                Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch
            {
            }
            finally
            {
                if (hbitmap != IntPtr.Zero)
                    NativeMethods.DeleteObject(hbitmap);
            }
        }

        private void OnFrameChanged(object sender, EventArgs e)
        {
            // The tick only queues UpdateFrame on the control's Dispatcher, so Source is always
            // set on that Dispatcher's thread.
            Dispatcher.BeginInvoke(new Action(UpdateFrame), Array.Empty<object>());
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Nothing is loaded in the designer, and isLoaded stays false there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // A Uri set before Loaded has already loaded and started the animation.
            if (isLoaded || NativeHandle != IntPtr.Zero)
                return;

            isLoaded = true;
            if (Uri != null)
            {
                LoadFromUri(Uri);
                StartAnimation();
                return;
            }

            // With no Uri, a BitmapImage Source is reloaded from its UriSource through GDI+, so a
            // file assigned as Source can animate too.
            if (Source is BitmapImage bitmap)
            {
                LoadFromUri(bitmap.UriSource);
                StartAnimation();
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Unloading the control disposes it.
            Dispose();
        }

        private void UpdateFrame()
        {
            // Calls FlushPending before drawing the current frame.
            EventDispatcher.FlushPending();
            Source?.Freeze();
            RenderCurrentFrame();
            InvalidateVisual();
        }
    }
}
