using System;
using System.Windows.Forms;


/// <summary>
/// Settings and live state shared by the calibration tool. The class is not marked unsafe, so each
/// pointer field carries its own unsafe modifier, and the assembly must be built with unsafe code
/// allowed.
/// </summary>
public class autocalib_conf{
	
	/// <summary>
	/// These are raw pointers to chunk-file structures. The garbage collector does not track the
	/// memory they point to.
	/// </summary>
	public unsafe CRChunkFile_s* cf;
	public unsafe CRChunkBlock_s* config;
	
	public string logfilename;
	public string ServicePIN;	// passwords for the GUI
	public string ProjPIN;
	public string CalibPIN;
	public string SavePresetsPIN;
	
	public	unsafe sbyte* StdCfg;	// configuration (filename)
	public	string[] Presets;	// configuration (filename)
	public	int blankPresetSwitch;	// don't reread the cfg file at startup if this is set
	public	double[] wall_res;	// centre line/right, mid eyeline/right, base line/right
	public	int selectedVC;		/* set from the dt_viewmode message. This holds the value chosen from the wooden handheld
			          		 * saying which view to go to in vc# based dtcmodes, eg recipedt and TP */
	public	unsafe sbyte*[] ViewConfigs;
	
	/// <summary>
	/// Until this is assigned it holds DateTime.MinValue, so check it before computing an uptime
	/// from it.
	/// </summary>
	public	DateTime bootstarttime;
	
	public	string CalibMode;	// Recipe, TP, DTC, Curved, WoL, ARM, RecipeDT, TPDT
	public	bool has_WoL;		// recipedt / TPDT if in WoL mode
	public	bool has_ARM;		// recipedt / TPDT if in ARM mode (non-WoL)
	
	public	string[] ProjectorWBALR;	// White point pre/post values from the projector - sethowbpointpost etc.
	public	string[] ProjectorWBALG;	// White point red bpoint 12"/20" values from the projector
	public	string[] ProjectorWBALB;	// White point blue bpoint 12"/20" values from the projector
	public	string[] ProjectorBright;	// RDU brightness values
	
	public	int	DTPort;			// port to listen for DT commands on
	public	unsafe sbyte* DTIP;		// IP address to bind (:: if NULL)
	/// <summary>
	/// The count is stored apart from ProjectorIPs, so whoever fills one must update the other to
	/// keep them in step.
	/// </summary>
	public	int numProjectorIPs;		// Number of projector IPs (used in the Calib package which will talk to all and need to verify all is well)
	public	string[]	ProjectorIPs;	// array of projector IPs
	public	byte[][] CustomerMacs;		// array of Customer application macs
	
	/// <summary>
	/// The flag is inverted: the field defaults to 0, which means the WLAN counts as always
	/// enabled.
	/// </summary>
	public	int	has_WLAN;		// 0=if always enabled, 1=if not
	public	string	WLAN_AP_IP;		// IP for machine on WLAN
	
	/// <summary>
	/// All three start false, so nothing counts as alive until a check sets it.
	/// </summary>
	public	bool	PP_alive;
	public	bool	NET_alive;
	public	bool	PROJECTORS_alive;
	
	public	int	ping_timeout;
	public	int	ping_interval;
	public	uint	MaxFailCount;
	public	uint	MaxFailCountWarning;
	
	/// <summary>
	/// Each state defaults to 0, so power reads as off and standby and freeze as unknown until they
	/// are set.
	/// </summary>
	public	short	powerstate;	/* state of projector power 0=off 1=on 2=outofstandby 3=cooling*/
	public	short	standbyState;	/* 0=unknown 1=off 2=on */
	public	short	freezeState;	/* 0=unknown 1=off 2=on */
	/// <summary>
	/// Each count is kept apart from its array and must track the entries actually filled in.
	/// </summary>
	public	int	numCustomerMacs;
	public	int	numCustomerIPs;
	public	int 	numCustomerUAs;
	public	string[] CustomerIPs; // Array of customer IPs we've seen recently
	public	string[] CustomerUAs;	// Array of UA strings we've got from the connected application (eg DataCollection) per customer

	public	int[]	toggleStereo;	// Don't toggle projector state in stereo
	public	int[]	toggleViewMode;	// Don't switch views (apply templates) for this mode
	
	// A temporary copy of the toggle modes, used in TP (and DataCollection)
	// so that we can override the view mode if the user wants no view mode change
	public	int[]	tempToggleStereo;
	public	int[]	tempToggleViewMode;
	public	int	togglesAreTemp;
	
	public	int	current_viewMode;
	
	public	string CUIP;	// ViewRight CUI IP - when non-NULL, sent messages via a CUI since projector does not know viewmode and stereo
	public	string CVIP;	// ViewRight CVIP    - where to send CUI messages to
	public	int	calutil_port; // Port of calibutild which we talk to
	public	int	calview_port; // Port of calibviewd which we talk to
	public unsafe	sbyte* CUIPchars;
	public unsafe	sbyte* CVIPchars;
	public	byte[] PPmac;	// Originator mac for normal pjlink traffic (usually PP, but maybe WDD or Svc if those are first)
	public	decimal[] calibhelperIP;	// IP of calibviewd and calibutild
	public	uint calibviewsock;
	public	uint calibutilsock;
	public	int network_timeout;
	
	public	int	numProjs;	// detected number of projectors that we need to be calibrated
	public	int	[] alignment;	// whether this projector is a left or right projector
	public	Projector [] projectors;	// information about each projector (0=right/top/bottom,1=left,...)
	
	//These values all relate to one camera
	//	- linewidth, threshold and templatedetection only used in checkerboard position detection
	public	int	m;	// number of pixels the checkerboard sensor has horizontally (debug only)
	public	int	n;	// number of pixels the checkerboard sensor has vertically (debug only)
	public	int	linewidth;	// a 4-way filter is applied to the image, where the filter/masks are like tiny plusses in 4 rotations
 	public	int	threshold;	// every pixel darker than this value can be removed
	public	int	templatedetection;
	public	int	separation;	// the off center distance camera to the center of projection, in millimeters
	public		double cutoff;	// This says what percentage of the image should be accepted as possible checkerboard position

	// relates to the camera capture and the attached hardware
	public	string	CamModel;
	public	int	CamCaptureMode;
	public	double[] CamResolution;
	public	uint[] CamMargin;
	public	double[] CamFocalLength;
	public	double[] CamCenter;
	public	double[] CamDistortion;

	public	unsafe sbyte* pictureViewerPath2D;
	public	unsafe sbyte* pictureViewerPath3D;
	public	int pictureViewerIs3D;

}
