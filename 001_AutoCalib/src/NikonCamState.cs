/*
 * Caches one Nikon camera's settings and capability list, read through the library's NikonDevice,
 * behind a single Mutex that most methods take. getCaps stores the capability list first, then
 * fills each field through typed getters that consult it, so unsupported capabilities yield null,
 * 0 or false without a device call; resetCaps empties every field and clears isPresent. The
 * setNikonCap overloads write one value with up to three attempts, and nikonCapChanged refreshes
 * the field named by a status change. cameraAutoSetup chains these into a calibration setup that
 * ends in an exposure search and focus. Methods nest calls while holding the mutex, which its
 * owning thread may re-acquire.
 */
using System;
using System.Windows.Forms;
using Nikon;
using System.Threading;
using System.Runtime.InteropServices;
using System.Linq;

// Class describing the Status of a Nikon Camera with all Status and Capability Infos
public class NikonCamState
{
	/// <summary>
	/// Gate for almost every method: getCapIndex, capIsSetable, getCapInfo, both findEnumIndex
	/// overloads, getCaps and the setters do nothing useful while it is false. No method in this
	/// class sets it true. resetCaps sets it false, and the constructor and every failed getCaps
	/// call resetCaps.
	/// </summary>
	public bool isPresent;
	/// <summary>
	/// Only resetCaps writes this flag in this class, and it sets it to false.
	/// </summary>
	public bool isCapturing;
	/// <summary>
	/// Raw live view value read from the Liveview capability. doFocus takes its camera autofocus
	/// path only when it is 0, and cameraAutoSetup writes 0 to switch live view off.
	/// </summary>
	public uint isLiveView;
	/// <summary>
	/// Result of the last doFocus call; resetCaps clears it.
	/// </summary>
	public bool isFocussed;
	/// <summary>
	/// Mirrors the LockCamera capability as last read by getCaps or nikonCapChanged, not the
	/// outcome of the lock request in cameraAutoSetup.
	/// </summary>
	public bool isLocked;
	/// <summary>
	/// While this is true, nikonCapChanged skips all reading and only reports a change. In this
	/// class only resetCaps writes it, and it writes false.
	/// </summary>
	public bool switchesToLiveviewMode;

	/// <summary>
	/// Device handle used for every camera call. resetCaps leaves it in place, so it outlives the
	/// cached settings it feeds.
	/// </summary>
	public NikonDevice nikonDevice;
	public string lensinfo;
	public string nikonDevicename;
	public int batterylevel;
	/// <summary>
	/// Capability list as returned by GetCapabilityInfo. It is null until getCaps succeeds and
	/// again after resetCaps. isSupported, capIsSetable and getCapInfo all find entries by a linear
	/// search of it, and nikonCapChanged replaces single entries in place.
	/// </summary>
	public NkMAIDCapInfo[] capabilities;

	/// <summary>
	/// Each NikonEnum field below holds the camera's value list plus the selected Index. A field is
	/// null when its capability is unsupported, because getNikonEnumCap then returns null.
	/// cameraAutoSetup changes their Index before writing them back.
	/// </summary>
	public NikonEnum shootingmode;
	public bool enablebracketing;
	public uint hdrmode;
	/// <summary>
	/// Starts at 1 after resetCaps rather than 0, and cameraAutoSetup writes 1 as well.
	/// </summary>
	public uint continuousshootingnum;

	public NikonEnum exposuremode;
	public NikonEnum aperture;
	public NikonEnum shutter;
	public NikonEnum sensitivity;
	public bool isocontrol;
	public uint activedlighing;

	/// <summary>
	/// Null when ExposureComp is unsupported. cameraAutoSetup sets its Value to 0.0 and writes the
	/// range back.
	/// </summary>
	public NikonRange exposurecompensation;
	/// <summary>
	/// Last exposure reading. getCaps and nikonCapChanged store a single read, and
	/// getMeanExposureValue overwrites it with an average.
	/// </summary>
	public double exposurestatus;

	public NikonEnum imagesize;
	public NikonEnum compressionlevel;
	public NikonEnum picturecontrol;
	public uint jpegcompressionpolicy;

	public bool noisereduction;
	public uint imagecolorspace;
	public uint meteringmode;

	/// <summary>
	/// The uint mode fields hold the camera's raw value and read as 0 when the capability is
	/// unsupported, so a 0 here may mean either case.
	/// </summary>
	public uint focusmode;
	public uint afmode;
	public NikonEnum focusareamode;
	public NikonEnum focuspreferredarea;
	public NikonEnum afspriority;
	public NikonEnum afcpriority;
	public uint aflockonex;
	public NikonEnum afmodeAtLiveview;
	public uint liveViewAF;

	public NikonEnum wbmode;
	public bool shootnocard;
	public uint vignettecontrol;
	public uint autodistortion;

	// Mutex for Camera-Access handling (OPEN...CLOSE)
	public Mutex cameraMutex = new Mutex();

	// Constructor
	public NikonCamState()
	{
		// The field initializer has already created cameraMutex before this body runs, which
		// resetCaps needs. A new instance therefore starts with isPresent false and no capability
		// list.
		resetCaps();
	}

	// gettters and setters

	// returns the position of the capability i in the Array capabilities
	// returns -1 if not found
	public int getCapIndex(eNkMAIDCapability cap)
	{
		// Linear search over the cached capability list. The mutex is taken even when callers such
		// as isSupported already hold it. A Mutex lets its owning thread acquire it again, and
		// each WaitOne here is balanced by one ReleaseMutex.
		cameraMutex.WaitOne();
		int retval = -1;
		// Returns -1 when the camera is absent or the ID is not listed. If an ID appeared twice,
		// the loop would keep the last position. For example, with entries [A, B, C] and cap C the
		// result is 2.
		if (this != null)
			if (isPresent)
				for (int k = 0; k < capabilities.Length; k++)
					if (capabilities[k].ulID == cap)
						retval = k;

		cameraMutex.ReleaseMutex();
		// GC.KeepAlive keeps this instance reachable up to here. The same release-then-KeepAlive
		// pair ends most methods below.
		GC.KeepAlive(this);
		return retval;
	}

