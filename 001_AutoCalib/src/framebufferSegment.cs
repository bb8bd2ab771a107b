/*
 * Holds one framebuffer segment: an id, a pin, and four-element arrays for clip coordinates,
 * border and border color. It has a deep-copying constructor and converts the clip coordinates
 * between the [-1, 1] and [0, 1] ranges.
 */
using System;
using System.Collections.Generic;

public class FramebufferSegment
{
    // Segment-ID
    public int id;

    // pin to which this fb gets remapped
    public int pin;

    // coords
    public double[] clipSpace;

    // borders
    public double[] border;

    // border color
    public double[] borderColor;

    // C'tor
    public FramebufferSegment(FramebufferSegment fb)
    {
        // Fresh arrays keep the copy from sharing storage with fb.
        clipSpace = new double[4];
        border = new double[4];
        borderColor = new double[4];
        fb.clipSpace.CopyTo(clipSpace, 0);
        fb.border.CopyTo(border, 0);
        fb.borderColor.CopyTo(borderColor, 0);

        id = fb.id;
        pin = fb.pin;
    }

    public FramebufferSegment()
    {
        id = -1;
        pin = -1;
        clipSpace = new double[4];
        border = new double[4];
        borderColor = new double[4];
    }

    public void normalizeClipSpace()
    {
        for (int i = 0; i < clipSpace.Length; i++)
        {
            // Maps -1 to 0, 0 to 0.5 and 1 to 1; deNormalizeClipSpace undoes it.
            clipSpace[i] = 0.5 * clipSpace[i] + 0.5;
        }
    }

    public void deNormalizeClipSpace()
    {
        for (int i = 0; i < clipSpace.Length; i++)
        {
            clipSpace[i] = 2 * clipSpace[i] - 1;
        }
    }
}
