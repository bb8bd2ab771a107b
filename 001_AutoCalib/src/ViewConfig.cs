/*
 * Loads a view configuration chunk file through NetCommands and builds two ViewDefinition entries
 * from its "calview" and "framebuffer" blocks. It then lets callers move, resize and restyle the
 * active view, indexed by currentView. Bounding rectangles (BR) are stored as {left, top, right,
 * bottom} in wall-normalized units from 0 to 1, and wallSpace gives the wall's real width and
 * height. Each edit changes the ViewDefinition first and then writes segment clip spaces and
 * borders back into the chunk file through updateViewConfig. save and sendViewConfig only pass
 * that chunk file to NetCommands, so edits reach it only after updateViewConfig has run.
 */
using System;

public partial class ViewConfig
{
	public string fileName;
	public ChunkFile chunkFile;
	public NetCommands netCommands;
	public string name;
	public string description;
	public double[] wallSpace;
	/// <summary>
	/// Example: wallSpace {4000, 2000} gives 2.0; the fit and resize methods use it to turn a
	/// normalized width into a normalized height.
	/// </summary>
	public double wallAsprectRatio; //Is width/height
	/// <summary>
	/// One entry per view: -1 marks an unused view, and 0 to 3 select a segment layout in
	/// getViewsFromViewconfig.
	/// </summary>
	public int[] inputs;

	/// <summary>
	/// Index into views of the view being edited; every public edit method needs it to be 0 or 1.
	/// </summary>
	public int currentView;
	public ViewDefinition[] views;
	/// <summary>
	/// Filled by backupViews and read by restoreViews, so restoreViews must not run before
	/// backupViews.
	/// </summary>
	public ViewDefinition[] initialViews;

	public ViewConfig(NetCommands netCmds, double[] wallSpace)
	{
		this.netCommands = netCmds;
		this.wallSpace = wallSpace;
		this.wallAsprectRatio = this.wallSpace[0] / this.wallSpace[1];

		// The defaults -1, -1 stay in place when the file has no calview block or that block has
		// no "Inputs" option, so neither view gets segments.
		inputs = new int[2];
		inputs[0] = -1;
		inputs[1] = -1;

		name = "";
		description = "";
		currentView = -1;
	}

	/// <summary>
	/// Reads the view configuration fileName from the Vision Engine. currentView stays -1 when
	/// the Vision Engine does not know it or none of its views is in use.
	/// </summary>
	public ViewConfig(NetCommands netCmds, double[] wallSpace, string fileName) : this(netCmds, wallSpace)
	{
		this.fileName = fileName;
		this.chunkFile = netCmds.getViewConfig(fileName);
		// Returning early leaves views null and currentView at -1.
		if (this.chunkFile == null || this.chunkFile.getChunksCount() == 0)
			return;
		ChunkBlock calview = this.chunkFile.getBlock("calview");
		if (calview != null)
		{
			calview.getOption("name", ref name);
			calview.getOption("description", ref description);
			calview.getOption("Inputs", ref inputs);
		}
		// Must run after the calview options are read, because the segment layouts depend on
		// inputs.
		this.views = getViewsFromViewconfig(wallSpace);
		// The border flag is only set up when a view has segments.
		this.currentView = getCurrentView();
		if (this.currentView >= 0)
			this.views[currentView].initShowBordersFlag();
	}

	public void backupViews()
	{
		// Only indices 0 and 1 are copied; views always has length 2 when built by
		// getViewsFromViewconfig.
		this.initialViews = new ViewDefinition[views.Length];
		for (int k = 0; k < 2; k++)
		{
			this.initialViews[k] = new ViewDefinition(views[k]);
		}
	}

