/*
 * Holds one projector's parameters as public fields with get_/set_ accessors, several of which
 * read or write raw pointers for unmanaged callers. The default constructor fixes the array sizes
 * (four offsets, two resolution values, four colors), and the pointer accessors copy exactly the
 * current array lengths, so a caller's buffer must hold at least that many elements. Failures are
 * shown in a MessageBox and reported through the return value instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// An object that stores all the projector parameters
/// Used to emulate structure in C++
/// </summary>


public class Projector
{
    public UInt32 id;
    public UInt32 orientation;
    public UInt32[] offset;
    public UInt32[] resolution;
    /// <summary>
    /// Indexed as red, green, blue, white (0 to 3) by the color accessors.
    /// </summary>
    public UInt32[] colors;
    /// <summary>
    /// Two doubles per point: set_PolygonPoints stores count*2 values, and it stays null until set.
    /// </summary>
    public double[] polygonPoints;

    public int numPolyPoints;


    /// <summary>
    /// Copy Constructor
    /// </summary>
    /// <param name="prj"></param>
    public Projector(Projector prj)
    {
        // Deep copies, so the new projector never shares arrays with prj; prj's resolution, offset
        // and colors must be non-null or this throws.
        resolution = new UInt32[prj.resolution.Length];
        Array.Copy(prj.resolution, resolution, resolution.Length); //Copy int array

        offset = new UInt32[prj.offset.Length];
        Array.Copy(prj.offset, offset, offset.Length);

        colors = new UInt32[prj.colors.Length];
        Array.Copy(prj.colors, colors, colors.Length);

        id = prj.id;
        orientation = prj.orientation;

        // polygonPoints stays null when the source has none.
        if (prj.polygonPoints != null)
        {
            polygonPoints = new double[prj.polygonPoints.Length];
            Array.Copy(prj.polygonPoints, polygonPoints, polygonPoints.Length);
        }
        numPolyPoints = prj.numPolyPoints;
    }

    public Projector()
    {
        id = 0;
        orientation = 0;
        offset = new UInt32[4];
        resolution = new UInt32[2];
        colors = new UInt32[4];
        numPolyPoints = 0;
    }

    //Getters & Setters
    public void set_ID(UInt32 id)
    {
        this.id = id;
    }

    public UInt32 get_ID()
    {
        return id;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool get_Resolution(UInt32* buffer)
    {
        Exception err = null;
        try
        {
            // Copies resolution.Length values (two by default); any exception is caught, shown,
            // and turned into false.
            for (int i = 0; i < resolution.Length; i++)
            {
                buffer[i] = resolution[i];
            }
        }
        catch (Exception ex)
        {
            err = ex;
            MessageBox.Show(string.Format("Error in Projector::get_Resolution: {0}", err.Message));
            return false;
        }

        return true;
    }

    public UInt32 get_Resolution(int index)
    {
        // Only indices 0 and 1 are accepted; anything else shows a message and returns
        // UInt32.MaxValue as a sentinel.
        if (index == 0 || index == 1)
        {
            return resolution[index];
        }
        else
        {
            MessageBox.Show("Error in Projector::get_Resolution: Index out of range");
            return UInt32.MaxValue;
        }
    }

    public unsafe void set_Resolution(UInt32* resolution)
    {
        for (int i = 0; i < this.resolution.Length; i++)
        {
            this.resolution[i] = resolution[i];
        }
    }

    public void set_Resolution(int value, int index)
    {
        // No range check, so an index past the array throws; a negative value wraps on the cast,
        // e.g. -1 becomes 4294967295.
        resolution[index] = (UInt32)value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool get_Offset(UInt32* buffer)
    {
        Exception err = null;
        try
        {
            for (int i = 0; i < offset.Length; i++) 
            {
                buffer[i] = offset[i];
            }
        }
        catch (Exception ex)
        {
            err = ex;
            MessageBox.Show(string.Format("Error in Projector::get_Offset: {0}", err.Message));
            return false;
        }

        return true;
    }

    public UInt32 get_Offset(UInt32 index)
    {
        // The bound of 4 matches the default offset size; index is unsigned, so negatives cannot
        // reach here.
        if (index < 4)
        {
            return offset[index];
        }
        else
        {
            MessageBox.Show("Error in Projector::get_Offset: Index out of range");
            return UInt32.MaxValue;
        }
    }

    public void set_Offset(UInt32 offset, UInt32 index)
    {
        this.offset[index] = offset;
    }

    public unsafe void set_Offset(UInt32* offset)
    {
        for (int i = 0; i < this.offset.Length; i++)
        {
            this.offset[i] = offset[i];
        }
    }

    public void set_Offset(UInt32[] offset)
    {
        // Keeps the caller's array itself rather than copying it, so later edits by the caller
        // show up here, and a different length changes how many values get_Offset(UInt32*) writes.
        this.offset = offset;
    }

    public UInt32[] get_Colors()
    {
        return colors;
    }

    public UInt32 get_Red()
    {
        return colors[0];
    }

    public UInt32 get_Green()
    {
        return colors[1];
    }

    public UInt32 get_Blue()
    {
        return colors[2];
    }

    public UInt32 get_White()
    {
        return colors[3];
    }

    public void set_Colors(UInt32[] colors)
    {
        // Copies into the existing four-element array; a longer input throws ArgumentException,
        // while a shorter one leaves the remaining entries unchanged.
        colors.CopyTo(this.colors, 0);
    }

    public void set_Red(UInt32 red)
    {
        colors[0] = red;
    }

    public void set_Green(UInt32 green)
    {
        colors[1] = green;
    }

    public void set_Blue(UInt32 blue)
    {
        colors[2] = blue;
    }

    public void set_White(UInt32 white)
    {
        colors[3] = white;
    }

    public UInt32 get_Orientation()
    {
        return orientation;
    }

    public void set_Orientation(UInt32 orientation)
    {
        this.orientation = orientation;
    }

    public unsafe Int32 get_PolygonPoints(float* buffer)
    {
        Exception err = null;
        try
        {
            // If polygonPoints is still null, the exception is caught and -1 is returned; each
            // double is narrowed to float.
            for (int i = 0; i < polygonPoints.Length; i++)
            {
                buffer[i] = (float)polygonPoints[i];
            }
        }
        catch (Exception ex)
        {
            err = ex;
            MessageBox.Show(string.Format("Error in Projector::get_PolygonPoints: {0}", err.Message));
            return -1;
        }
        return 0;
    }

    public unsafe int set_PolygonPoints(int count, float* buffer)
    {
        Exception err = null;
        try
        {
            // count is a number of points, so count 3 reads six floats from buffer and replaces
            // any previous array.
            polygonPoints = new double[count * 2];

            for (int i = 0; i < count * 2; i++)
            {
                polygonPoints[i] = buffer[i];
            }
        }
        catch (Exception ex)
        {
            err = ex;
            MessageBox.Show(string.Format("Error in Projector::set_PolygonPoints: {0}", err.Message));
            return -1;
        }
        return 0;
    }
}
