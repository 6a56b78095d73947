/*
 * Builds native tinted shadow bitmaps. CreateTinted loads a bundled image's pixels through a
 * lazily filled static cache indexed by ImageKind. It then creates a 32-bit DIB section of the
 * same size on the holder's primary device context. Finally it writes the tint colour,
 * premultiplied by the image's alpha, straight into the section's memory in BGRA order. OnDisposed
 * deletes the DIB object.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using HandyControl.Tools.Interop;

internal sealed class BitmapHandle : DisposableEventSource
{
	/// <summary>
	/// One slot per ImageKind value, so each kind's numeric value must be below 16.
	/// </summary>
	private static readonly CachedBitmap[] cache = new CachedBitmap[16];

	private readonly InteropValues.BITMAPINFO bitmapInfo;

	private readonly nint pixelBits;

	private readonly nint dibHandle;

	internal unsafe BitmapHandle(nint deviceContext, int width, int height)
	{
		int headerSize = sizeof(InteropValues.BITMAPINFOHEADER);
		bitmapInfo.biSize = headerSize;
		bitmapInfo.biPlanes = 1;
		bitmapInfo.biBitCount = 32;
		bitmapInfo.biCompression = 0;
		bitmapInfo.biXPelsPerMeter = 0;
		bitmapInfo.biYPelsPerMeter = 0;
		bitmapInfo.biSizeImage = 0;
		bitmapInfo.biWidth = width;
		// A negative height makes the DIB top-down, so byte offsets match the row order of
		// CopyPixels.
		bitmapInfo.biHeight = -height;
		// CreateDibSection also returns a pointer to the section's pixel memory, which
		// CreateTinted writes into.
		dibHandle = NativeMethods.CreateDibSection(deviceContext, ref bitmapInfo, 0u, out pixelBits, nint.Zero, 0u);
	}

	internal nint GetDibHandle()
	{
		return dibHandle;
	}

	internal nint GetPixelBits()
	{
		return pixelBits;
	}

	internal int GetWidth()
	{
		return bitmapInfo.biWidth;
	}

	internal int GetHeight()
	{
		// Negates the stored height back to a positive row count.
		return -bitmapInfo.biHeight;
	}

	protected override void OnDisposed()
	{
		NativeMethods.DeleteObject(GetDibHandle());
	}

	private static byte Premultiply(byte channel, byte alpha)
	{
		// Example: channel 200 at alpha 128 gives 200 * 128 / 255 ≈ 100.4, truncated to 100.
		return (byte)(channel * alpha / 255.0);
	}

	internal static BitmapHandle CreateTinted(NativeResourceHolder holder, ImageKind kind, Color color)
	{
		CachedBitmap source = GetCachedBitmap(kind);
		BitmapHandle bitmap = new BitmapHandle(holder.GetPrimaryHandle(), source.width, source.height);
		// Only the source alpha is read. Colour comes from the tint, so the image works purely as
		// a mask. The loop assumes the DIB holds exactly as many bytes as the cached pixel array.
		for (int i = 0; i < source.pixels.Length; i += 4)
		{
			byte alpha = source.pixels[i + 3];
			byte red = Premultiply(color.R, alpha);
			byte green = Premultiply(color.G, alpha);
			byte blue = Premultiply(color.B, alpha);
			Marshal.WriteByte(bitmap.GetPixelBits(), i, blue);
			Marshal.WriteByte(bitmap.GetPixelBits(), i + 1, green);
			Marshal.WriteByte(bitmap.GetPixelBits(), i + 2, red);
			Marshal.WriteByte(bitmap.GetPixelBits(), i + 3, alpha);
		}
		return bitmap;
	}

	private static CachedBitmap GetCachedBitmap(ImageKind kind)
	{
		if (cache[(int)kind] == null)
		{
			BitmapImage image = new BitmapImage(new Uri($"{ResourceStringTable.GetString(105080807)}{kind}{ResourceStringTable.GetString(105080644)}", UriKind.Absolute));
			byte[] pixels = new byte[4 * image.PixelWidth * image.PixelHeight];
			// Four bytes per pixel with no padding, matching the stride used when filling the DIB.
			int stride = 4 * image.PixelWidth;
			image.CopyPixels(pixels, stride, 0);
			// The decoded pixels are copied out before the image is frozen, and the cache keeps
			// only the copied bytes and the size.
			image.Freeze();
			cache[(int)kind] = new CachedBitmap(pixels, image.PixelWidth, image.PixelHeight);
		}
		return cache[(int)kind];
	}

	private sealed class CachedBitmap
	{
		internal readonly byte[] pixels;

		internal readonly int height;

		internal readonly int width;

		internal CachedBitmap(byte[] data, int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = data;
		}
	}
}