	public void restoreViews()
	{
		views = new ViewDefinition[2];
		for (int k = 0; k < 2; k++)
		{
			this.views[k] = new ViewDefinition(this.initialViews[k]);
		}
		// The restored BR is applied to every segment's clip space, and the borders are rebuilt,
		// before the chunk file is rewritten.
		this.views[currentView].updateClipspaceOfAllSegments(
			this.views[currentView].BR);
		this.updateBordersInConfig();
		this.views[currentView].initShowBordersFlag();
		GC.KeepAlive(this);
	}

	public void save()
	{
		this.netCommands.saveViewConfig(this.chunkFile);
		GC.KeepAlive(this);
	}

	public void updateBordersInConfig()
	{
		// Border widths are stored per side in normalized units: sides 0 and 2 use borderWidth,
		// and sides 1 and 3 are scaled by the view's aspect ratio.
		if (this.views[currentView].showBorder)
		{
			for (int k = 0; k < this.views[currentView].numSegments; k++)
			{
				// A width of zero is replaced by a default of 0.001 * wall width / 1000, for
				// example 0.004 on a wall 4000 wide.
				if (this.views[currentView].borderWidth == 0)
					this.views[currentView].borderWidth = 0.001 * this.wallSpace[0] / 1000;
				this.views[currentView].segments[k].border[0] =
					this.views[currentView].borderWidth;
				this.views[currentView].segments[k].border[1] =
					this.views[currentView].borderWidth * this.views[currentView].AR;
				this.views[currentView].segments[k].border[2] =
					this.views[currentView].borderWidth;
				this.views[currentView].segments[k].border[3] =
					this.views[currentView].borderWidth * this.views[currentView].AR;
				this.views[currentView].segments[k].borderColor[3] =
					this.views[currentView].borderAlpha;
			}
		}
		else
		{
			for (int k = 0; k < this.views[currentView].numSegments; k++)
			{
				// All four sides are set to -1 while borders are hidden, and the color is left
				// unchanged.
				this.views[currentView].segments[k].border[0] = -1;
				this.views[currentView].segments[k].border[1] = -1;
				this.views[currentView].segments[k].border[2] = -1;
				this.views[currentView].segments[k].border[3] = -1;
			}
		}
		this.updateViewConfig();
	}

	public void updateViewBR(double[] newBR)
	{
		// The segments are updated before BR is overwritten, so updateClipspaceOfAllSegments can
		// still read the old rectangle from the view.
		this.views[this.currentView].updateClipspaceOfAllSegments(newBR);
		this.updateViewConfig();
		for (int k = 0; k < 4; k++)
			this.views[currentView].BR[k] = newBR[k];
		// The real aspect ratio is recomputed from wall units. Example: newBR {0, 0, 0.5, 1} on a
		// 4000 x 2000 wall gives width 2000 and height 2000, so AR is 1.
		double actWidth = (newBR[2] - newBR[0]) * wallSpace[0];
		double actHeight = (newBR[3] - newBR[1]) * wallSpace[1];
		this.views[currentView].AR = actWidth / actHeight;
	}

	public void updateViewConfig()
	{
		// update position of framebuffer segments
		ChunkBlock blockPtr = null;
		// Every view is written, including the unused one. Its segments are looked up by id and
		// skipped when the file has no matching framebuffer block.
		for (int nV = 0; nV < this.views.Length; nV++) // single view
		{
			for (int nS = 0; nS < this.views[nV].segments.Length; nS++)
			{
				blockPtr = this.chunkFile.getBlock("framebuffer", (uint)this.views[nV].segments[nS].id);
				if (blockPtr != null)
				{
					blockPtr.setOption("clipspace", this.views[nV].segments[nS].clipSpace);
					blockPtr.setOption("border", this.views[nV].segments[nS].border);
					blockPtr.setOption("border_color", this.views[nV].segments[nS].borderColor);
				}
			}
		}
		// update calview block
		blockPtr = this.chunkFile.getBlock("calview");
		// An existing calview block only gets its name and description rewritten; its Inputs
		// option is left as loaded.
		if (blockPtr != null)
		{
			blockPtr.setOption("name", this.name);
			blockPtr.setOption("description", this.description);
		} else // calview block does not exist, so create it
		{
			blockPtr = new ChunkBlock("calview", 0);
			blockPtr.addOption("name", name, VmmlType.VMML_STRING);
			blockPtr.addOption("description", description, VmmlType.VMML_STRING);
			blockPtr.addOption("Inputs", inputs, VmmlType.VMML_STRING);

			this.chunkFile.addBlock(blockPtr);

		}
		GC.KeepAlive(this);
	}