	// return true if the cap is supported
	public bool isSupported(eNkMAIDCapability cap)
	{
		// A capability counts as supported when its ID appears in the cached list. The null check
		// covers the state after resetCaps. When isPresent is false, getCapIndex returns -1, so
		// the answer is false as well.
		cameraMutex.WaitOne();
		int index;
		bool retval = false;
		if (this != null)
			if (capabilities != null)
			{
				// find the index of the capability structure
				index = getCapIndex(cap);

				// getCapIndex only yields -1 or a valid position, so in practice this tests for a
				// hit.
				if (index > -1 && index < capabilities.Length)
					retval = true;
			}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// return true if the cap is setable
	public bool capIsSetable(eNkMAIDCapability cap)
	{
		// True only when the camera is present, lists the capability, and its entry reports
		// CanSet. Every setNikonCap overload tests this before touching the device.
		cameraMutex.WaitOne();
		int index;
		bool retval = false;
		if (this != null)
			if (isPresent)
			{
				// find the index of the capability structure
				index = getCapIndex(cap);

				if (index > -1 && index < capabilities.Length)
				{
					// CanSet reflects the cached entry. A permission change on the camera is seen
					// only after getCaps, or nikonCapChanged with reReadCAP, refreshes that entry.
					retval = capabilities[index].CanSet();
				}
			}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// return the capability structure of the marked capability if found
	// return an empty structure if not found
	public NkMAIDCapInfo getCapInfo(eNkMAIDCapability cap)
	{
		cameraMutex.WaitOne();
		int index;
		// A default-constructed NkMAIDCapInfo is returned when the camera is absent or the
		// capability is not listed, so callers must judge the result by its contents.
		NkMAIDCapInfo retval = new NkMAIDCapInfo();
		if (this != null)
			if (isPresent)
			{
				// find the index of the capability structure
				index = getCapIndex(cap);

				if (index > -1 && index < capabilities.Length)
				{
					retval = capabilities[index];
				}
			}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// return the index of an enum according to its value
	public int findEnumIndex(NikonEnum e, uint u)
	{
		cameraMutex.WaitOne();
		int i;
		int retval = -1;
		if (this != null)
			if (isPresent)
			{
				// Compares each listed value with u. The last matching position wins, and -1 means
				// none matched; cameraAutoSetup assigns that result to Index unchanged.
				for (i = 0; i < e.Length; ++i)
				{
					uint utmp = (uint)e.GetEnumValueByIndex(i);
					if (utmp == u)
					{
						retval = i;
					}
				}
			}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// return the index of an enum according to its value
	public int findEnumIndex(NikonEnum e, String str)
	{
		cameraMutex.WaitOne();
		int i;
		int retval = -1;
		if (this != null)
			if (isPresent)
			{
				for (i = 0; i < e.Length; ++i)
				{
					// string.Equals(object) is true only when the stored value is a string with
					// the same characters. So "1/40" matches an entry whose value is the string
					// "1/40" but not a numeric value.
					if (str.Equals(e.GetEnumValueByIndex(i)))
					{
						retval = i;
					}
				}
			}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// return nikonDevice.GetString(eNkMAIDCapability) if supported
	// else returns null
	public String getNikonStringCap(eNkMAIDCapability cap)
	{
		// The typed getters share one pattern: consult the cached capability list, call the device
		// only for a listed capability, and otherwise return a default (null here). A
		// NikonException from the device is not caught; the finally releases the mutex and the
		// exception reaches the caller, which is how getCaps learns of a failure.
		String retval = null;
		cameraMutex.WaitOne();

		try
		{
			if (isSupported(cap))
				retval = nikonDevice.GetString(cap);
		}
		finally
		{
			cameraMutex.ReleaseMutex();
		}
		GC.KeepAlive(this);
		return retval;
	}
	// return nikonDevice.GetEnum(eNkMAIDCapability) if supported
	// else returns null
	public NikonEnum getNikonEnumCap(eNkMAIDCapability cap)
	{
		// Returns null for an unlisted capability, so any NikonEnum field can be null after
		// getCaps.
		NikonEnum retval = null;
		cameraMutex.WaitOne();

		try
		{
			if (isSupported(cap))
				retval = nikonDevice.GetEnum(cap);
		}
		finally
		{
			cameraMutex.ReleaseMutex();
		}
		GC.KeepAlive(this);
		return retval;
	}
	// return nikonDevice.GetRange(eNkMAIDCapability) if supported
	// else returns null
	public NikonRange getNikonRangeCap(eNkMAIDCapability cap)
	{
		// Null for an unlisted capability; exposurecompensation is filled this way.
		NikonRange retval = null;
		cameraMutex.WaitOne();

		try
		{
			if (isSupported(cap))
				retval = nikonDevice.GetRange(cap);
		}
		finally
		{
			cameraMutex.ReleaseMutex();
		}
		GC.KeepAlive(this);
		return retval;
	}
	// return nikonDevice.GetFloat(eNkMAIDCapability) if supported
	// else returns 0
	public double getNikonFloatCap(eNkMAIDCapability cap)
	{
		// An unlisted capability reads as 0.0, which getMeanExposureValue then averages like a
		// real reading.
		cameraMutex.WaitOne();
		double retval = 0.0;

		try
		{
			if (isSupported(cap))
				retval = nikonDevice.GetFloat(cap);
		}
		finally
		{
			cameraMutex.ReleaseMutex();
		}
		GC.KeepAlive(this);
		return retval;
	}
	// return nikonDevice.GetUnsigned(eNkMAIDCapability) if supported
	// else returns 0
	public uint getNikonUnsignedCap(eNkMAIDCapability cap)
	{
		// Returns 0 for an unlisted capability; most uint mode fields are filled through this.
		cameraMutex.WaitOne();
		uint retval = 0;

		try
		{
			if (isSupported(cap))
				retval = nikonDevice.GetUnsigned(cap);
		}
		finally
		{
			cameraMutex.ReleaseMutex();
		}
		GC.KeepAlive(this);
		return retval;
	}
	// return nikonDevice.GetInteger(eNkMAIDCapability) if supported
	// else returns 0
	public int getNikonIntegerCap(eNkMAIDCapability cap)
	{
		// Returns 0 for an unlisted capability; in this class only batterylevel is filled this
		// way.
		cameraMutex.WaitOne();
		int retval = 0;

		try
		{
			if (isSupported(cap))
				retval = nikonDevice.GetInteger(cap);
		}
		finally
		{
			cameraMutex.ReleaseMutex();
		}
		GC.KeepAlive(this);
		return retval;
	}
	// return nikonDevice.GetBoolean(eNkMAIDCapability) if supported
	// else returns False
	public bool getNikonBooleanCap(eNkMAIDCapability cap)
	{
		// Returns false for an unlisted capability, so a missing LockCamera reads as unlocked.
		cameraMutex.WaitOne();
		bool retval = false;

		try
		{
			if (isSupported(cap))
				retval = nikonDevice.GetBoolean(cap);
		}
		finally
		{
			cameraMutex.ReleaseMutex();
		}
		GC.KeepAlive(this);
		return retval;
	}

	// if the capability of dependet CAPS has changed due to a changed capability
	// all dependets are re-readen
	public bool updateRelatedCaps(eNkMAIDCapability cap)
	{
		// The cap argument is not used. Every caller gets a full getCaps, which re-reads the
		// capability list and every cached field and returns its success flag.
		bool retval = getCaps();
		return retval;
	}

	// Read and store all Caps
	public bool getCaps()
	{
		// Reads the whole camera state. The capability list must be stored first, because each
		// getter below decides through isSupported whether to ask the device at all. With an older
		// list, the getters would skip or query capabilities by that older list.
		cameraMutex.WaitOne();
		bool retval = true;

		if (isPresent)
		{
			try
			{
				capabilities = nikonDevice.GetCapabilityInfo();
				nikonDevicename = nikonDevice.Name;
				// Each getter takes the already-held mutex again and releases it, leaving this
				// method's own hold in place.
				lensinfo = getNikonStringCap(eNkMAIDCapability.kNkMAIDCapability_AttachedLens);
				shootingmode = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_ShootingMode);
				exposuremode = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_ExposureMode);
				aperture = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_Aperture);
				shutter = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed);
				sensitivity = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_Sensitivity);
				isocontrol = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_IsoControl);
				meteringmode = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_MeteringMode);
				exposurestatus = getNikonFloatCap(eNkMAIDCapability.kNkMAIDCapability_ExposureStatus);
				imagesize = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_ImageSize);
				compressionlevel = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_CompressionLevel);
				jpegcompressionpolicy = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy);
				focusmode = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_FocusMode);
				focusareamode = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode);
				focuspreferredarea = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_FocusPreferredArea);
				afspriority = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_AFsPriority);
				afcpriority = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_AFcPriority);
				aflockonex = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx);
				afmode = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_AFMode);
				autodistortion = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_AutoDistortion);
				picturecontrol = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_PictureControl);
				wbmode = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_WBMode);
				activedlighing = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting);
				vignettecontrol = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_VignetteControl);
				shootnocard = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_ShootNoCard);
				noisereduction = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_NoiseReduction);
				enablebracketing = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_EnableBracketing);
				batterylevel = getNikonIntegerCap(eNkMAIDCapability.kNkMAIDCapability_BatteryLevel);
				isLocked = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_LockCamera);
				isLiveView = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_Liveview);
				afmodeAtLiveview = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView);
				liveViewAF = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_LiveViewAFArea);
				imagecolorspace = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_ImageColorSpace);
				hdrmode = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_HDRMode);
				exposurecompensation = getNikonRangeCap(eNkMAIDCapability.kNkMAIDCapability_ExposureComp);
				continuousshootingnum = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_ContinuousShootingNum);
			}
			catch (NikonException ex)
			{
				// Any NikonException from a getter stops the sequence partway. resetCaps then
				// discards the partial state and sets isPresent false, so later getCaps calls
				// return false until the flag is set true again.
				retval = false;
				resetCaps();
			}
		}
		else
		{
			// Without a present camera nothing is read and the state is cleared, so getCaps
			// returns false.
			retval = false;
			resetCaps();
		}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// Reset all Variables
	public void resetCaps()
	{
		// Puts every cached field back to its empty value under the mutex. Strings get display
		// placeholders instead of null, NikonEnum and NikonRange fields become null, and numbers
		// become 0 except continuousshootingnum.
		cameraMutex.WaitOne();
		isPresent = false;
		nikonDevicename = "No Camera";
		lensinfo = "No Lens";
		isCapturing = false;
		// With no list, isSupported returns false and every typed getter returns its default
		// without calling the device.
		capabilities = null;
		shootingmode = null;
		exposuremode = null;
		aperture = null;
		shutter = null;
		sensitivity = null;
		isocontrol = false;
		meteringmode = 0;
		exposurestatus = 0.0;
		imagesize = null;
		compressionlevel = null;
		jpegcompressionpolicy = 0;
		focusmode = 0;
		afmode = 0;
		focusareamode = null;
		focuspreferredarea = null;
		afspriority = null;
		afcpriority = null;
		aflockonex = 0;
		afmodeAtLiveview = null;
		liveViewAF = 0;
		switchesToLiveviewMode = false;

		autodistortion = 0;
		picturecontrol = null;
		wbmode = null;
		activedlighing = 0;
		vignettecontrol = 0;
		shootnocard = false;
		noisereduction = false;
		enablebracketing = false;
		imagecolorspace = 0;
		hdrmode = 0;
		exposurecompensation = null;
		continuousshootingnum = 1;
		batterylevel = 0;
		isLocked = false;
		isFocussed = false;
		isLiveView = 0;

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
	}

	// nikonDevice.SetString(eNkMAIDCapability, string)
	//
	public bool setNikonCap(eNkMAIDCapability cap, string s, RichTextBox logRichTextBox)
	{
		// Writes a string value with retries. It runs only when the camera is present and
		// capIsSetable allows the capability; otherwise it returns false without a device call.
		// Each NikonException costs one retry and a 25 ms pause, and at most three attempts are
		// made.
		uint retry;
		bool retval = false;

		cameraMutex.WaitOne();
		if (this != null)
			if (isPresent)
				if (capIsSetable(cap))
				{
					retry = 0;
					// Trace: fail, fail, succeed leaves retry at 2 and returns true. Three
					// failures leave retry at 3, log the abort text and return false. Exceptions
					// other than NikonException are not caught here.
					do
					{
						try
						{
							nikonDevice.SetString(cap, s);
							retval = true;
						}
						catch (NikonException ex)
						{
							retry++;
							// The pause runs before the next attempt and also after the last
							// failure.
							Thread.Sleep(25);
							if (logRichTextBox != null)
							{
								// The device message is written first, followed on the same line
								// by the retry count or the abort note. Nothing is logged when the
								// box is null.
								logRichTextBox.AppendText(string.Format("{0}", ex.Message));
								if (retry < 3)
									logRichTextBox.AppendText(string.Format("--> Retry count: {0}.\n", retry));
								else
									logRichTextBox.AppendText(string.Format("--> Aborting...\n", ex.Message));
							}
						}
					} while (!retval &&(retry < 3));
				}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// nikonDevice.SetBoolean(eNkMAIDCapability, boolean)
	//
	public bool setNikonCap(eNkMAIDCapability cap, bool b, RichTextBox logRichTextBox)
	{
		// Writes a boolean value, with the same gating and three-attempt retry loop as the string
		// overload.
		uint retry;
		bool retval = false;

		cameraMutex.WaitOne();
		if (this != null)
			if (isPresent)
				if (capIsSetable(cap))
				{
					retry = 0;
					do
					{
						try
						{
							nikonDevice.SetBoolean(cap, b);
							retval = true;
						}
						catch (NikonException ex)
						{
							retry++;
							Thread.Sleep(25);
							if (logRichTextBox != null)
							{
								logRichTextBox.AppendText(string.Format("{0}", ex.Message));
								if (retry < 3)
									logRichTextBox.AppendText(string.Format("--> Retry count: {0}.\n", retry));
								else
									logRichTextBox.AppendText(string.Format("--> Aborting...\n", ex.Message));
							}
						}
					} while (!retval &&(retry < 3));
				}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// nikonDevice.SetUnsigned(eNkMAIDCapability, unsigned int)
	//
	public bool setNikonCap(eNkMAIDCapability cap, uint u, RichTextBox logRichTextBox)
	{
		// Writes an unsigned value and is used for the raw uint mode fields; it has the same
		// gating and retry loop as the string overload.
		uint retry;
		bool retval = false;

		cameraMutex.WaitOne();
		if (this != null)
			if (isPresent)
				if (capIsSetable(cap))
				{
					retry = 0;
					do
					{
						try
						{
							nikonDevice.SetUnsigned(cap, u);
							retval = true;
						}
						catch (NikonException ex)
						{
							retry++;
							Thread.Sleep(25);
							if (logRichTextBox != null)
							{
								logRichTextBox.AppendText(string.Format("{0}", ex.Message));
								if (retry < 3)
									logRichTextBox.AppendText(string.Format("--> Retry count: {0}.\n", retry));
								else
									logRichTextBox.AppendText(string.Format("--> Aborting...\n", ex.Message));
							}
						}
					} while (!retval &&(retry < 3));
				}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// nikonDevice.SetRange(eNkMAIDCapability, NikonRangexr)
	//
	public bool setNikonCap(eNkMAIDCapability cap, NikonRange r, RichTextBox logRichTextBox)
	{
		// Writes a range value and is used for exposure compensation; it has the same gating and
		// retry loop as the string overload.
		uint retry;
		bool retval = false;

		cameraMutex.WaitOne();
		if (this != null)
			if (isPresent)
				if (capIsSetable(cap))
				{
					retry = 0;
					do
					{
						try
						{
							nikonDevice.SetRange(cap, r);
							retval = true;
						}
						catch (NikonException ex)
						{
							retry++;
							Thread.Sleep(25);
							if (logRichTextBox != null)
							{
								logRichTextBox.AppendText(string.Format("{0}", ex.Message));
								if (retry < 3)
									logRichTextBox.AppendText(string.Format("--> Retry count: {0}.\n", retry));
								else
									logRichTextBox.AppendText(string.Format("--> Aborting...\n", ex.Message));
							}
						}
					} while (!retval &&(retry < 3));
				}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// nikonDevice.SetEnum(eNkMAIDCapability, NikonEnum)
	// Using several tries because of report of NkMaidException 137 --> Device busy
	public bool setNikonCap(eNkMAIDCapability cap, NikonEnum e, RichTextBox logRichTextBox)
	{
		// Writes a NikonEnum value; callers in this class set e.Index before calling. It has the
		// same gating and retry loop as the other overloads.
		uint retry;
		bool retval = false;

		cameraMutex.WaitOne();
		if (this != null)
			if (isPresent)
				if (capIsSetable(cap))
				{
					retry = 0;
					do
					{
						try
						{
							nikonDevice.SetEnum(cap, e);
							retval = true;
						}
						catch (NikonException ex)
						{
							retry++;
							Thread.Sleep(25);
							if (logRichTextBox != null)
							{
								logRichTextBox.AppendText(string.Format("{0}", ex.Message));
								if (retry < 3)
									logRichTextBox.AppendText(string.Format("--> Retry count: {0}.\n", retry));
								else
									logRichTextBox.AppendText(string.Format("--> Aborting...\n", ex.Message));
							}
						}
					} while (!retval &&(retry < 3));
				}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	
	// return all possible en Description of cap according to the given enum engiven modeine
	public string[] getDescriptions(NikonEnum e, eNkMAIDCapability cap)
	{
		// Builds display names for a capability. For the listed capabilities the names come from
		// the matching library enum type and e is ignored. For any other capability, each value in
		// e is turned into text, and if e is null the result is null.
		cameraMutex.WaitOne();
		String[] Descriptions = null;
		int count = 0, i;
		string str = null;

		// capability with no enum, will jus returns manually setted enums to fit uniformity
		switch (cap)
		{
			// ---- ---- ---- ---- ---- Start of unsigned enums ---- ---- ---- ---- ----
			case eNkMAIDCapability.kNkMAIDCapability_ShootingMode:	// 33165
			{
				// Enum.GetNames gives every name declared in the type, not only the values this
				// camera offers, so positions here need not match the camera's NikonEnum list.
				Descriptions = Enum.GetNames(typeof(eNkMAIDShootingMode));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_ExposureMode:	// 33041
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDExposureMode));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_FocusMode:	// 33056
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDFocusMode));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_MeteringMode:	// 33046
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDMeteringMode));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_AFMode:	// 33219
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDAFMode));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy:	// 33233
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDJpegCompressionPolicy));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx:	// 33268
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDAFLockOnEx));
				break;
			}
			// ---- ---- ---- ---- ---- End of unsigned enums ---- ---- ---- ---- ----
			// ---- ---- ---- ---- ---- Start of float enums ---- ---- ---- ---- ----
			case eNkMAIDCapability.kNkMAIDCapability_PictureControl:	// 33326
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDPictureControl));
				break;
			}
			// ---- ---- ---- ---- ---- End of float enums ---- ---- ---- ---- ----
			// ---- ---- ---- ---- ---- Start of integer enums ---- ---- ---- ---- ----
			case eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting:	// 33330
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDActive));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_VignetteControl:	// 33388
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDVignetteControl));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_LiveViewAFArea:	// 33397
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDLiveViewAF));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_AutoDistortion:	// 33410
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDAutoDistortion));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView: // 33552
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDAFModeAtLiveView));
				break;
			}
			case eNkMAIDCapability.kNkMAIDCapability_HDRMode: // 33568
			{
				Descriptions = Enum.GetNames(typeof(eNkMAIDHDRMode));
				break;
			}
			// ---- ---- ---- ---- ---- End of integer enums ---- ---- ---- ---- ----
			// manual added strings because no enum is availabe in capability
			default:
			{
				// A null e with an unlisted capability leaves Descriptions null, and the caller
				// receives that null.
				if(e != null)
				{
					Descriptions = new String[e.Length];
					for (i = 0; i < e.Length; ++i)
					{
						Descriptions[i] = e.GetEnumValueByIndex(i).ToString();
					}
				}
				break;
			}
		}

		// Change everything and put kNkMAID in front of the description of enums
		if (Descriptions != null)
		{
			for (count = 0; count < Descriptions.Length; ++count)
			{
				Object o = Descriptions.GetValue(count);

				// The prefix is built from the capability name: kNkMAIDCapability_ShootingMode
				// becomes kNkMAIDShootingMode_, so a name such as kNkMAIDShootingMode_X would come
				// out as X. Names that do not contain this exact prefix stay unchanged.
				str = cap.ToString().Replace("kNkMAIDCapability_", "").Insert(0, "kNkMAID");
				str = str.Insert(str.Length, "_");
				Descriptions[count] = o.ToString().Replace(str, "");
			}
		}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);

		return Descriptions;
	}

	// return a specific en Description of cap according to the given enum engiven modeine
	// manually added names will ignored the given index
	public string getDescriptionByIndex(NikonEnum e, eNkMAIDCapability cap, int index)
	{
		// With e null, the name comes from getDescriptions by position. Index must be inside that
		// array or GetValue throws, and a capability with no names gives "". With e set, index
		// selects a value from e, and an index outside 0..Length-1 gives "".
		cameraMutex.WaitOne();
		string retval = "", str;
		Object description;
		Array arrayenum = null;
		description = null;
		str = null;

		// manual added enums in getDecriptions() do not have enums anyway
		if (e == null)
		{
			// create manual added string; a capability without names gets none and keeps ""
			arrayenum = getDescriptions(e, cap);

			if (arrayenum != null)
			{
				// fetch the string of the array by using the index
				description = arrayenum.GetValue(index);
				// getDescriptions has already removed this prefix, so this pass normally leaves
				// the text as it is.
				str = cap.ToString().Replace("kNkMAIDCapability_", "").Insert(0, "kNkMAID");
				str = str.Insert(str.Length, "_");
				retval = description.ToString().Replace(str, "");
			}
		}
		else
		{
			// check if index is in bounds
			if (index >= 0 && index < e.Length)
				retval = e.GetEnumValueByIndex(index).ToString();
		}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}

	// Check if Capabilities have changed and set values if neccessary
	public bool nikonCapChanged(bool reReadCAP, eNkMAIDCapability cap)
	{
		// Called for a camera status change of one capability. Unless live view switching is in
		// progress, it can first refresh that capability's cached entry, then it re-reads the one
		// matching field. Capabilities not in the switch fall back to a full getCaps.
		cameraMutex.WaitOne();
		bool retval = false;
		try
		{
			// When the flag is set nothing is read, but the method still returns true.
			if(!switchesToLiveviewMode)
			{
				// On reReadCAP re-read capability
				// This is part of the STATUS Callback
				if (reReadCAP && isSupported(cap))
				{
					// Replaces the stored entry in place through a ref local so later CanSet
					// checks see the new state. A capability missing from the stored array (or
					// no array, after a failed getCaps) has no entry to replace.
					NkMAIDCapInfo tempCapInfo = nikonDevice.GetCapabilityInfo(cap);
					ref NkMAIDCapInfo capinfo = ref capabilities[getCapIndex(cap)];
					capinfo = tempCapInfo;
				}

				// get capability info according to 'cap' to check the status (it will be copied and not referenced by default)
				NkMAIDCapInfo capinfo2 = getCapInfo(cap);

				// Each case re-reads only its own field through the typed getters, so an
				// unsupported capability sets that field to its default.
				switch (cap)
				{
					case eNkMAIDCapability.kNkMAIDCapability_LockCamera:
						isLocked = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_LockCamera);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_AttachedLens:
						lensinfo = getNikonStringCap(eNkMAIDCapability.kNkMAIDCapability_AttachedLens);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_ShootingMode:
						shootingmode = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_ShootingMode);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_ExposureMode:
						exposuremode = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_ExposureMode);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_Aperture:
						aperture = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_Aperture);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed:
						shutter = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_Sensitivity:
						sensitivity = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_Sensitivity);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_MeteringMode:
						meteringmode = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_MeteringMode);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_ExposureStatus:
						exposurestatus = getNikonFloatCap(eNkMAIDCapability.kNkMAIDCapability_ExposureStatus);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_ImageSize:
						imagesize = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_ImageSize);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_CompressionLevel:
						compressionlevel = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_CompressionLevel);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy:
						jpegcompressionpolicy = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_FocusMode:
						focusmode = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_FocusMode);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode:
						focusareamode = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_FocusPreferredArea:
						focuspreferredarea = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_FocusPreferredArea);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_AFsPriority:
						afspriority = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_AFsPriority);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_AFcPriority:
						afcpriority = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_AFcPriority);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx:
						aflockonex = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_AFMode:
						afmode = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_AFMode);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_PictureControl:
						picturecontrol = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_PictureControl);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_WBMode:
						wbmode = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_WBMode);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_IsoControl:
						isocontrol = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_IsoControl);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting:
						activedlighing = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_VignetteControl:
						vignettecontrol = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_VignetteControl);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_ShootNoCard:
						shootnocard = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_ShootNoCard);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_NoiseReduction:
						noisereduction = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_NoiseReduction);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_EnableBracketing:
						enablebracketing = getNikonBooleanCap(eNkMAIDCapability.kNkMAIDCapability_EnableBracketing);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_BatteryLevel:
						batterylevel = getNikonIntegerCap(eNkMAIDCapability.kNkMAIDCapability_BatteryLevel);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_Liveview:
						isLiveView = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_Liveview);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView:
						afmodeAtLiveview = getNikonEnumCap(eNkMAIDCapability.kNkMAIDCapability_AFModeAtLiveView);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_LiveViewAFArea:
						liveViewAF = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_LiveViewAFArea);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_AutoDistortion:
						autodistortion = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_AutoDistortion);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_ImageColorSpace:
						imagecolorspace = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_ImageColorSpace);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_HDRMode:
						hdrmode = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_HDRMode);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_ExposureComp:
						exposurecompensation = getNikonRangeCap(eNkMAIDCapability.kNkMAIDCapability_ExposureComp);
						break;
					case eNkMAIDCapability.kNkMAIDCapability_ContinuousShootingNum:
						continuousshootingnum = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_ContinuousShootingNum);
						break;
					// A capability with no case here replaces the whole capability list and every
					// field. If that getCaps fails, the state is reset.
					default:
						getCaps();
						break;
				}
			}

			// signal change
			retval = true;
		}
		finally
		{
			// A NikonException from a getter or from GetCapabilityInfo is not caught here. The
			// finally releases the mutex, and the exception reaches the caller instead of a return
			// value.
			cameraMutex.ReleaseMutex();
		}
		GC.KeepAlive(this);
		return retval;
	}

	// Switch Focus mode to VOICE AF or MF-P
	public bool doFocus(RichTextBox richTextBoxLog)
	{
		// Focuses once and returns whether it worked. With live view off, it starts the camera
		// autofocus and reports success without waiting for a result. With live view on, it drives
		// the manual-focus drive and polls its state.
		cameraMutex.WaitOne();

		// Set up front so that the live-view-off path, which does not check the outcome, returns
		// true unless the Start call throws.
		isFocussed = true;

		try
		{
			if (0 == isLiveView)
			{
				nikonDevice.Start(eNkMAIDCapability.kNkMAIDCapability_AutofocusCamera);
			}
			else
			{
				// Note : I recommend "pAF" or “cAF", instead of using kNkMAIDCapability_Autofocus,
				//        because kNkMAIDCapability_Autofocus is actuated only by the first-focusing after the focusing is missed once,
				//        when you would like to focus on the object constantly or use the object tracking.
				// Note : カメラをMF-Pに設定し、ネイティブのライブビュー撮影でピント合わせをします。
				if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_MfDrive, (uint)0, richTextBoxLog)) 
				{
					// Polls without a pause while the value is 18, holding the mutex the whole
					// time.
					uint mfTrying;
					do
					{
						mfTrying = getNikonUnsignedCap(eNkMAIDCapability.kNkMAIDCapability_MfDrive);
					} while (mfTrying == 18);

					// A final value of 16 counts as focused; any other value that ends the polling
					// counts as a miss.
					if (mfTrying == 16)
						isFocussed = true;
					else
						isFocussed = false;
				}
				else
					isFocussed = false;
			}
		}
		catch (NikonException ex)
		{
			// The message goes to the console and, if a log box is given, to the log box.
			Console.WriteLine(ex.Message);
			if (richTextBoxLog != null)
				richTextBoxLog.AppendText(string.Format("buttonFocus_Click: {0}\n", ex.Message));
			// Every camera error, out of focus (137) or another, means the camera did not focus.
			isFocussed = false;
		}

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return isFocussed;
	}

	// Average exposure status
	public double getMeanExposureValue(int loops)
	{
		// Averages loops readings of ExposureStatus and stores the mean in exposurestatus.
		// Example: loops 25 with readings summing to -50.0 gives -2.0. With loops 0 the division
		// is 0.0 by 0, which yields NaN. An unsupported capability contributes 0.0 per read.
		cameraMutex.WaitOne();
		int count;
		double mean = 0.0;
		for (count = 0; count < loops; ++count)
		{
			mean += getNikonFloatCap(eNkMAIDCapability.kNkMAIDCapability_ExposureStatus);
		}
		exposurestatus = mean / ((float)loops*1.0f);

		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return exposurestatus;
	}

	// Set all necessary Caps and do autofocus
	public bool cameraAutoSetup(
		uint imagesize,
		uint compressionlevel,
		RichTextBox richTextBoxLog,
		VRWall aconf)
	{
		// Drives the camera into the calibration configuration in a fixed order: live view off,
		// lock, focus mode, single shooting, manual exposure, a block of fixed settings, an
		// exposure search, focus, then AF mode 4. The parameters imagesize and compressionlevel
		// are index values that hide the fields of the same name. Returns false on a hard failure,
		// a setting error, Cancel, or an exhausted search.
		int i;

		// The mutex stays held for the whole setup, including the message boxes that wait for the
		// user, so other threads using this object block until the setup returns.
		cameraMutex.WaitOne();

		if(richTextBoxLog!=null)
			richTextBoxLog.AppendText("Camera autosetup: Starting to lock device.\n");

		// Each progress step is written to the log box when one is given, and to the camera log
		// file when aconf is given with CamLog set.
		if (aconf != null)
			if (aconf.CamLog)
				Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Starting to lock device.\n"));

		// Lock Camera - exit without unlocking the Device in case of errors
		if (isSupported(eNkMAIDCapability.kNkMAIDCapability_Liveview))
		{
			// The cached isLiveView is set to 0 and that value is written, so the field reads 0
			// even before the camera confirms.
			isLiveView = 0;
			// Turn liveview off
			if (false == setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Liveview, isLiveView, richTextBoxLog))
			{
				// A failed live view switch ends setup here, before any lock request.
				cameraMutex.ReleaseMutex();
				GC.KeepAlive(this);
				return false;
			}
		}
		// Lock the Camera
		if (isSupported(eNkMAIDCapability.kNkMAIDCapability_LockCamera))			
			if (false == setNikonCap(eNkMAIDCapability.kNkMAIDCapability_LockCamera, true, richTextBoxLog))
			{
				// Unlock Camera does not work on Z7/Z6/MirrorlessCams 20200709
				cameraMutex.ReleaseMutex();
				GC.KeepAlive(this);
				return false;
			}

		// And Update the status
		updateRelatedCaps(eNkMAIDCapability.kNkMAIDCapability_LockCamera);

		// updateRelatedCaps above re-read every field, so the checks below see the camera state
		// after the lock.
		if (richTextBoxLog != null)
			richTextBoxLog.AppendText("Camera autosetup: Device is locked.\n");

		if (aconf != null)
			if (aconf.CamLog == true)
				Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Device is locked.\n"));

		// The setup depends on the camera type
		// Due to some cameras, the method for changing the AF mode is different.

		// If the camera type is like the NIKON D500, 
		// the camera body would be inelable to set AfMode. The lens has AF mode selecting switch.
		// The camera AF mode is set according to the lens AF mode slecting switch.

		if (richTextBoxLog != null)
			richTextBoxLog.AppendText("Camera autosetup: Identifying device as type ");
		
		if (aconf != null)
			if (aconf.CamLog == true)
				Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Identifying device as type "));

		// Type A is chosen when the body lists the AFMode capability, and type B otherwise. The
		// letter is appended to the log line started above.
		if (isSupported(eNkMAIDCapability.kNkMAIDCapability_AFMode))
		{
			if (richTextBoxLog != null)
				richTextBoxLog.AppendText("A\n");

			if (aconf != null && aconf.CamLog)
				Module1.WriteLogfile(aconf.CamLogfile, String.Format("A\n"));

			// The AF mode selecting switch is on the lens already required
			if (false == capIsSetable(eNkMAIDCapability.kNkMAIDCapability_AFMode))
			{
				// check if focus switch is set properly
				do
				{
					// Asks while the lens switch is at M (afmode 3, M-FIX). Each OK rereads
					// capabilities; Cancel ends setup with false.
					if (3 == afmode)
					{
						if (DialogResult.Cancel == 
							MessageBox.Show(
								"Please set the FOCUS SWITCH of the lens to AF/M.", 
								"FOCUS SWITCH", 
								MessageBoxButtons.OKCancel ))
						{
							cameraMutex.ReleaseMutex();
							return false;
						}
						else
						{
							// AF mode has not updated yet, even if AF SW of the lens changed, 
							// so you have to read capability manually. 
							updateRelatedCaps(eNkMAIDCapability.kNkMAIDCapability_AFMode);
						}
					}
				} while (3 == afmode);	// AFMode cannot be set.
			}
			// Otherwise set AF mode to 0.
			else if(setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AFMode, (uint)0, richTextBoxLog))
			{
				// AF mode has not updated yet, so you have to read capability manually, 
				// n any other cases when change the other modes.
				updateRelatedCaps(eNkMAIDCapability.kNkMAIDCapability_AFMode);
			}
			else
			{
				// A settable AFMode that refuses the write ends setup with false.
				cameraMutex.ReleaseMutex();
				GC.KeepAlive(this);
				return false;
			}
		}
		// If the camera type is like the D3X, 
		// the camera body has the AF mode selecting switch but no lens like D3X.
		// The AF mode is set according to the AF mode selecting switch.
		else
		{
			if (richTextBoxLog != null)
				richTextBoxLog.AppendText("B\n");

			if (aconf != null && aconf.CamLog)
				Module1.WriteLogfile(aconf.CamLogfile, String.Format("B\n"));

			// check if the AF mode selecting switch is set properly
			do
			{
				// The body-switch case waits while focusmode reads 0. Each OK rereads all
				// capabilities, and Cancel ends setup with false.
				if (0 == focusmode)
				{
					if (DialogResult.Cancel == 
						MessageBox.Show(
							"Please set the FOCUS MODE Switches both of the camera and the lens to AF-S.", 
							"FOCUS MODE", 
							MessageBoxButtons.OKCancel))
					{
						cameraMutex.ReleaseMutex();
						GC.KeepAlive(this);
						return false;
					}
					else
					{
						// Focusmode has not updated yet, even if AF SW of the lens changed, 
						// so you have to read capability manually. 
						updateRelatedCaps(eNkMAIDCapability.kNkMAIDCapability_FocusMode);
					}
				}
			} while (0 == focusmode); // Focus mode cannot be set.
		} // End Autofocus (AF-S) Setting

		if (richTextBoxLog != null)
			richTextBoxLog.AppendText("Camera autosetup: Focus Mode is AF\n");

		if (aconf != null && aconf.CamLog)
			Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Focus Mode is AF\n"));

		// Set Shooting Mode==Single
		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_ShootingMode))
		{
			// shootingmode was replaced by the latest getCaps, so this selects index 0 of the
			// current value list. The change is sent with setNikonCap and the state is then
			// re-read.
			shootingmode.Index = 0;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ShootingMode, shootingmode, richTextBoxLog))
			{
				updateRelatedCaps(eNkMAIDCapability.kNkMAIDCapability_ShootingMode);
			}
			else
			{
				cameraMutex.ReleaseMutex();
				GC.KeepAlive(this);
				return false;
			}
		}
		else
		{
			do
			{
				// Non-settable case: asks the user until a reread reports single (index 0);
				// Cancel ends setup with false.
				if (0 != shootingmode.Index)
				{
					if (DialogResult.Cancel == MessageBox.Show("Please set the SHOOTING MODE to [S] manually.", "SHOOTING MODE", MessageBoxButtons.OKCancel))
					{
						cameraMutex.ReleaseMutex();
						return false;
					}
					else
					{
						updateRelatedCaps(eNkMAIDCapability.kNkMAIDCapability_ShootingMode);
					}
				}
			} while (0 != shootingmode.Index);
		}

		if (richTextBoxLog != null)
			richTextBoxLog.AppendText("Camera autosetup: Shooting Mode is Single\n");
		if (aconf != null && aconf.CamLog)
			Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Shooting Mode is Single\n"));

		// Set Camera Exposure Mode to Manual if not Manual
		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_ExposureMode))
		{
			// Index 3 of the camera's ExposureMode list is written; the non-settable branch below
			// waits for the same index.
			exposuremode.Index = 3;	// aus Qualitätsgründen immer Manual Exposur setzen
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ExposureMode, exposuremode, richTextBoxLog))
			{
				updateRelatedCaps(eNkMAIDCapability.kNkMAIDCapability_ExposureMode);
			}
			else
			{
				cameraMutex.ReleaseMutex();
				GC.KeepAlive(this);
				return false;
			}
		}
		else
		{
			do
			{
				// Each OK rereads the camera; Cancel returns false.
				if (3 != exposuremode.Index)
				{
					if (DialogResult.Cancel == MessageBox.Show("Please set the EXPOSURE MODE to [M] manually.", "EXPOSURE MODE", MessageBoxButtons.OKCancel))
					{
						cameraMutex.ReleaseMutex();
						return false;
					}
					else
					{
						updateRelatedCaps(eNkMAIDCapability.kNkMAIDCapability_ExposureMode);
					}
				}
			} while (3 != exposuremode.Index);
		}
		if (richTextBoxLog != null)
			richTextBoxLog.AppendText("Camera autosetup: Exposure Mode is M, next is setting the CAPS\n");
		if (aconf != null && aconf.CamLog)
			Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Exposure Mode is M, next is setting the CAPS\n"));

		// Set further Caps

		// init error counter
		uint error = 0;

		// Set CAPS for subjectmode
		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_AFsPriority))
		{
			// From here each setting follows one pattern: only settable capabilities are touched,
			// the cached field is changed first, and then the write is attempted. A failure
			// increments error and is logged instead of ending setup. The error count is checked
			// once every setting has been tried.
			afspriority.Index = 1; // Release
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AFsPriority, afspriority, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_AFsPriority.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_AFsPriority.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_AFcPriority))
		{
			afcpriority.Index = 1; // Release
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AFcPriority, afcpriority, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_AFcPriority.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_AFcPriority.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx))
		{
			// Raw value 3 is written, and the field keeps it even if the write fails.
			aflockonex = 3;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AFLockOnEx, aflockonex, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_AFLockOnEx.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_AFLockOnEx.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode))
		{
			// findEnumIndex compares values as strings, so this needs an entry whose value is the
			// string Single. With no such entry, Index is set to -1 before the write.
			focusareamode.Index = findEnumIndex(focusareamode, "Single");
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_FocusAreaMode, focusareamode, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_FocusAreaMode.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_FocusAreaMode.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_FocusPreferredArea))
		{
			// Matches by the numeric value 1 rather than by position.
			focuspreferredarea.Index = findEnumIndex(focuspreferredarea, (uint)1);
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_FocusPreferredArea, focuspreferredarea, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_FocusPreferredArea.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_FocusPreferredArea.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_MeteringMode))
		{
			// Raw metering value 1 is written.
			meteringmode = 1;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_MeteringMode, meteringmode, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_MeteringMode.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_MeteringMode.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_EnableBracketing))
		{
			enablebracketing = false;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_EnableBracketing, enablebracketing, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_EnableBracketing.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_EnableBracketing.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_ShootNoCard))
		{
			// The cached flag becomes true before the write, whatever the write's outcome.
			shootnocard = true;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ShootNoCard, shootnocard, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_ShootNoCard.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_ShootNoCard.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_PictureControl))
		{
			// Selects position 0 of the camera's PictureControl list, not a value lookup.
			picturecontrol.Index = 0; // Standard
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_PictureControl, picturecontrol, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_PictureControl.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_PictureControl.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting))
		{
			// Raw value 3 is written for Active D-Lighting.
			activedlighing = 3;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting, activedlighing, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_Active_D_Lighting.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_Active_D_Lighting.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_IsoControl))
		{
			isocontrol = false;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_IsoControl, isocontrol, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_IsoControl.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_IsoControl.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_AutoDistortion))
		{
			autodistortion = 1;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AutoDistortion, autodistortion, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_AutoDistortion.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_AutoDistortion.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_VignetteControl))
		{
			vignettecontrol = 1;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_VignetteControl, vignettecontrol, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_VignetteControl.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_VignetteControl.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_WBMode))
		{
			// Looked up by the string Sunny. With no such entry, Index becomes -1 before the
			// write.
			wbmode.Index = findEnumIndex(wbmode, "Sunny");
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_WBMode, wbmode, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_WBMode.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_WBMode.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy))
		{
			jpegcompressionpolicy = 1;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_JpegCompressionPolicy, jpegcompressionpolicy, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_JpegCompressionPolicy.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_JpegCompressionPolicy.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_ImageColorSpace))
		{
			imagecolorspace = 0; // nikon standard color profile.
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ImageColorSpace, imagecolorspace, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_ImageColorSpace.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_ImageColorSpace.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_NoiseReduction))
		{
			noisereduction = false;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_NoiseReduction, noisereduction, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_NoiseReduction.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_NoiseReduction.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_HDRMode))
		{
			hdrmode = 0;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_HDRMode, hdrmode, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_HDRMode.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_HDRMode.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_UserComment))
		{
			// Writes a fixed text as the user comment; enabling the comment is a separate write
			// below.
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_UserComment, "beltetro.de calibration image", richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_UserComment.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_UserComment.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_EnableComment))
		{
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_EnableComment, true, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_EnableComment.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_EnableComment.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_ContinuousShootingNum))
		{
			continuousshootingnum = 1;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ContinuousShootingNum, continuousshootingnum, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_ContinuousShootingNum.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_ContinuousShootingNum.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_CompressionLevel))
		{
			// this.compressionlevel is the cached NikonEnum; the parameter of the same name
			// supplies its Index, cast from uint to int.
			this.compressionlevel.Index = (int)compressionlevel;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_CompressionLevel, this.compressionlevel, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_CompressionLevel.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_CompressionLevel.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_ImageSize))
		{
			// this.imagesize is the cached NikonEnum; the imagesize parameter becomes its Index.
			this.imagesize.Index = (int)imagesize;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ImageSize, this.imagesize, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_ImageSize.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_ImageSize.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed))
		{
			// Sets the starting shutter entry for the exposure search below. If "1/40" is not
			// listed, the start index is -1.
			shutter.Index = findEnumIndex(shutter, "1/40");
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed, shutter, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_ShutterSpeed.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_ShutterSpeed.\n"));
			}
		}
		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_Sensitivity))
		{
			// Sets the starting sensitivity, looked up by the string 200.
			sensitivity.Index = findEnumIndex(sensitivity, "200");
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Sensitivity, sensitivity, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_Sensitivity.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_Sensitivity.\n"));
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_Aperture))
		{
			// Tries the entry 4.0 first and, if that write still fails after its retries, tries
			// 5.6. Only when both fail does error grow.
			aperture.Index = findEnumIndex(aperture, "4.0");
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Aperture, aperture, richTextBoxLog) == false)
				{
					aperture.Index = findEnumIndex(aperture, "5.6");
					if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Aperture, aperture, richTextBoxLog) == false)
					{
						error++;
						if (richTextBoxLog != null)
							richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_Aperture.\n");
						if (aconf != null && aconf.CamLog)
							Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_Aperture.\n"));
					}
			}
		}

		if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_ExposureComp))
		{
			// Sets the range's current value to 0.0 and writes the range back.
			exposurecompensation.Value = 0.0;
			if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ExposureComp, exposurecompensation, richTextBoxLog) == false)
			{
				error++;
				if (richTextBoxLog != null)
					richTextBoxLog.AppendText("Camera autosetup: Failed shuttter kNkMAIDCapability_ExposureComp.\n");
				if (aconf != null && aconf.CamLog)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed kNkMAIDCapability_ExposureComp.\n"));
			}
		}

		// Any failed setting ends setup with false here, after every setting has been tried and
		// before exposure tuning or focus.
		if (error > 0)
		{
			if (richTextBoxLog != null)
				richTextBoxLog.AppendText("Camera autosetup: Failed while setting the CAPS.\n");
			if (aconf != null && aconf.CamLog)
				Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Failed while setting the CAPS.\n"));
			cameraMutex.ReleaseMutex();
			GC.KeepAlive(this);
			return false;
		}
		else
		{
			if (richTextBoxLog != null)
				richTextBoxLog.AppendText("Camera autosetup: Finished setting CAPS, start tuning the EV values.\n");
			if (aconf != null && aconf.CamLog)
				Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Finished setting CAPS, start tuning the EV values.\n"));

			// Set direct mode and switch focusgrid on
			if (aconf != null)
			{
				// With aconf given, the wall is switched to direct mode and a focus grid is shown
				// before the exposure readings begin.
				aconf.netCommands.switchToCalibHelperDIRECTMode();
				aconf.showFocusGrid();
			}

			// Go to exposure -- Aperture wird immer zuerst komplett ausgenutzt und dann erst ISO erhöht.
			bool adjustingdone = false;

			// The first loop raises exposure until a 25-reading mean is at least -1.8. Each pass
			// moves one setting by one index: aperture down while its index is above 1, then
			// shutter down while above 2, then sensitivity up while below Length-4. When none can
			// move, setup fails. Example: mean -2.3 with aperture.Index 5 sets it to 4 and
			// measures again.
			while (!adjustingdone)
			{
				// Check exposurestatus ~ -2.0<x<0
				double exposuretweak = getMeanExposureValue(25);
				if (exposuretweak < -1.8) // kleinere Blende
				{
					if (1 < aperture.Index)
					{
						i = aperture.Index; --i; aperture.Index = i;
						if (!setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Aperture, aperture, richTextBoxLog))
						{
							cameraMutex.ReleaseMutex();
							GC.KeepAlive(this);
							return false;
						}
					}
					else if (2 < shutter.Index)	// ash die kleinste Blende zum 1. Mal erreicht ist, nimm die Verschlusszeit hoch.
					{
						i = shutter.Index; --i; shutter.Index = i;
						if (!setNikonCap(eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed, shutter, richTextBoxLog))
						{
							cameraMutex.ReleaseMutex();
							GC.KeepAlive(this);
							return false;
						}
					}
					else if (sensitivity.Index < sensitivity.Length - 4) // dann noch ISO
					{
						// Sensitivity moves upward in index, the opposite direction to aperture
						// and shutter in this loop.
						i = sensitivity.Index; ++i; sensitivity.Index = i;
						if (!setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Sensitivity, sensitivity, richTextBoxLog))
						{
							cameraMutex.ReleaseMutex();
							GC.KeepAlive(this);
							return false;
						}
					}
					else
					{
						// nothing to do anymore, ev to low
						cameraMutex.ReleaseMutex();
						GC.KeepAlive(this);
						return false;
					}
				}
				else
				{
					// A mean of -1.8 or higher ends the first loop.
					adjustingdone = true;
				}
			}
			// Jetzt ISO bzw. Blende runter bis ev <= 0
			while (getMeanExposureValue(50) > 0.0) // größere Blende
			{
				// The second loop runs while a 50-reading mean is above 0.0. The sensitivity index
				// steps down to 0 first, then the aperture index steps up while below Length-2. If
				// neither can move, setup fails. Example: mean 0.4 with sensitivity.Index 2 sets
				// it to 1 and measures again. A mean that falls below -1.8 here is not raised
				// again.
				if (0 < sensitivity.Index)
				{
					i = sensitivity.Index; --i; sensitivity.Index = i;
					if (!setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Sensitivity, sensitivity, richTextBoxLog))
					{
						cameraMutex.ReleaseMutex();
						return false;
					}
				}
				else if (aperture.Index < aperture.Length - 2)
				{
					// Aperture moves back up in index only once sensitivity has reached index 0.
					i = aperture.Index; ++i; aperture.Index = i;
					if (!setNikonCap(eNkMAIDCapability.kNkMAIDCapability_Aperture, aperture, richTextBoxLog))
					{
						cameraMutex.ReleaseMutex();
						return false;
					}
				}
				else
				{
					// nothing to do anymore, but ev to high --> very strange
					cameraMutex.ReleaseMutex();
					return false;
				}
			}
			if (richTextBoxLog != null)
				richTextBoxLog.AppendText("Camera autosetup: OK, just before AutoFocus\n");
			if (aconf != null)
				if (aconf.CamLog == true)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: OK, just before AutoFocus\n"));

			// doFocus picks its path from isLiveView as last cached by getCaps; a failed focus
			// ends setup with false.
			if (false == doFocus(richTextBoxLog))
			{
				cameraMutex.ReleaseMutex();
				GC.KeepAlive(this);
				return false;
			}

			if (richTextBoxLog != null)
				richTextBoxLog.AppendText("Camera autosetup: After AutoFocus, next set AFMode to M-SEL\n");
			if (aconf != null)
				if (aconf.CamLog == true)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: After AutoFocus, next set AFMode to M-SEL\n"));

			// Set AFMode to M-SEL for live preview in all cams.
			// some cams can do false == capIsSetable(eNkMAIDCapability.kNkMAIDCapability_AFMode), but this
			// is automatically accomplished by the AF mode selecting switch.
			if (capIsSetable(eNkMAIDCapability.kNkMAIDCapability_AFMode))
			{
				// Written only when the body allows it; otherwise AF mode stays as the switch set
				// it. A failed write ends setup with false after focusing has already happened.
				afmode = 4; // M-SEL
				if (setNikonCap(eNkMAIDCapability.kNkMAIDCapability_AFMode, afmode, richTextBoxLog) == false)
				{
					cameraMutex.ReleaseMutex();
					GC.KeepAlive(this);
					return false;
				}
			}

			// if all is set well give message and end.
			if (richTextBoxLog != null)
				richTextBoxLog.AppendText("Camera autosetup: Sucessfully done.\n");
			if (aconf != null)
				if (aconf.CamLog == true)
					Module1.WriteLogfile(aconf.CamLogfile, String.Format("Camera autosetup: Sucessfully done.\n"));

			// All steps passed. Nothing in this method unlocks the camera, so it stays locked.
			cameraMutex.ReleaseMutex();
			GC.KeepAlive(this);
			return true;
		}
	}

	// Camera Capture
	public bool Capture()
	{
		// Triggers one shot under the mutex. A NikonException gives false, and any other exception
		// is not caught. No cached field is updated.
		cameraMutex.WaitOne();
		bool retval = true;
		try
		{
			nikonDevice.Capture();
		}
		catch (NikonException)
		{
			retval = false;
		}
		cameraMutex.ReleaseMutex();
		GC.KeepAlive(this);
		return retval;
	}
}; // End Class NikonCamState!
