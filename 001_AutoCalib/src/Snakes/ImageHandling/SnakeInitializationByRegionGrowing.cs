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