	public int getNumOfSegments()
	{
		int ret = this.views[currentView].numSegments;
		return ret;
	}

	public void toggleBorderOfCurrentView()
	{
		// The flag is flipped and the borders are rewritten straight away.
		this.views[currentView].showBorder = ((this.views[currentView].showBorder == false) ?
			true : false);
		updateBordersInConfig();
	}

	public void setShowBorder(bool show)
	{
		// Unlike the toggle, this does not write to the chunk file until updateBordersInConfig
		// runs.
		this.views[currentView].showBorder = show;
	}
	public bool getShowBorder()
	{
		bool ret = this.views[currentView].showBorder;

		return ret;
	}

	public void incBorderWidth(double inc)
	{
		this.views[currentView].borderWidth += inc;
		// Clamped to the range 0 to 0.01 * wall width / 1000, for example 0 to 0.04 on a wall 4000
		// wide.
		if (this.views[currentView].borderWidth > 0.01 * this.wallSpace[0] / 1000)
			this.views[currentView].borderWidth = 0.01 * this.wallSpace[0] / 1000;
		if (this.views[currentView].borderWidth < 0)
			this.views[currentView].borderWidth = 0;
		updateBordersInConfig();
	}

	public void incBorderAlpha(double inc)
	{
		this.views[currentView].borderAlpha += inc;
		// Alpha is kept within 0.1 to 1, so repeated decrements stop at 0.1.
		if (this.views[currentView].borderAlpha > 1)
			this.views[currentView].borderAlpha = 1;
		if (this.views[currentView].borderAlpha < 0.1)
			this.views[currentView].borderAlpha = 0.1;
		updateBordersInConfig();
	}

	public void setBorderAlpha(double alpha)
	{
		// Values outside 0.1 to 1 are ignored, but the borders are still rewritten with the
		// current alpha.
		if (0.1 <= alpha && alpha <= 1)
			this.views[currentView].borderAlpha = alpha;
		updateBordersInConfig();
	}

	public void setBorderColor(double r, double g, double b)
	{
		// The alpha channel is taken from the view's borderAlpha, not passed in by the caller.
		for (int k = 0; k < this.views[currentView].numSegments; k++)
		{
			this.views[currentView].segments[k].borderColor[0] = r;
			this.views[currentView].segments[k].borderColor[1] = g;
			this.views[currentView].segments[k].borderColor[2] = b;
			this.views[currentView].segments[k].borderColor[3] =
				this.views[currentView].borderAlpha;
		}
		updateBordersInConfig();
	}

	public void setAspectRatio(double ar)
	{
		this.views[currentView].AR = ar;
		// update clipspace
		double[] clipSpace = new double[4];
		clipSpace[0] = views[currentView].BR[0];
		clipSpace[1] = views[currentView].BR[1];
		clipSpace[2] = views[currentView].BR[2];
		// Left, top and right are kept, and the bottom is moved to match the new AR. Example: left
		// 0.1, right 0.5, top 0.2, AR 1 and a wall ratio of 2 give a bottom of 0.2 + 0.4 / 1 * 2 =
		// 1.0, which is 1600 x 1600 on a 4000 x 2000 wall.
		clipSpace[3] = clipSpace[1] + (clipSpace[2] - clipSpace[0]) / views[currentView].AR * this.wallAsprectRatio;
		updateViewBR(clipSpace);
	}

	public double getAspectRatio()
	{
		double ret = this.views[currentView].AR;
		return ret;
	}

