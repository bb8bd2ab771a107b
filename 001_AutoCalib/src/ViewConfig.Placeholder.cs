using System;

public partial class ViewConfig
{
    private double[] getClipspaceOfFramebufferSegment(int id) { throw new NotImplementedException("issue 5"); }
    private double[] GetBorderOfSegement(int id) { throw new NotImplementedException("issue 5"); }
    private double[] GetBordercolorOfSegement(int id) { throw new NotImplementedException("issue 5"); }
}
