using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;


internal class ImageProcessor
{
	/// <summary>
	/// Returns a new bitmap holding the central 60 percent of width and height; a 1000 x 500 photo
	/// gives the 600 x 300 area starting at 200,100. The caller owns and disposes the result.
	/// </summary>
	public static Bitmap CropInnerArea(Bitmap source)
	{
		int num;
		Bitmap bitmap = null;
		BitmapData bitmapData = null;
		BitmapData bitmapData2 = null;
		int num2 = (int)((double)source.Width * 0.2);
		int num3 = (int)((double)source.Width * 0.8);
		int num4 = (int)((double)source.Height * 0.2);
		int num5 = (int)((double)source.Height * 0.8);
		int num6 = num3 - num2;
		int num7 = num5 - num4;
		bitmap = new Bitmap(num6, num7, source.PixelFormat);
		Rectangle rect = new Rectangle(num2, num4, num6, num7);
		Rectangle rect2 = new Rectangle(0, 0, num6, num7);
		bitmapData = source.LockBits(rect, ImageLockMode.ReadOnly, source.PixelFormat);
		bitmapData2 = bitmap.LockBits(rect2, ImageLockMode.WriteOnly, bitmap.PixelFormat);
		try
		{
			int pixelFormatSize = Image.GetPixelFormatSize(source.PixelFormat);
			// Bytes per row of the crop rounded up to whole bytes, so formats below 8 bits per
			// pixel also copy complete rows; 600 pixels at 24 bpp give 1800 bytes.
			int num8 = (num6 * pixelFormatSize + 7) / 8;
			byte[] array = new byte[num8];
			for (num = 0; num < num7; num++)
			{
				// Each row starts at its own Stride offset, because the source and target strides
				// can differ.
				IntPtr pointer = new IntPtr(bitmapData.Scan0.ToInt64() + (long)(num * bitmapData.Stride));
				IntPtr pointer2 = new IntPtr(bitmapData2.Scan0.ToInt64() + (long)(num * bitmapData2.Stride));
				Marshal.Copy(pointer, array, 0, num8);
				Marshal.Copy(array, 0, pointer2, num8);
			}
		}
		finally
		{
			// Both bitmaps are unlocked even when a copy throws, so the source stays usable.
			source.UnlockBits(bitmapData);
			bitmap.UnlockBits(bitmapData2);
		}
		return bitmap;
	}

	public static Bitmap CreateAndDrawHistogramImage(Bitmap image)
	{
		int num;
		int[] array = null;
		BitmapData bitmapData = null;
		byte[] array2 = null;
		Bitmap bitmap = null;
		Graphics graphics = null;
		Pen pen = null;
		array = new int[256];
		Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
		bitmapData = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		int result;
		try
		{
			// Assumes rows have no padding; this holds for Format32bppArgb because every row of
			// 4-byte pixels is already a multiple of four bytes.
			result = image.Width * image.Height * 4;
			array2 = new byte[result];
			Marshal.Copy(bitmapData.Scan0, array2, 0, result);
			for (num = 0; num < result; num += 4)
			{
				byte b = array2[num];
				byte b2 = array2[num + 1];
				byte b3 = array2[num + 2];
				int num2 = (int)(0.299 * (double)b3 + 0.587 * (double)b2 + 0.114 * (double)b);
				array[num2]++;
			}
		}
		finally
		{
			image.UnlockBits(bitmapData);
		}
		int num3 = 0;
		for (num = 0; num < 256; num++)
		{
			if (array[num] > num3)
			{
				num3 = (int)array[num];
			}
		}
		result = 256;
		int num4 = 150;
		bitmap = new Bitmap(result, num4);
		graphics = Graphics.FromImage(bitmap);
		Color white = Color.White;
		graphics.Clear(white);
		// An image with no pixels leaves every count at zero, so only the white background is
		// returned and no division by zero occurs.
		if (num3 > 0)
		{
			pen = new Pen(Color.Black);
			for (num = 0; num < 256; num++)
			{
				// Bars are scaled so the highest count reaches 140 of the 150 pixel rows; a count
				// of half the peak draws a bar 70 pixels tall.
				int num5 = (int)((double)array[num] / (double)num3 * (double)(num4 - 10));
				graphics.DrawLine(pen, num, num4 - 1, num, num4 - 1 - num5);
			}
			if (pen != null)
			{
				((IDisposable)pen).Dispose();
			}
		}
		if (graphics != null)
		{
			((IDisposable)graphics).Dispose();
		}
		return bitmap;
	}