	public void toggleAspectRatioLock()
	{
		this.views[currentView].ARLock = (
			(this.views[currentView].ARLock == false) ?
			true : false);
	}
	public bool getAspectRatioLock()
	{
		bool ret = this.views[currentView].ARLock;

		return ret;
	}

	public void setFullScreen()
	{
		double[] clipSpace = new double[4];
		clipSpace[0] = 0;
		clipSpace[1] = 0;
		clipSpace[2] = 1;
		clipSpace[3] = 1;
		updateViewBR(clipSpace);
	}

	public void fitLeft()
	{
		double[] newBR = new double[4];
		newBR[0] = 0;
		newBR[2] = 0.5;
		// Half the wall width is used, and the view is centered vertically at its current AR. With
		// AR 2 and a wall ratio of 2, top and bottom become 0.25 and 0.75.
		newBR[1] = 0.5 - 0.25 / this.views[currentView].AR * this.wallAsprectRatio;
		newBR[3] = 0.5 + 0.25 / this.views[currentView].AR * this.wallAsprectRatio;
		updateViewBR(newBR);
	}
	public void fitCenter()
	{
		double[] newBR = new double[4];
		newBR[0] = 0.25;
		newBR[2] = 0.75;
		newBR[1] = 0.5 - 0.25 / this.views[currentView].AR * this.wallAsprectRatio;
		newBR[3] = 0.5 + 0.25 / this.views[currentView].AR * this.wallAsprectRatio;
		updateViewBR(newBR);
	}
	public void fitRight()
	{
		double[] newBR = new double[4];
		newBR[0] = 0.5;
		newBR[2] = 1;
		newBR[1] = 0.5 - 0.25 / this.views[currentView].AR * this.wallAsprectRatio;
		newBR[3] = 0.5 + 0.25 / this.views[currentView].AR * this.wallAsprectRatio;
		updateViewBR(newBR);
	}

	public bool moveLeftRight(double inc)
	{
		double[] newBR = new double[4];
		newBR[0] = this.views[currentView].BR[0] + inc;
		newBR[1] = this.views[currentView].BR[1];
		newBR[2] = this.views[currentView].BR[2] + inc;
		newBR[3] = this.views[currentView].BR[3];
		// The move is applied only when the check accepts it; otherwise BR stays as it was and
		// false is returned.
		if (this.checkAABBInsideWallSpace(newBR))
		{
			updateViewBR(newBR);
			return true;
		}
		return false;
	}

	public bool moveUpDown(double inc)
	{
		double[] newBR = new double[4];
		newBR[0] = this.views[currentView].BR[0];
		newBR[1] = this.views[currentView].BR[1] + inc;
		newBR[2] = this.views[currentView].BR[2];
		newBR[3] = this.views[currentView].BR[3] + inc;
		if (this.checkAABBInsideWallSpace(newBR))
		{
			updateViewBR(newBR);
			return true;
		}
		return false;
	}

	public bool moveUpRightLeftDown(double inc)
	{
		double[] newBR = new double[4];
		// The same inc is added to x and y, so a positive value moves right and down in the
		// normalized coordinates.
		newBR[0] = this.views[currentView].BR[0] + inc;
		newBR[1] = this.views[currentView].BR[1] + inc;
		newBR[2] = this.views[currentView].BR[2] + inc;
		newBR[3] = this.views[currentView].BR[3] + inc;
		if (this.checkAABBInsideWallSpace(newBR))
		{
			updateViewBR(newBR);
			return true;
		}
		return false;
	}

	public bool moveUpLeftRightDown(double inc)
	{
		double[] newBR = new double[4];
		// x moves opposite to y: a positive inc moves left and down.
		newBR[0] = this.views[currentView].BR[0] - inc;
		newBR[1] = this.views[currentView].BR[1] + inc;
		newBR[2] = this.views[currentView].BR[2] - inc;
		newBR[3] = this.views[currentView].BR[3] + inc;
		if (this.checkAABBInsideWallSpace(newBR))
		{
			updateViewBR(newBR);
			return true;
		}
		return false;
	}

