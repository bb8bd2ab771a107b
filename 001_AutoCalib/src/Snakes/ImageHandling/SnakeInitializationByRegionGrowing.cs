using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Snakes.ImageHandling
{
	public class WallContour
	{
		public int		numpoints;
		public double	midpointX, midpointY;

		public Point[]	points;
		
		public WallContour()
			: base()
		{
			numpoints	= 0;
			midpointX	= 0.0;
			midpointY	= 0.0;
		}

		public void AddPoint( float x, float y )
		{
			numpoints++;
			// The array grows by one per call, so adding n points copies O(n²) elements.
			Array.Resize(ref points, numpoints);
			points[numpoints-1].X = (int)(x);
			points[numpoints-1].Y = (int)(y);

			// These hold coordinate sums, not means; divide by numpoints for the centre. They keep
			// the float values, while points store truncated ints.
			midpointX += x;
			midpointY += y;
		}
	}

	public partial class SnakeInitializationByRegionGrowing : System.Threading.CustomThread
	{
		Bitmap						regionGrowingBitmap	= null;
		BinaryBitmap				regionGrowingMask	= null;

		Point						seedPixel;
		byte						seedGray;
		byte						tolerance			= 10;


		private	int				colOffset = 0, rowOffset = 0;
		private	int				autoDeletePercentalLength = 10;
		private	bool			performMorphologicalOperations = true;
		private	bool			autoThinOut = true;
		private	float			scale = 1f;


		ArrayList					extractedSnakes;

		public byte SeedGray
		{
			get	{return seedGray;}
		}

		public byte Tolerance
		{
			get	{return tolerance;}
			set	{tolerance = value;}
		}

		public int AutoDeletePercentalLength
		{
			get	{return autoDeletePercentalLength;}
			set	{autoDeletePercentalLength = value;}
		}

		public bool PerformMorphologicalOperations
		{
			get	{return performMorphologicalOperations;}
			set	{performMorphologicalOperations = value;}
		}
		public bool AutoThinOut
		{
			get	{return autoThinOut;}
			set	{autoThinOut = value;}
		}

		public ArrayList ExtractedSnakes
		{
			get	{return extractedSnakes;}
		}
		
		public WallContour		c_outer, c_inner;

		public SnakeInitializationByRegionGrowing() 
		:	base("Region-Growing-Thread")
		{
			bool constructed = false;
			
			try
			{
				extractedSnakes	= new ArrayList();

				c_outer	= new WallContour();
				c_inner	= new WallContour();

				constructed = true;
			}
			finally
			{
				// Releases base resources if an allocation above throws.
				if ( !constructed )
					base.Dispose(true);
			}
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
            if (disposing)
            {
                try
                {
                    if (regionGrowingMask != null)
                        regionGrowingMask.Dispose();

                    GC.KeepAlive( this );
                }
                finally
                {
                    // Runs even if disposing the mask throws.
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
		
		
		public void AssignBitmap( Bitmap bitmap, float regionGrowingBitmapScale )
		{
			this.regionGrowingBitmap = bitmap; 
			this.scale = regionGrowingBitmapScale;
		}


		public void StartRegionGrowing( int x, int y )
		{
			// Maps view coordinates into the scaled bitmap with truncation: x=201, scale 0.5 gives
			// 100.
			seedPixel.X		= (int)((float)x * scale);
			seedPixel.Y		= (int)((float)y * scale);
			
			StartExecution();
		}

		private void SmoothRegionBorder() 
		{
			// Closing first fills small holes, then opening removes thin spurs.
			regionGrowingMask.Closing_Ones();
			regionGrowingMask.Opening_Ones();

			GC.KeepAlive( this );
		}

		/// <summary>
		/// Builds regionGrowingMask: all pixels 4-connected to seedPixel whose grey value differs
		/// from the seed's by at most tolerance. regionGrowingBitmap must be 8-bpp indexed with a
		/// grey ramp palette, so a pixel's index is its grey value. The mask is left unlocked,
		/// because the morphology locks it itself.
		/// </summary>
		private void GrowRegion()
		{
			int width  = regionGrowingBitmap.Width;
			int height = regionGrowingBitmap.Height;

			if ( regionGrowingMask != null )
				regionGrowingMask.Dispose();
			regionGrowingMask = new BinaryBitmap( width, height );
			regionGrowingMask.Lock();
			regionGrowingMask.Clear(0);

			// A seed outside the bitmap gives an empty region.
			if ( seedPixel.X >= 0 && seedPixel.X < width && seedPixel.Y >= 0 && seedPixel.Y < height )
			{
				BitmapData greyData = regionGrowingBitmap.LockBits( new Rectangle(0, 0, width, height),
					ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed );
				int    stride = greyData.Stride;
				byte[] grey   = new byte[stride * height];
				Marshal.Copy( greyData.Scan0, grey, 0, grey.Length );
				regionGrowingBitmap.UnlockBits( greyData );

				seedGray = grey[seedPixel.Y * stride + seedPixel.X];

				// Pixels are set in the mask when pushed, so each one enters the stack at most once.
				int[] stack = new int[width * height];
				int   top   = 0;
				int[] dx    = { 1, 0, -1, 0 };
				int[] dy    = { 0, 1, 0, -1 };

				regionGrowingMask.SetBit( seedPixel.X, seedPixel.Y );
				stack[top++] = seedPixel.Y * width + seedPixel.X;
				while ( top > 0 )
				{
					int index = stack[--top];
					int x = index % width;
					int y = index / width;

					for ( int d = 0; d < 4; d++ )
					{
						int nx = x + dx[d];
						int ny = y + dy[d];

						if ( nx < 0 || nx >= width || ny < 0 || ny >= height )
							continue;
						if ( regionGrowingMask.CheckBit( nx, ny ) )
							continue;
						if ( Math.Abs( grey[ny * stride + nx] - seedGray ) > tolerance )
							continue;

						regionGrowingMask.SetBit( nx, ny );
						stack[top++] = ny * width + nx;
					}
				}
			}

			regionGrowingMask.Unlock();
		}

		/// <summary>
		/// Traces the borders of regionGrowingMask and keeps the contours that are at least
		/// autoDeletePercentalLength percent as long as the longest one (100 keeps only the
		/// longest). The kept contours, thinned to every 4th point if autoThinOut is set, go to
		/// extractedSnakes; the longest kept outer and inner contour, scaled back to the caller's
		/// coordinates, go to fresh c_outer and c_inner.
		/// </summary>
		private void ExtractInitialSnakes()
		{
			const int		thinOutStep = 4;
			ContourTracer	tracer = new ContourTracer();

			// The tracer tests neighbours without bounds checks; a cleared frame keeps it inside
			// the image.
			regionGrowingMask.Lock();
			regionGrowingMask.ResetBorderBits();
			regionGrowingMask.Unlock();

			tracer.AssignBitmap( regionGrowingMask );
			tracer.FindContours();

			extractedSnakes.Clear();
			c_outer = new WallContour();
			c_inner = new WallContour();

			ArrayList[]		sources  = { tracer.OuterContours, tracer.InnerContours };
			WallContour[]	targets  = { c_outer, c_inner };

			for ( int k = 0; k < 2; k++ )
			{
				ArrayList longest = null;

				foreach ( ArrayList contour in sources[k] )
				{
					if ( (long)contour.Count * 100 < (long)tracer.MaxContourLength * autoDeletePercentalLength )
						continue;

					ArrayList snake = contour;
					if ( autoThinOut )
					{
						snake = new ArrayList();
						for ( int i = 0; i < contour.Count; i += thinOutStep )
							snake.Add( contour[i] );
					}
					extractedSnakes.Add( snake );

					if ( longest == null || snake.Count > longest.Count )
						longest = snake;
				}

				if ( longest != null )
					foreach ( Point p in longest )
						targets[k].AddPoint( p.X / scale, p.Y / scale );
			}
		}

		protected override void Execute()
		{
			GrowRegion();
		
			// Runs after growing and before extraction, so the snakes follow the smoothed border.
			if ( performMorphologicalOperations )
				SmoothRegionBorder();
		
			ExtractInitialSnakes();
			
			Console.WriteLine("Automatische Konturinitialisierung beendet!");

			GC.KeepAlive( this );
		}
	}
}
