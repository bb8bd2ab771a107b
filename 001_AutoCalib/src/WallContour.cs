/*
 * Collects contour points one at a time, growing the array by one each call; midpointX and
 * midpointY hold running sums, not averages.
 */
using System;

public class WallContour
{
    public System.Drawing.Point[] points;
    public int numpoints;
    public double midpointX;
    public double midpointY;

    public WallContour()
    {
        numpoints = 0;
        midpointX = 0;
        midpointY = 0;
	}

    public void AddPoint(float x, float y)
    {
        Array.Resize(ref points, ++numpoints);
        // The cast truncates toward zero (2.7 becomes 2), while the sums below keep the unrounded
        // float values.
        points[numpoints - 1].X = (int)x;
        points[numpoints - 1].Y = (int)y;
        midpointX += x;
        midpointY += y;
	}
}