	public bool expandShrinkWidth(double inc)
	{
		double[] newBR = new double[4];
		newBR[0] = this.views[currentView].BR[0];
		newBR[1] = this.views[currentView].BR[1];
		// The inc is subtracted from the right edge, so a positive value narrows the view.
		newBR[2] = this.views[currentView].BR[2] - inc;
		// With the lock on, the bottom is recomputed so AR stays the same; with it off, the height
		// is kept and AR changes in updateViewBR.
		if (this.views[currentView].ARLock)
			newBR[3] = newBR[1] + (newBR[2] - newBR[0]) / this.views[currentView].AR
			* this.wallAsprectRatio;
		else
			newBR[3] = this.views[currentView].BR[3];
		if (this.checkAABBInsideWallSpace(newBR))
		{
			updateViewBR(newBR);
			return true;
		}
		return false;
	}

	public bool expandShrinkHeight(double inc)
	{
		double[] newBR = new double[4];
		newBR[0] = this.views[currentView].BR[0];
		newBR[1] = this.views[currentView].BR[1];
		newBR[3] = this.views[currentView].BR[3] + inc;
		if (this.views[currentView].ARLock)
			newBR[2] = newBR[0] + (newBR[3] - newBR[1]) * this.views[currentView].AR
			/ this.wallAsprectRatio;
		else
			newBR[2] = this.views[currentView].BR[2];
		if (this.checkAABBInsideWallSpace(newBR))
		{
			updateViewBR(newBR);
			return true;
		}
		return false;
	}

	public void sendViewConfig(NetCommands connection)
	{
		// Sends the chunk file as it currently stands, so callers should run the update methods
		// first.
		connection.setFramebufferLayout(this.chunkFile);
		GC.KeepAlive(this);
	}

	///////////////////////////////////////////////////////////////////////////////
	// private methods
	///////////////////////////////////////////////////////////////////////////////

	private int getCurrentView()
	{
		int currentView = -1;
		try
		{
			// When both views have segments, the later one wins, so view 1 is chosen.
			for (int k = 0; k < 2; k++)
			{
				if (this.views[k].numSegments > 0)
					currentView = k;
			}
		}
		catch (Exception)
		{
		}

		return currentView;
	}

