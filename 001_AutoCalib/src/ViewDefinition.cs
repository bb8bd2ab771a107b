using System;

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

    public ViewDefinition(int numSegments) { throw new NotImplementedException("issue 5: ViewDefinition"); }
    public ViewDefinition(ViewDefinition view) { throw new NotImplementedException("issue 5: ViewDefinition"); }
    public void updateClipspaceOfAllSegments(double[] newBR) { throw new NotImplementedException("issue 5"); }
    public void initShowBordersFlag() { throw new NotImplementedException("issue 5"); }
    public void initAABBofFramebufferSegments() { throw new NotImplementedException("issue 5"); }
    public void setAR(double[] wallExt) { throw new NotImplementedException("issue 5"); }
}
