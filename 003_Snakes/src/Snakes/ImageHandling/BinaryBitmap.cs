/*
 * Wraps a 1-bit-per-pixel GDI+ bitmap for direct bit access and binary morphology. Lock pins the
 * pixel buffer and caches a raw pointer, which the bit accessors, Clear, the border routines and
 * CalcBoundingBox all dereference, so they work only between Lock and Unlock. Pixels are addressed
 * as one continuous bit stream, most significant bit first, with rows internalWidthBits bits
 * apart. Erosion, dilation and their sequences opening and closing run through Morph_Ones. It
 * writes a new bitmap a byte at a time through per-bit delegates, then replaces the wrapped bitmap
 * and leaves it unlocked.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Snakes.ImageHandling
{
	public unsafe partial class BinaryBitmap : IDisposable
	{
		/// <summary>
		/// The wrapped image; Morph_Ones disposes it and puts a new Bitmap in its place, so a
		/// Bitmap taken from Bmp before a morphology call is no longer the current one.
		/// </summary>
		private Bitmap     bitmap;
		/// <summary>
		/// Result of the last Lock; its Stride and Scan0 feed Data, Stride, Clear, CalcBoundingBox
		/// and Morph_Ones.
		/// </summary>
		private BitmapData binaryBitmapData;	
		/// <summary>
		/// Start of the locked buffer; null outside Lock/Unlock, and no bit method checks it.
		/// </summary>
		private byte       *pixels;
	    /// <summary>
	    /// Row length in bits used for addressing: width rounded up to a multiple of 32, e.g. width
	    /// 100 gives (100+31)&amp;~31 = 128 bits, 16 bytes per row.
	    /// </summary>
	    private int        internalWidthBits;
	    /// <summary>
	    /// Whole image after construction, then whatever CalcBoundingBox last found.
	    /// </summary>
	    private Rectangle  foreGroundRectangle;

		public Bitmap Bmp
		{
			get{return bitmap;}
		}

		public byte *Data
		{
			get{return (byte *) binaryBitmapData.Scan0.ToPointer();}
		}

		public int Stride
		{
			get{return(binaryBitmapData.Stride); }
		}

		/// <summary>
		/// Returns the Rectangle boxed as ValueType; callers unbox it.
		/// </summary>
		public ValueType ForeGroundRectangle
		{
			get{ return(foreGroundRectangle); }
		}

		public BinaryBitmap(int width, int height)
		{
			bitmap = null;
		    binaryBitmapData = null;
		    internalWidthBits = 0;
		    pixels = null;
		    bitmap = new Bitmap( width, height, PixelFormat.Format1bppIndexed);
		    Rectangle rect = Rectangle.FromLTRB(0,0,width,height);
		    foreGroundRectangle = rect;
		    internalWidthBits = (width + 31) & ~31;
		}

		private void inline_dispose()
		{
			if (bitmap != null)
				bitmap.Dispose();
		}

		/// <summary>
		/// Every bit method below needs this first; Unlock or a morphology call ends the access.
		/// </summary>
		public void Lock()
		{
			BitmapData binaryBitmapData; // local variable for faster access
			Rectangle lockBounds = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

			binaryBitmapData = bitmap.LockBits (
				lockBounds,
				ImageLockMode.ReadWrite,
				bitmap.PixelFormat
				);
			this.binaryBitmapData = binaryBitmapData;
			pixels = (byte *) binaryBitmapData.Scan0.ToPointer();
		}

		public void Unlock()
		{
			bitmap.UnlockBits(binaryBitmapData);
			pixels = null;
		}

		/// <summary>
		/// Fills all Stride*Height bytes of the locked bitmap, row padding included: 0 clears every
		/// bit, any other value sets every bit.
		/// </summary>
		public void Clear(int value)
		{
			int  count = binaryBitmapData.Stride * bitmap.Height;
			byte fill  = (byte)((value != 0) ? 0xFF : 0x00);
			byte *ptr  = pixels;

			for (int i = 0; i < count; i++)
				*ptr++ = fill;
		}

		private void DetermineBytePositionAndMask( int x, int y, byte **bytePtr, byte *mask )
		{
			int index;  // bit index in continuous bit array

			index = internalWidthBits * y + x;
			(*bytePtr) = pixels + (index >> 3);   // index / 8
			(*mask)    = (byte) (1 <<  (7 - (index & 7 )));  // index % 8
		}

		/// <summary>
		/// The bit methods do no bounds test of their own; use this for coordinates that may leave
		/// the image.
		/// </summary>
		public bool IsPositionValid( int x, int y )
		{
			return ((x >= 0) && (x < bitmap.Width) && (y >= 0) && (y < bitmap.Height));
		}

		public bool CheckBit(int x, int y)
		{
		    int index;   // bit index in continuous bit array

            // Example with width 100: (x 10, y 2) gives index 2*128+10 = 266, byte 266>>3 = 33,
            // bit 266&7 = 2 counted from the top, mask 1<<5 = 0x20.
            index = internalWidthBits*y + x;
            return ((pixels[index >> 3] & (1 << (7 - (index & 7)))) != 0); // index / 8 % 8
		}

		public void SetBit(int x, int y)
		{
		    int index;   // bit index in continuous bit array
		    byte *ptr;   // pointer to changing bits

		    index = internalWidthBits * y + x;
            ptr   = pixels + (index >> 3);   // index / 8
            *ptr |= (byte) (1 << (7 - (index & 7)));    // index % 8
		}

        public void ResetBit(int x, int y)
		{      
            int index;   // bit index in continuous bit array
		    byte *ptr;   // pointer to changing bits

            index = internalWidthBits *y + x;
            // AND with the inverted mask clears only this bit and keeps the other seven in the
            // byte.
            ptr   = pixels + (index >> 3);   // index / 8
            *ptr &= (byte) (~(1 << (7 - (index & 7))));    // index % 8
		}

		public void ToggleBit(int x, int y)
		{
			int index;   // bit index in continuous bit array
			byte *ptr;   // pointer to changing bits

			index = internalWidthBits * y + x;
			ptr   = pixels + (index >> 3);   // index / 8
			*ptr ^= (byte) (1 << (7 - (index & 7)));    // index % 8
		}

		/// <summary>
		/// Sets the outermost row and column on all four sides; corners are written twice, which OR
		/// leaves unchanged.
		/// </summary>
		public void SetBorderBits()
		{
			int i;
			int w, h;

			w = bitmap.Width;
			h = bitmap.Height;

			for (i = 0; i < h; i++)
			{
				SetBit( 0, i );
				SetBit( w-1, i );
			}
			for (i = 0; i < w; i++)
			{
				SetBit( i, 0 );
				SetBit( i, h-1 );
			}
		}

		public void ResetBorderBits()
		{
			int i;
			int w, h;

			w = bitmap.Width;
			h = bitmap.Height;

			for (i = 0; i < h; i++)
			{
				ResetBit( 0, i );
				ResetBit( w-1, i );
			}
			for (i = 0; i < w; i++)
			{
				ResetBit( i, 0 );
				ResetBit( i, h-1 );
			}
		}

		/// <summary>
		/// Boxes all nonzero bytes, not bits: x bounds are byte columns of a row, padding bytes
		/// included because w is the stride, and y bounds are rows.
		/// </summary>
		public void CalcBoundingBox()
		{
		    int x, y;          //counter
		    int min_x,   max_x;
		    int min_y,   max_y;
		    int w, worg;       //image width in bytes and number of bytes to next line
		    int h;             //image height
		    byte *hlp;         //worker pointer
		    
			h = bitmap.Height;

		    worg = binaryBitmapData.Stride;
		    w = worg; //all pixels counted at a time

			// Minima start at stride and height so any set byte lowers them; with no set byte
			// max_x stays below min_x.
			min_x = w;
			max_x = 0;
			min_y = h;
			max_y = 0;
			
			for (y = 0; y < h; y++)
			{
				hlp = pixels + y * worg;
				for(x = 0; x < w; x++)
				{
					if ( *(hlp + x) != 0 )
					{
						if ( x < min_x ) min_x = x;
						if ( x > max_x ) max_x = x;
						if ( y < min_y ) min_y = y;
						if ( y > max_y ) max_y = y;
					}
				}
			}

			if (max_x < min_x) // no pixel set: empty box
			{
				foreGroundRectangle = Rectangle.Empty;
				return;
			}

			// Makes the maxima exclusive, then widens by one on every side, clamped to [0,w] and
			// [0,h]; e.g. one set byte at column 3, row 5 with w 16, h 10 gives LTRB(2, 4, 5, 7).
			max_x++; // correct bounding box 
			max_y++; // to Iu-manner
			foreGroundRectangle = Rectangle.FromLTRB( 
				(min_x-1 >= 0)?min_x-1:0,  //do not allow negative bounds
				(min_y-1 >= 0)?min_y-1:0,  
				(max_x+1 < w)?max_x+1:w,  //catch end of each line
				(max_y+1 < h)?max_y+1:h); //catch end of matrix
		}

		/// <summary>
		/// Border callbacks handle the top (First) or lowest (Last) bit of one byte and reach into
		/// the neighbouring byte; w is the row stride in bytes, used to reach the rows above and
		/// below.
		/// </summary>
		private delegate void Morph_Func_Border_Delegate( byte *Im, byte *Om, int w);

		/// <summary>
		/// Inner callbacks handle bit positions start..end-1 of one byte, counted from the top bit.
		/// </summary>
		private delegate void Morph_Func_Inner_Delegate( byte *Im, byte *Om, int w, int start, int end );

		
		/// <summary>
		/// A pixel stays set only if its whole 3x3 neighbourhood is set.
		/// </summary>
		public void Erode_Ones()
		{
			Morph_Ones( new Morph_Func_Border_Delegate( Erode_Ones_First ), 
				        new Morph_Func_Inner_Delegate( Erode_Ones_Inner ), 
				        new Morph_Func_Border_Delegate( Erode_Ones_Last ));
		}

		/// <summary>
		/// Each set pixel sets its whole 3x3 neighbourhood.
		/// </summary>
		public void Dilate_Ones()
		{
			Morph_Ones( new Morph_Func_Border_Delegate( Dilate_Ones_First ), 
				        new Morph_Func_Inner_Delegate( Dilate_Ones_Inner ), 
				        new Morph_Func_Border_Delegate( Dilate_Ones_Last ));
		}

		/// <summary>
		/// Dilation, then erosion; each pass locks the bitmap itself and replaces it.
		/// </summary>
		public void Closing_Ones()
		{
			Morph_Ones( new Morph_Func_Border_Delegate( Dilate_Ones_First ), 
				        new Morph_Func_Inner_Delegate( Dilate_Ones_Inner ), 
				        new Morph_Func_Border_Delegate( Dilate_Ones_Last ));

			Morph_Ones( new Morph_Func_Border_Delegate( Erode_Ones_First ), 
				        new Morph_Func_Inner_Delegate( Erode_Ones_Inner ), 
				        new Morph_Func_Border_Delegate( Erode_Ones_Last ));
		}

		/// <summary>
		/// Erosion, then dilation.
		/// </summary>
		public void Opening_Ones()
		{
			Morph_Ones( new Morph_Func_Border_Delegate( Erode_Ones_First ), 
				        new Morph_Func_Inner_Delegate( Erode_Ones_Inner ), 
				        new Morph_Func_Border_Delegate( Erode_Ones_Last ));

			Morph_Ones( new Morph_Func_Border_Delegate( Dilate_Ones_First ), 
				        new Morph_Func_Inner_Delegate( Dilate_Ones_Inner ), 
				        new Morph_Func_Border_Delegate( Dilate_Ones_Last ));
		}

		/// <summary>
		/// The result goes into a zero-filled temporary, so every test reads only the unchanged
		/// input. Only rows 1..height-2 and columns 1..width-2 serve as centres, so erosion leaves
		/// the outer ring zero, while dilation can still set it from centres next to it.
		/// </summary>
		private void Morph_Ones( Morph_Func_Border_Delegate MorphFirst, 
			                     Morph_Func_Inner_Delegate MorphInner, 
			                     Morph_Func_Border_Delegate MorphLast )
		{
		    byte *Im, Om;
		    int  worg;
   		    BinaryBitmap ibmp;
		    int i, j;
			int w, w8;
			int rest;
			Bitmap hlp_bmp;

			Lock();

			int width = bitmap.Width;
			int height = bitmap.Height;
			worg = binaryBitmapData.Stride;
			w    = internalWidthBits; // w = width with zeros up to next byte
			w8   = width / 8;         // w8 = number of whole bytes in the image lines

            // w is a multiple of 32, so (width - w)&7 equals width mod 8; e.g. width 100:
            // (100-128)&7 = 4.
            rest = (width - w)&7; // rest = number of pixels in the last,
			                      // partial byte of the line

			ibmp = new BinaryBitmap( width, height ); // allocate new bitmap
			ibmp.Lock(); // lock new bitmap for fast work on bits onwards
			ibmp.Clear(0); // reset new temporary bitmap to all zero state

			for (j = 1; j < height - 1; j++)
			{
				Im = pixels + j * worg;
				Om = (byte *)ibmp.binaryBitmapData.Scan0.ToPointer() + 
					j * ibmp.binaryBitmapData.Stride;

				// treat borders seperately
				MorphInner( Im, Om, worg, 1, 7 );
				// Byte 0 gets no MorphFirst, as its top bit is border column 0.
				MorphLast ( Im, Om, worg);

				// Bytes 1..w8-2 take all eight bits.
				for (i = 1; i < w8 - 1; i++)
				{
					Im++; Om++;
					MorphFirst( Im, Om, worg );
					MorphInner( Im, Om, worg, 1, 7 );
					MorphLast( Im, Om, worg);
				}
				
				// Byte w8-1 gets bits 0..6 here; whether its last bit is a centre depends on rest.
				Im++; Om++;
				MorphFirst( Im, Om, worg );
				MorphInner( Im, Om, worg, 1, 7 );

				// The rightmost pixel always stays out as border: rest 0 drops bit 7 of byte w8-1,
				// rest 1 keeps it, rest 2 adds the top bit of byte w8, and rest 3 or more also
				// takes bits 1..rest-2; e.g. rest 4 processes pixels 96..98 of byte 12.
				switch(rest)
				{
					case 0:     
						break;
					
					case 1:     
						MorphLast( Im, Om, worg);
						break;
					
					case 2:  
						MorphLast( Im, Om, worg);
						MorphFirst( Im + 1, Om + 1, worg);
						break;
					
					default: 
						MorphLast( Im, Om, worg);
						Im++; Om++;
						MorphFirst( Im, Om, worg );
						MorphInner( Im, Om, worg, 1, rest - 1 );
						break;
				}
			}
			// zurueckkopieren des Bildes
			
			bitmap.UnlockBits( binaryBitmapData );
			// This instance is left unlocked, so callers must Lock again before bit access.
			pixels = null;

			// The temporary's Bitmap becomes this instance's and the old one is disposed; ibmp is
			// dropped without Dispose, which would free the bitmap now in use.
			hlp_bmp = ibmp.bitmap;
			hlp_bmp.UnlockBits( ibmp.binaryBitmapData );
			ibmp.pixels = null;

			if (bitmap != null)
				bitmap.Dispose();
			bitmap = hlp_bmp;
		}
  
		/// <summary>
		/// Centre is the top bit of *Im: it needs the lowest bit of the previous byte and the top
		/// two bits of this byte set in all three rows.
		/// </summary>
		private void Erode_Ones_First(byte* Im,  byte* Om,  int w )
		{
			byte *up= Im - w;

			if( ((((*(Im + w - 1)) & (*(up - 1)) & (*(Im - 1)))&1) == 1 )
				&&
				((((*(Im + w)) & (*up) & (*Im))&192) == 192) ) 
	    		*Om |= 128;
		}

		private void Erode_Ones_Inner(byte* Im, byte* Om,  int w,  int start,  int end )
		{
			int i;
			byte mask;
			// AND of the rows above, at and below: a bit survives only where its column is set in
			// all three.
			byte result = (byte)((*(Im - w) & *(Im + w) & *Im));
   
			for(i = start; i < end; i++)
			{
				// mask covers bits i-1..i+1 from the top, e.g. i 1 gives 0xE0, i 6 gives 0x07; the
				// output bit is 128>>i.
				mask = (byte)(0xE0 >> (i-1));
				if( (mask & result) == mask )
					*Om |= (byte)(128 >> i);
			}
		}

		/// <summary>
		/// Centre is bit 0: it needs the two lowest bits here and the top bit of the next byte in
		/// all three rows.
		/// </summary>
		private void Erode_Ones_Last(byte *Im, byte *Om, int w)
		{
			byte *up = Im - w;
			if(((((*(Im + w)) & (*up) & (*Im))&3) == 3 )
				&&
				((((*(Im + w + 1)) & (*(up + 1)) & (*(Im + 1)))&128) == 128) )
				*Om |= 1;
		}

		/// <summary>
		/// A set top bit sets the lowest bit of the previous byte and the top two bits of this byte
		/// in the output rows above, at and below.
		/// </summary>
		private void Dilate_Ones_First(byte* Im, byte* Om,  int w )
		{
			byte *up = Om - w;

			if(((*Im)&128) != 0)
			{
				*(up - 1) |= (byte)(1);
	    		*up       |= (byte)(128|64);
			    *(Om - 1) |= (byte)(1);
				*Om       |= (byte)(128|64);
			    *(Om + w - 1) |= (byte)(1);
				*(Om + w)     |= (byte)(128|64);
			}
		}

		private void Dilate_Ones_Inner( byte *Im,  byte *Om,  int w,  int start, int end )
		{
			int i;
			byte mask;
    		byte *up = Om - w;

			for( i = start; i < end; i++ )
			{
				// Same three-bit mask as in erosion, now written to three output rows.
				mask = (byte)(0xE0 >> (i-1));
				if(((128 >> i)&(*Im)) != 0)
				{
					*up       |= mask;
					*Om       |= mask;
					*(Om + w) |= mask;
				}
			}
		}

		private void Dilate_Ones_Last(byte *Im, byte *Om, int w)
		{
			byte *up = Om - w;

			if(((*Im)&1) != 0)
			{
				*(up)     |= (byte)(1|2);
			    *(up + 1) |= (byte)(128);
				*Om       |= (byte)(1|2);
			    *(Om + 1) |= (byte)(128);
				*(Om + w)     |= (byte)(1|2);
				*(Om + w + 1) |= (byte)(128);
			}
		}
		/// <summary>
		/// Frees the current bitmap, which is the one left by the last morphology call.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (bitmap != null)
					bitmap.Dispose();
			}
		}

		public void Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