	//Pase viewconfig and return viewDefinitions for visualization
	private ViewDefinition[] getViewsFromViewconfig(double[] wallExt)
	{
		ViewDefinition[] viewDefs = new ViewDefinition[2];

		for (int k = 0; k < 2; k++) // handling the two views
		{
			// Sets the segment count for each input value: -1 gives 0 segments, 0 gives 4, 1 and 2
			// give 2, and 3 gives 1. Each segment's clip space, border and color are then read
			// from the framebuffer block with the segment's id.
			switch (this.inputs[k])
			{
			case -1:
				viewDefs[k] = new ViewDefinition(0);
				break;
			case 0: // single HEPL (left)
				viewDefs[k] = new ViewDefinition(4);
				for (int j = 0; j < viewDefs[k].numSegments; j++)
				{
					viewDefs[k].segments[j].clipSpace = getClipspaceOfFramebufferSegment(viewDefs[k].segments[j].id);
					viewDefs[k].segments[j].border = GetBorderOfSegement(viewDefs[k].segments[j].id);
					viewDefs[k].segments[j].borderColor = GetBordercolorOfSegement(viewDefs[k].segments[j].id);
				}
				break;
			case 1: // single HEPL (right)
				viewDefs[k] = new ViewDefinition(2);
				for (int j = 0; j < viewDefs[k].numSegments; j++)
				{
					viewDefs[k].segments[j].clipSpace = getClipspaceOfFramebufferSegment(viewDefs[k].segments[j].id);
					viewDefs[k].segments[j].border = GetBorderOfSegement(viewDefs[k].segments[j].id);
					viewDefs[k].segments[j].borderColor = GetBordercolorOfSegement(viewDefs[k].segments[j].id);
				}
				break;
			case 2: // Stereo HEPL (2 views)
				viewDefs[k] = new ViewDefinition(2);
				// Segment ids are set before the options are read, because the framebuffer lookup
				// is keyed by id.
				viewDefs[k].segments[0].id = 3;
				viewDefs[k].segments[1].id = 4;
				for (int j = 0; j < viewDefs[k].numSegments; j++)
				{
					viewDefs[k].segments[j].clipSpace = getClipspaceOfFramebufferSegment(viewDefs[k].segments[j].id);
					viewDefs[k].segments[j].border = GetBorderOfSegement(viewDefs[k].segments[j].id);
					viewDefs[k].segments[j].borderColor = GetBordercolorOfSegement(viewDefs[k].segments[j].id);
				}
				break;
			case 3: // Main wall
				viewDefs[k] = new ViewDefinition(1);
				if (k == 1) // if right camera, we need to change the id of the segment
				{
					// View 1 uses framebuffer id 5 for this layout.
					viewDefs[k].segments[0].id = 5;
				}
				for (int j = 0; j < viewDefs[k].numSegments; j++)
				{
					viewDefs[k].segments[j].clipSpace = getClipspaceOfFramebufferSegment(viewDefs[k].segments[j].id);
					viewDefs[k].segments[j].border = GetBorderOfSegement(viewDefs[k].segments[j].id);
					viewDefs[k].segments[j].borderColor = GetBordercolorOfSegement(viewDefs[k].segments[j].id);
				}
				break;
			}
		}

		for (int k = 0; k < 2; k++) // handling the two views
		{
			if (viewDefs[k].numSegments > 0) // if is used init the clipspace
			{
				// Only views in use get their rectangle, AR and aspect lock set up.
				viewDefs[k].initAABBofFramebufferSegments();
				viewDefs[k].setAR(wallExt);
				viewDefs[k].ARLock = true;
			}
		}

		GC.KeepAlive(this);
		return viewDefs;
	}

	private double[] getClipspaceOfFramebufferSegment(int id)
	{
		return getOptionOfFramebufferSegment(id, "clipspace");
	}

	private double[] GetBorderOfSegement(int id)
	{
		return getOptionOfFramebufferSegment(id, "border");
	}

	private double[] GetBordercolorOfSegement(int id)
	{
		return getOptionOfFramebufferSegment(id, "border_color");
	}

	// Four zeros when the chunk file has no such framebuffer block or option.
	private double[] getOptionOfFramebufferSegment(int id, string option)
	{
		double[] values = null;
		// Framebuffer blocks are matched by block name together with the numeric segment id.
		ChunkBlock block = this.chunkFile.getBlock("framebuffer", (uint)id);
		if (block == null || !block.getOption(option, ref values))
			values = new double[4];
		return values;
	}

	private bool checkPointInsideWallSpace(double x, double y)
	{
		// Both edges are included, so 0 and 1 count as inside.
		bool inside = ((x >= 0.0 && x <= 1.0 && y >= 0.0 && y <= 1.0) ? true : false);
		return inside;
	}

	private bool checkAABBInsideWallSpace(double[] newBR)
	{
		// Accepts the rectangle when at least one of its four corners lies in the unit square.
		// Example: {0.9, 0.2, 1.3, 0.6} passes because the corner (0.9, 0.2) is inside.
		bool inside = ((this.checkPointInsideWallSpace(newBR[0], newBR[1]) == true) ||
			(this.checkPointInsideWallSpace(newBR[0], newBR[3]) == true) ||
			(this.checkPointInsideWallSpace(newBR[2], newBR[1]) == true) ||
			(this.checkPointInsideWallSpace(newBR[2], newBR[3]) == true)) ?
			true : false;
		return inside;
	}
}