	public static Bitmap CreateHistogramImage1(Bitmap image)
	{
		int num;
		uint[] array = null;
		BitmapData bitmapData = null;
		byte[] array2 = null;
		Bitmap bitmap = null;
		Graphics graphics = null;
		Pen pen = null;
		array = new uint[256];
		Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
		bitmapData = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		int result;
		try
		{
			result = image.Width * image.Height * 4;
			array2 = new byte[result];
			Marshal.Copy(bitmapData.Scan0, array2, 0, result);
			for (num = 0; num < result; num += 4)
			{
				byte b = array2[num];
				byte b2 = array2[num + 1];
				byte b3 = array2[num + 2];
				int num2 = (int)(0.299 * (double)b3 + 0.587 * (double)b2 + 0.114 * (double)b);
				array[num2]++;
			}
		}
		finally
		{
			image.UnlockBits(bitmapData);
		}
		int num3 = 0;
		for (num = 0; num < 256; num++)
		{
			if (array[num] > (uint)num3)
			{
				num3 = (int)array[num];
			}
		}
		result = 256;
		int num4 = 150;
		bitmap = new Bitmap(result, num4);
		graphics = Graphics.FromImage(bitmap);
		Color white = Color.White;
		graphics.Clear(white);
		if (num3 > 0)
		{
			pen = new Pen(Color.Black);
			for (num = 0; num < 256; num++)
			{
				int num5 = (int)((double)array[num] / (double)num3 * (double)(num4 - 10));
				graphics.DrawLine(pen, num, num4 - 1, num, num4 - 1 - num5);
			}
			if (pen != null)
			{
				((IDisposable)pen).Dispose();
			}
		}
		if (graphics != null)
		{
			((IDisposable)graphics).Dispose();
		}
		return bitmap;
	}

	public static Bitmap CreateHistogramImage(Bitmap image)
	{
		int num;
		int[] array = null;
		BitmapData bitmapData = null;
		byte[] array2 = null;
		Bitmap bitmap = null;
		Graphics graphics = null;
		Pen pen = null;
		array = new int[256];
		Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
		bitmapData = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		try
		{
			int stride = bitmapData.Stride;
			// Walks the buffer row by row using Stride, so any padding at the end of a row is
			// never read as a pixel.
			int num2 = stride * image.Height;
			array2 = new byte[num2];
			Marshal.Copy(bitmapData.Scan0, array2, 0, num2);
			for (int i = 0; i < image.Height; i++)
			{
				int num3 = i * stride;
				for (int j = 0; j < image.Width; j++)
				{
					int num4 = num3 + j * 4;
					byte b = array2[num4];
					byte b2 = array2[num4 + 1];
					byte b3 = array2[num4 + 2];
					num = (int)(0.299 * (double)b3 + 0.587 * (double)b2 + 0.114 * (double)b);
					array[num]++;
				}
			}
		}
		finally
		{
			image.UnlockBits(bitmapData);
		}
		int num5 = 0;
		for (num = 0; num < 256; num++)
		{
			if (array[num] > num5)
			{
				num5 = array[num];
			}
		}
		bitmap = new Bitmap(256, 150);
		graphics = Graphics.FromImage(bitmap);
		Color white = Color.White;
		graphics.Clear(white);
		if (num5 > 0)
		{
			pen = new Pen(Color.Black);
			for (num = 0; num < 256; num++)
			{
				int num9 = (int)((double)array[num] * 140.0 / (double)num5);
				graphics.DrawLine(pen, num, 149, num, 149 - num9);
			}
			if (pen != null)
			{
				((IDisposable)pen).Dispose();
			}
		}
		if (graphics != null)
		{
			((IDisposable)graphics).Dispose();
		}
		return bitmap;
	}

