using System.Drawing;
using System.Collections;

namespace Snakes.ImageHandling
{
	public partial class ContourTracer
	{
		private BinaryBitmap   unmodifiedRegion;
		private BinaryBitmap   visitedRegion;
		private ArrayList          innerContours;
		private ArrayList          outerContours;
		private int            maxContourLength;

		/// <summary>
		/// A contour position together with the index into delta of the direction to test next.
		/// </summary>
		private class DirectionalPoint
		{
			public Point Pixel;
			public int Delta;
		};

		// directions represent numbers around
		// the tracing point for 4-neighborhood,
		// goes clockwise from right side

		static private Size[] delta = new Size[4];


		static ContourTracer()
		{    
			delta[0] = new Size( 1,  0);
			delta[1] = new Size( 0,  1);
			delta[2] = new Size(-1,  0);
			delta[3] = new Size( 0, -1);
		}

		public ArrayList InnerContours
		{
			get{ return innerContours; }
		}

		public ArrayList OuterContours
		{
			get{ return outerContours; }
		}

		public int MaxContourLength
		{
			get{ return maxContourLength; }
		}

		public ContourTracer()
		{
			unmodifiedRegion = null;
			visitedRegion    = null;
			innerContours    = new ArrayList();
			outerContours    = new ArrayList();
		}

		public void AssignBitmap(BinaryBitmap bitmap)
		{
			unmodifiedRegion = bitmap;
			// The visited map has the source size and is cleared here; FindContours needs
			// AssignBitmap to have run.
			visitedRegion = new BinaryBitmap( unmodifiedRegion.Bmp.Width, bitmap.Bmp.Height ); 
			visitedRegion.Lock();
			visitedRegion.Clear(0);
			visitedRegion.Unlock();
		}

		public void FindContours()
		{
			int ix, iy;
			int width, height;
			bool last_black;
			DirectionalPoint Pstart = new DirectionalPoint();

			//Fields:
			innerContours.Clear();
			outerContours.Clear();

			//local variables and parameters
			width = unmodifiedRegion.Bmp.Width;
			height = unmodifiedRegion.Bmp.Height;
			maxContourLength = 0;

			unmodifiedRegion.Lock();
			visitedRegion.Lock();

			iy = 1;
			while(iy < height - 1)
			{
				// Reset at each row start, so a foreground run touching column 1 still starts an
				// outer contour.
				last_black = false; //catch contours on image-left bound!
				ix = 1;
				while(ix < width - 1)
				{
					// step through the image; knowing that we cannot start on the borders
					// get value of test pixel
					if(unmodifiedRegion.CheckBit(ix,iy))
					{
						// pixel is part of outer contour;
						if( !last_black && !visitedRegion.CheckBit(ix,iy))
						{
							//last branch not black but start could be...
							Pstart.Pixel.X = ix; Pstart.Pixel.Y = iy; Pstart.Delta=0;
							ArrayList ActContourSave = new ArrayList();
							outerContours.Add(ActContourSave);
							TraceContour(Pstart, ActContourSave);
							// Contour lengths are stored so callers can size buffers from
							// MaxContourLength.
							if( ((ArrayList) (outerContours[outerContours.Count - 1])).Count > maxContourLength)
								maxContourLength = ((ArrayList) (outerContours[outerContours.Count - 1])).Count; 
						}
						last_black = true;
					}
					else // current pixel is white
					{
						// test for inner points of contours...
						if( last_black && !visitedRegion.CheckBit(ix,iy))
						{
							Pstart.Pixel.X = ix-1; Pstart.Pixel.Y = iy; Pstart.Delta=1;
							ArrayList ActContourSave = new ArrayList();
							innerContours.Add(ActContourSave);
							TraceContour(Pstart, ActContourSave);
							if( ((ArrayList) (innerContours[innerContours.Count - 1])).Count > maxContourLength)
								maxContourLength = ((ArrayList) (innerContours[innerContours.Count - 1])).Count; 
						}
						last_black = false;
					}
					// Every scanned pixel is marked visited, so the same point never starts a
					// second contour.
					visitedRegion.SetBit(ix,iy);
					ix++;
				}
				iy++;
			} 

			unmodifiedRegion.Unlock();
			visitedRegion.Unlock();
			return;
		}

		private void TraceOuterContour( DirectionalPoint start)
		{
			ArrayList outerContour = new ArrayList();

			outerContours.Add(outerContour);

			TraceContour(start, outerContour);
		}

		private void TraceInnerContour( DirectionalPoint start)
		{
			ArrayList innerContour = new ArrayList();

			innerContours.Add(innerContour);

			TraceContour(start, innerContour);
		}

		/// <summary>
		/// Walks around the region from start with the background on the left-hand side, adding
		/// each contour pixel as a Point to contour and marking it in visitedRegion. A pixel is
		/// added when the walk leaves it, so a pixel passed twice (e.g. the corner of an L) appears
		/// twice. The walk ends when it is back at the start and would take the first step again;
		/// a single isolated pixel gives a contour of one point.
		/// </summary>
		private void TraceContour( DirectionalPoint start, ArrayList contour )
		{
			DirectionalPoint DP = new DirectionalPoint();
			Point previous;
			Point second = Point.Empty;   // pixel reached by the first step
			bool  moved  = false;

			DP.Pixel = start.Pixel;
			DP.Delta = start.Delta;

			while (true)
			{
				previous = DP.Pixel;
				FindSuccessor(DP);
				// A dead end leaves Delta pointing back the way the walk came; test that one too.
				if (DP.Pixel == previous)
					FindSuccessor(DP);
				if (DP.Pixel == previous)
				{
					// no foreground neighbour at all
					contour.Add(previous);
					visitedRegion.SetBit(previous.X, previous.Y);
					break;
				}

				if (!moved)
				{
					second = DP.Pixel;
					moved  = true;
				}
				else if (previous == start.Pixel && DP.Pixel == second)
					break;

				contour.Add(previous);
				visitedRegion.SetBit(previous.X, previous.Y);

				// the next search starts one turn to the left of the step just taken
				DP.Delta = (DP.Delta + 3) % 4;
			}
		}

		private void FindSuccessor( DirectionalPoint DP )
		{
			DirectionalPoint TestDP;
			int ind;

			TestDP = new DirectionalPoint();
			ind = 0;
			do
			{
				// Tests up to three directions clockwise from the current one; every background
				// pixel tested is marked visited, so inner-contour starts touching this contour
				// are skipped later.
				TestDP.Pixel = DP.Pixel + delta[DP.Delta];

				if(unmodifiedRegion.CheckBit(TestDP.Pixel.X, TestDP.Pixel.Y))
					break;
				// mark unchanged pixel as visited
				visitedRegion.SetBit(TestDP.Pixel.X, TestDP.Pixel.Y); 
				DP.Delta = (DP.Delta + 1) % 4;
				ind++;
			}
			while( ind < 3 );
		
			// If none of the three tested neighbours is foreground, the position stays the same
			// and only Delta has turned.
			if( ind <3 )
				DP.Pixel = TestDP.Pixel;
		}
	}
}
