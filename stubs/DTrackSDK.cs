// Stand-in for the A.R.T. DTrack SDK: the program only declares a pointer to its tracker
// object (MainWindow.dt) and never uses it, so it is an opaque struct here.
public struct DTrackSDK
{
}