	/// <summary>
	/// Returns the darkest and brightest gray value over every visible pixel, for 24-bit and 32-bit
	/// RGB bitmaps only; any other format throws. If every pixel is skipped, minVal stays 255 and
	/// maxVal stays 0, so min greater than max means nothing was counted.
	/// </summary>
	public unsafe static void GetMinMaxGrayValue(Bitmap bmp, out byte minVal, out byte maxVal)
	{
		if (bmp == null)
		{
			throw new ArgumentNullException("bmp");
		}
		PixelFormat pixelFormat = bmp.PixelFormat;
		int num = 0;
		switch (pixelFormat)
		{
		case PixelFormat.Format24bppRgb:
			num = 3;
			break;
		case PixelFormat.Format32bppRgb:
		case PixelFormat.Format32bppArgb:
		case PixelFormat.Format32bppPArgb:
			num = 4;
			break;
		default:
			throw new ArgumentException("Das Format muss Format24bppRgb oder Format32bpp (Rgb/Argb) sein.");
		}
		int width = bmp.Width;
		int height = bmp.Height;
		Rectangle rect = new Rectangle(0, 0, width, height);
		BitmapData bitmapData = bmp.LockBits(rect, ImageLockMode.ReadOnly, pixelFormat);
		byte b = byte.MaxValue;
		byte b2 = 0;
		try
		{
			byte* ptr = (byte*)(void*)bitmapData.Scan0;
			int stride = bitmapData.Stride;
			for (int i = 0; i < height; i++)
			{
				byte* ptr2 = ptr + i * stride;
				for (int j = 0; j < width; j++)
				{
					byte* ptr3 = ptr2 + j * num;
					// Only Format32bppArgb skips fully transparent pixels; in Format32bppRgb and
					// PArgb the fourth byte is not checked.
					if (num == 4 && pixelFormat == PixelFormat.Format32bppArgb)
					{
						byte b3 = ptr3[3];
						if (b3 == 0)
						{
							continue;
						}
					}
					// Memory order is blue, green, red, so byte 0 is blue and byte 2 is red.
					byte b4 = *ptr3;
					byte b5 = ptr3[1];
					byte b6 = ptr3[2];
					// Integer luminance with weights 77, 150 and 29, which sum to 256, so the
					// shift by 8 keeps the result within 0..255; white 255,255,255 gives 65280 >>
					// 8 = 255.
					byte b7 = (byte)((b6 * 77 + b5 * 150 + b4 * 29) >> 8);
					if (b7 < b)
					{
						b = b7;
					}
					if (b7 > b2)
					{
						b2 = b7;
					}
				}
			}
		}
		finally
		{
			bmp.UnlockBits(bitmapData);
		}
		minVal = b;
		maxVal = b2;
	}

	/// <summary>
	/// Classifies a ready 256-entry histogram: gray 0..15 counts as black and 240..255 as white,
	/// each checked against 8 percent of all pixels. An empty histogram is reported as OK with zero
	/// percentages.
	/// </summary>
	public static ExposureInfo EvaluateExposure1(int[] histogram)
	{
		int num;
		long num2;
		ExposureInfo result = default(ExposureInfo);
		num2 = 0L;
		long num3 = 0L;
		long num4 = 0L;
		for (num = 0; num < 256; num++)
		{
			num2 += histogram[num];
			if (num <= 15)
			{
				num3 += histogram[num];
			}
			if (num >= 240)
			{
				num4 += histogram[num];
			}
		}
		if (num2 == 0L)
		{
			result.Result = ExposureResult.OK;
			result.BlackPercent = 0.0;
			result.WhitePercent = 0.0;
			return result;
		}
		result.BlackPercent = 100.0 * (double)num3 / (double)num2;
		result.WhitePercent = 100.0 * (double)num4 / (double)num2;
		// The combined test must come first, otherwise a picture with both extremes would be
		// classed by the first single test alone.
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
	/// Builds a gray histogram and classifies exposure; a null image returns OK with zero
	/// percentages.
	/// </summary>
	public static ExposureInfo EvaluateExposure(Bitmap image)
	{
		int num;
		int[] array = null;
		long num2;
		BitmapData bitmapData = null;
		byte[] array2 = null;
		long num3;
		long num4;
		ExposureInfo result = default(ExposureInfo);
		result.Result = ExposureResult.OK;
		result.BlackPercent = 0.0;
		result.WhitePercent = 0.0;
		if (image == null)
		{
			return result;
		}
		array = new int[256];
		Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
		bitmapData = image.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
		int i;
		try
		{
			int stride = bitmapData.Stride;
			int num5 = stride * image.Height;
			array2 = new byte[num5];
			Marshal.Copy(bitmapData.Scan0, array2, 0, num5);
			for (i = 0; i < image.Height; i++)
			{
				int num6 = i * stride;
				for (int j = 0; j < image.Width; j++)
				{
					int num7 = num6 + j * 4;
					byte b = array2[num7];
					byte b2 = array2[num7 + 1];
					byte b3 = array2[num7 + 2];
					num = (int)(0.299 * (double)b3 + 0.587 * (double)b2 + 0.114 * (double)b);
					array[num]++;
				}
			}
		}
		finally
		{
			image.UnlockBits(bitmapData);
		}
		num2 = 0L;
		num3 = 0L;
		num4 = 0L;
		int num8;
		for (num8 = 0; num8 < 256; num8++)
		{
			num2 += array[num8];
			// Here black covers 0..50, a wider band than in EvaluateExposure1.
			if (num8 <= 50)
			{
				num3 += array[num8];
			}
			if (num8 >= 240)
			{
				num4 += array[num8];
			}
		}
		if (num2 == 0L)
		{
			return result;
		}
		result.BlackPercent = 100.0 * (double)num3 / (double)num2;
		result.WhitePercent = 100.0 * (double)num4 / (double)num2;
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

internal struct ExposureInfo
{
	public ExposureResult Result;
	public double BlackPercent;
	public double WhitePercent;
}
