using System;

/// <summary>
/// One view of a view configuration: its framebuffer segments, their bounding rectangle BR
/// [x0, y0, x1, y1] in wall fractions (0 to 1, growing to the right and upwards like the clip
/// space), its aspect ratio AR in wall units and its border. The segments keep their clip space
/// in -1 to 1, as the chunk file holds it.
/// </summary>
public class ViewDefinition
{
    public int numSegments;
    public FramebufferSegment[] segments;
    public double[] BR;
    public double AR;
    public bool ARLock;
    public bool showBorder;
    public double borderWidth;
    public double borderAlpha;

    public ViewDefinition(int numSegments)
    {
        // The segments are numbered 0 to numSegments - 1; a layout with other framebuffer ids sets
        // them afterwards.
        this.numSegments = numSegments;
        segments = new FramebufferSegment[numSegments];
        for (int k = 0; k < numSegments; k++)
        {
            segments[k] = new FramebufferSegment();
            segments[k].id = k;
        }
        BR = new double[4];
        AR = 1;
        borderAlpha = 1;
    }

    public ViewDefinition(ViewDefinition view)
    {
        numSegments = view.numSegments;
        segments = new FramebufferSegment[numSegments];
        for (int k = 0; k < numSegments; k++)
            segments[k] = new FramebufferSegment(view.segments[k]);
        BR = (double[])view.BR.Clone();
        AR = view.AR;
        ARLock = view.ARLock;
        showBorder = view.showBorder;
        borderWidth = view.borderWidth;
        borderAlpha = view.borderAlpha;
    }

    /// <summary>
    /// Places each segment in newBR where it sat in BR, so the segments keep their share of the
    /// view.
    /// </summary>
    public void updateClipspaceOfAllSegments(double[] newBR)
    {
        for (int k = 0; k < numSegments; k++)
        {
            segments[k].normalizeClipSpace();
            for (int i = 0; i < 4; i++)
            {
                int a = i % 2; // 0 for the x values, 1 for the y values
                segments[k].clipSpace[i] = newBR[a] + (segments[k].clipSpace[i] - BR[a])
                    / (BR[a + 2] - BR[a]) * (newBR[a + 2] - newBR[a]);
            }
            segments[k].deNormalizeClipSpace();
        }
    }

    /// <summary>
    /// Takes the border state from the first segment: -1 marks no border.
    /// </summary>
    public void initShowBordersFlag()
    {
        showBorder = segments[0].border[0] != -1;
        if (showBorder)
            borderWidth = segments[0].border[0];
        borderAlpha = segments[0].borderColor[3];
    }

    public void initAABBofFramebufferSegments()
    {
        BR = new double[] { Double.MaxValue, Double.MaxValue, Double.MinValue, Double.MinValue };
        for (int k = 0; k < numSegments; k++)
        {
            FramebufferSegment fb = new FramebufferSegment(segments[k]);
            fb.normalizeClipSpace();
            BR[0] = Math.Min(BR[0], fb.clipSpace[0]);
            BR[1] = Math.Min(BR[1], fb.clipSpace[1]);
            BR[2] = Math.Max(BR[2], fb.clipSpace[2]);
            BR[3] = Math.Max(BR[3], fb.clipSpace[3]);
        }
    }

    public void setAR(double[] wallExt)
    {
        AR = (BR[2] - BR[0]) * wallExt[0] / ((BR[3] - BR[1]) * wallExt[1]);
    }
}
