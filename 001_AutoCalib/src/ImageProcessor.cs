/*
 * Measures and reports on photo brightness. It can cut out the central part of a bitmap, draw a
 * grayscale histogram as a small bar image, find the darkest and brightest gray level, and
 * classify exposure from the shares of near-black and near-white pixels. Each pixel-reading method
 * locks the bitmap, reads the raw bytes in blue, green, red order, and unlocks it in a finally
 * block. No state is shared between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;


internal class ImageProcessor
{
	/// <summary>
	/// Keeps the middle 60% in each direction, e.g. 1000x500 gives left 200, right 800, top 100,
	/// bottom 400, so the result is 600x300. Rows are copied one at a time because each locked
	/// bitmap has its own stride.
	/// </summary>
	public static Bitmap CropInnerArea(Bitmap source)
	{
		int y;
		Bitmap cropped = null;
		BitmapData sourceData = null;
		BitmapData targetData = null;
		int left = (int)(source.Width * 0.2);
		int right = (int)(source.Width * 0.8);
		int top = (int)(source.Height * 0.2);
		int bottom = (int)(source.Height * 0.8);
		int width = right - left;
		int height = bottom - top;
		cropped = new Bitmap(width, height, source.PixelFormat);
		Rectangle sourceRect = new Rectangle(left, top, width, height);
		Rectangle targetRect = new Rectangle(0, 0, width, height);
		sourceData = source.LockBits(sourceRect, ImageLockMode.ReadOnly, source.PixelFormat);
		targetData = cropped.LockBits(targetRect, ImageLockMode.WriteOnly, cropped.PixelFormat);
		try
		{
			int pixelFormatSize = Image.GetPixelFormatSize(source.PixelFormat);
			// Bytes per row are rounded up to whole bytes so that sub-byte formats also work. For
			// 24 bpp and width 600: (600*24+7)/8 = 1800.
			int rowBytes = (width * pixelFormatSize + 7) / 8;
			byte[] rowBuffer = new byte[rowBytes];
			for (y = 0; y < height; y++)
			{
				// Scan0 plus y times Stride is the start of row y. Stride can include padding, so
				// rows cannot be copied as one block.
				IntPtr sourceRow = new IntPtr(sourceData.Scan0.ToInt64() + y * sourceData.Stride);
				IntPtr targetRow = new IntPtr(targetData.Scan0.ToInt64() + y * targetData.Stride);
				// Marshal.Copy only moves data between unmanaged memory and managed arrays, so
				// each row passes through rowBuffer.
				Marshal.Copy(sourceRow, rowBuffer, 0, rowBytes);
				Marshal.Copy(rowBuffer, 0, targetRow, rowBytes);
			}
		}
		finally
		{
			// Both bitmaps must be unlocked even if a copy throws, or they stay locked for later
			// use.
			source.UnlockBits(sourceData);
			cropped.UnlockBits(targetData);
		}
		return cropped;
	}

	/// <summary>
	/// Locking as Format32bppArgb gives 4 bytes per pixel in B, G, R, A order whatever the source
	/// format is. Gray uses the weights 0.299/0.587/0.114, which sum to 1, so the index stays
	/// within 0–255. The tallest bar is 140 px high on a 256x150 canvas.
	/// </summary>
	public static Bitmap CreateAndDrawHistogramImage(Bitmap image)
	{
		int i;
		int[] counts = null;
		BitmapData bitmapData = null;
		byte[] pixels = null;
		Bitmap bitmap = null;
		Graphics graphics = null;
		Pen pen = null;
		counts = new int[256];
		Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
		bitmapData = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		int result;
		try
		{
			// The pixel data is read as a single run of width*height*4 bytes, stepping 4 bytes per
			// pixel and skipping alpha.
			result = image.Width * image.Height * 4;
			pixels = new byte[result];
			Marshal.Copy(bitmapData.Scan0, pixels, 0, result);
			for (i = 0; i < result; i += 4)
			{
				byte blue = pixels[i];
				byte green = pixels[i + 1];
				byte red = pixels[i + 2];
				int gray = (int)(0.299 * red + 0.587 * green + 0.114 * blue);
				counts[gray]++;
			}
		}
		finally
		{
			image.UnlockBits(bitmapData);
		}
		// The largest bin sets the scale, so every bar is drawn relative to the most frequent gray
		// level.
		int maxCount = 0;
		for (i = 0; i < 256; i++)
		{
			if (counts[i] > maxCount)
			{
				maxCount = counts[i];
			}
		}
		result = 256;
		int imageHeight = 150;
		bitmap = new Bitmap(result, imageHeight);
		graphics = Graphics.FromImage(bitmap);
		graphics.Clear(Color.White);
		// If every count is zero the canvas stays plain white, and no division by zero happens.
		if (maxCount > 0)
		{
			pen = new Pen(Color.Black);
			for (i = 0; i < 256; i++)
			{
				// Example: a count of 500 with maxCount 1000 gives 0.5*140 = 70, so the line runs
				// from y 149 up to y 79.
				int barHeight = (int)((double)counts[i] / maxCount * (imageHeight - 10));
				graphics.DrawLine(pen, i, imageHeight - 1, i, imageHeight - 1 - barHeight);
			}
			if (pen != null)
			{
				pen.Dispose();
			}
		}
		if (graphics != null)
		{
			graphics.Dispose();
		}
		return bitmap;
	}

	/// <summary>
	/// Works the same as CreateAndDrawHistogramImage but keeps the counts as uint, so the
	/// comparison with maxCount needs casts.
	/// </summary>
	public static Bitmap CreateHistogramImage1(Bitmap image)
	{
		int i;
		uint[] counts = null;
		BitmapData bitmapData = null;
		byte[] pixels = null;
		Bitmap bitmap = null;
		Graphics graphics = null;
		Pen pen = null;
		counts = new uint[256];
		Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
		bitmapData = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		int result;
		try
		{
			result = image.Width * image.Height * 4;
			pixels = new byte[result];
			Marshal.Copy(bitmapData.Scan0, pixels, 0, result);
			for (i = 0; i < result; i += 4)
			{
				byte blue = pixels[i];
				byte green = pixels[i + 1];
				byte red = pixels[i + 2];
				int gray = (int)(0.299 * red + 0.587 * green + 0.114 * blue);
				counts[gray]++;
			}
		}
		finally
		{
			image.UnlockBits(bitmapData);
		}
		int maxCount = 0;
		for (i = 0; i < 256; i++)
		{
			if (counts[i] > (uint)maxCount)
			{
				maxCount = (int)counts[i];
			}
		}
		result = 256;
		int imageHeight = 150;
		bitmap = new Bitmap(result, imageHeight);
		graphics = Graphics.FromImage(bitmap);
		graphics.Clear(Color.White);
		if (maxCount > 0)
		{
			pen = new Pen(Color.Black);
			for (i = 0; i < 256; i++)
			{
				int barHeight = (int)((double)counts[i] / maxCount * (imageHeight - 10));
				graphics.DrawLine(pen, i, imageHeight - 1, i, imageHeight - 1 - barHeight);
			}
			if (pen != null)
			{
				pen.Dispose();
			}
		}
		if (graphics != null)
		{
			graphics.Dispose();
		}
		return bitmap;
	}

	/// <summary>
	/// Each row is walked using Stride, so any padding at the end of a row is never counted as a
	/// pixel. The scale is 140.0 over 150 px, as in the other histogram methods.
	/// </summary>
	public static Bitmap CreateHistogramImage(Bitmap image)
	{
		int gray;
		int[] counts = null;
		BitmapData bitmapData = null;
		byte[] pixels = null;
		Bitmap bitmap = null;
		Graphics graphics = null;
		Pen pen = null;
		counts = new int[256];
		Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
		bitmapData = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		try
		{
			int stride = bitmapData.Stride;
			int byteCount = stride * image.Height;
			pixels = new byte[byteCount];
			Marshal.Copy(bitmapData.Scan0, pixels, 0, byteCount);
			for (int i = 0; i < image.Height; i++)
			{
				int rowStart = i * stride;
				for (int j = 0; j < image.Width; j++)
				{
					int offset = rowStart + j * 4;
					byte blue = pixels[offset];
					byte green = pixels[offset + 1];
					byte red = pixels[offset + 2];
					gray = (int)(0.299 * red + 0.587 * green + 0.114 * blue);
					counts[gray]++;
				}
			}
		}
		finally
		{
			image.UnlockBits(bitmapData);
		}
		int maxCount = 0;
		for (gray = 0; gray < 256; gray++)
		{
			if (counts[gray] > maxCount)
			{
				maxCount = counts[gray];
			}
		}
		bitmap = new Bitmap(256, 150);
		graphics = Graphics.FromImage(bitmap);
		graphics.Clear(Color.White);
		if (maxCount > 0)
		{
			pen = new Pen(Color.Black);
			for (gray = 0; gray < 256; gray++)
			{
				int barHeight = (int)(counts[gray] * 140.0 / maxCount);
				graphics.DrawLine(pen, gray, 149, gray, 149 - barHeight);
			}
			if (pen != null)
			{
				pen.Dispose();
			}
		}
		if (graphics != null)
		{
			graphics.Dispose();
		}
		return bitmap;
	}

	/// <summary>
	/// Reads pixels in their own format through unsafe pointers, so only 24 bpp and the 32 bpp RGB
	/// variants are accepted. If no pixel is counted, minVal stays 255 and maxVal stays 0.
	/// </summary>
	public unsafe static void GetMinMaxGrayValue(Bitmap bmp, out byte minVal, out byte maxVal)
	{
		if (bmp == null)
		{
			throw new ArgumentNullException("bmp");
		}
		PixelFormat pixelFormat = bmp.PixelFormat;
		int bytesPerPixel = 0;
		switch (pixelFormat)
		{
		case PixelFormat.Format24bppRgb:
			bytesPerPixel = 3;
			break;
		case PixelFormat.Format32bppRgb:
		case PixelFormat.Format32bppArgb:
		case PixelFormat.Format32bppPArgb:
			bytesPerPixel = 4;
			break;
		default:
			throw new ArgumentException("Das Format muss Format24bppRgb oder Format32bpp (Rgb/Argb) sein.");
		}
		int width = bmp.Width;
		int height = bmp.Height;
		Rectangle rect = new Rectangle(0, 0, width, height);
		BitmapData bitmapData = bmp.LockBits(rect, ImageLockMode.ReadOnly, pixelFormat);
		byte minGray = byte.MaxValue;
		byte maxGray = 0;
		try
		{
			byte* scan0 = (byte*)(void*)bitmapData.Scan0;
			int stride = bitmapData.Stride;
			for (int i = 0; i < height; i++)
			{
				byte* row = scan0 + i * stride;
				for (int j = 0; j < width; j++)
				{
					byte* pixel = row + j * bytesPerPixel;
					// Fully transparent pixels are skipped only for Format32bppArgb; in 32bppRgb
					// and 32bppPArgb the fourth byte is not checked.
					if (bytesPerPixel == 4 && pixelFormat == PixelFormat.Format32bppArgb)
					{
						byte alpha = pixel[3];
						if (alpha == 0)
						{
							continue;
						}
					}
					byte blue = *pixel;
					byte green = pixel[1];
					byte red = pixel[2];
					// Integer luma whose weights sum to 256, so the shift by 8 divides by 256.
					// Pure white gives 255*256>>8 = 255.
					byte gray = (byte)((red * 77 + green * 150 + blue * 29) >> 8);
					if (gray < minGray)
					{
						minGray = gray;
					}
					if (gray > maxGray)
					{
						maxGray = gray;
					}
				}
			}
		}
		finally
		{
			bmp.UnlockBits(bitmapData);
		}
		minVal = minGray;
		maxVal = maxGray;
	}

	/// <summary>
	/// Works from a histogram that already exists and needs at least 256 entries. Levels 0–15 count
	/// as black and 240–255 as white, and a share above 8% sets the flag for that side. Example:
	/// 100 of 1000 pixels in 0–15 is 10%, which gives TooDark unless white is also above 8%.
	/// </summary>
	public static ExposureInfo EvaluateExposure1(int[] histogram)
	{
		int level;
		long totalCount;
		ExposureInfo result = default(ExposureInfo);
		totalCount = 0L;
		long blackCount = 0L;
		long whiteCount = 0L;
		for (level = 0; level < 256; level++)
		{
			totalCount += histogram[level];
			if (level <= 15)
			{
				blackCount += histogram[level];
			}
			if (level >= 240)
			{
				whiteCount += histogram[level];
			}
		}
		// An empty histogram gives OK with both shares at zero, which avoids division by zero.
		if (totalCount == 0L)
		{
			result.Result = ExposureResult.OK;
			result.BlackPercent = 0.0;
			result.WhitePercent = 0.0;
			return result;
		}
		result.BlackPercent = 100.0 * blackCount / totalCount;
		result.WhitePercent = 100.0 * whiteCount / totalCount;
		if (result.BlackPercent > 8.0 && result.WhitePercent > 8.0)
		{
			result.Result = ExposureResult.HighContrast;
		}
		else if (result.BlackPercent > 8.0)
		{
			result.Result = ExposureResult.TooDark;
		}
		else if (result.WhitePercent > 8.0)
		{
			result.Result = ExposureResult.TooBright;
		}
		else
		{
			result.Result = ExposureResult.OK;
		}
		return result;
	}

	/// <summary>
	/// Builds its own stride-aware histogram. Black covers levels 0–50 but only affects the
	/// HighContrast check. TooDark and TooBright depend only on the white share.
	/// </summary>
	public static ExposureInfo EvaluateExposure(Bitmap image)
	{
		int gray;
		int[] counts = null;
		long totalCount;
		BitmapData bitmapData = null;
		byte[] pixels = null;
		long blackCount;
		long whiteCount;
		ExposureInfo result = default(ExposureInfo);
		result.Result = ExposureResult.OK;
		result.BlackPercent = 0.0;
		result.WhitePercent = 0.0;
		// A null image gives the default OK result with zero shares.
		if (image == null)
		{
			return result;
		}
		counts = new int[256];
		Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
		bitmapData = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		int i;
		try
		{
			int stride = bitmapData.Stride;
			int byteCount = stride * image.Height;
			pixels = new byte[byteCount];
			Marshal.Copy(bitmapData.Scan0, pixels, 0, byteCount);
			for (i = 0; i < image.Height; i++)
			{
				int rowStart = i * stride;
				for (int j = 0; j < image.Width; j++)
				{
					int offset = rowStart + j * 4;
					byte blue = pixels[offset];
					byte green = pixels[offset + 1];
					byte red = pixels[offset + 2];
					gray = (int)(0.299 * red + 0.587 * green + 0.114 * blue);
					counts[gray]++;
				}
			}
		}
		finally
		{
			image.UnlockBits(bitmapData);
		}
		totalCount = 0L;
		blackCount = 0L;
		whiteCount = 0L;
		int level;
		for (level = 0; level < 256; level++)
		{
			totalCount += counts[level];
			if (level <= 50)
			{
				blackCount += counts[level];
			}
			if (level >= 240)
			{
				whiteCount += counts[level];
			}
		}
		if (totalCount == 0L)
		{
			return result;
		}
		result.BlackPercent = 100.0 * blackCount / totalCount;
		result.WhitePercent = 100.0 * whiteCount / totalCount;
		// The checks run in order, so HighContrast wins first. Example with 10000 pixels: 5 white
		// pixels is 0.05%, which gives TooDark; 400 white pixels is 4%, which gives TooBright.
		if (result.BlackPercent > 8.0 && result.WhitePercent > 8.0)
		{
			result.Result = ExposureResult.HighContrast;
		}
		else if (result.WhitePercent < 0.1)
		{
			result.Result = ExposureResult.TooDark;
		}
		else if (result.WhitePercent > 3.0)
		{
			result.Result = ExposureResult.TooBright;
		}
		else
		{
			result.Result = ExposureResult.OK;
		}
		return result;
	}
}

/// <summary>
/// How a photo is exposed, judged from its share of black and white pixels.
/// </summary>
internal enum ExposureResult
{
	OK,
	TooDark,
	TooBright,
	HighContrast
}

/// <summary>
/// Holds the exposure verdict together with the two shares it was based on.
/// </summary>
internal struct ExposureInfo
{
	public ExposureResult Result;
	/// <summary>
	/// Percentage from 0 to 100 of the counted pixels that fall in the black range; the range
	/// depends on which method filled it in.
	/// </summary>
	public double BlackPercent;
	/// <summary>
	/// Percentage from 0 to 100 of the counted pixels at level 240 or above.
	/// </summary>
	public double WhitePercent;
}
