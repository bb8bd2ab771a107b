/*
 * Edits one view configuration of the Vision Engine live and lets the user keep or drop the
 * result. The constructor loads the ViewConfig, builds every control in code and wires each button
 * to a ViewConfig call. Each button then goes through Moved or Changed, which sends the whole
 * configuration to the wall and refreshes the labels through ShowState. A backup taken on opening
 * is restored and sent again when the window closes with any result but OK. When no view exists,
 * the editing groups and Save stay disabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AutoCalib
{
    /// <summary>
    /// Edits the view of a preset, its view configuration on the Vision Engine: position, size,
    /// aspect ratio and border. Each change is shown on the wall at once. Save stores the view
    /// configuration on the Vision Engine; Cancel, or closing the window, shows the old view again.
    /// </summary>
    public class EditPresetWindow : Form
    {
        // moves and resizes in wall fractions, alpha steps of the border
        private const double Step = 0.01;
        /// <summary>
        /// One click changes the border alpha by 0.1.
        /// </summary>
        private const double AlphaStep = 0.1;

        /// <summary>
        /// Holds the settings, the links to the Vision Engine and the wall resolution.
        /// </summary>
        private VRWall aconf;
        public ViewConfig viewConfig;
        public Label labelName, labelAR, labelBorder, labelStatus;
        public NumericUpDown numericUpDownAR;
        public Button buttonUpLeft, buttonUp, buttonUpRight, buttonLeft, buttonRight, buttonDownLeft, buttonDown, buttonDownRight;
        public Button buttonWider, buttonNarrower, buttonTaller, buttonLower, buttonFullScreen, buttonFitLeft, buttonFitCenter, buttonFitRight;
        public Button buttonSetAR, buttonARLock, buttonBorder, buttonColor, buttonWidthDown, buttonWidthUp, buttonAlphaDown, buttonAlphaUp;
        public Button buttonSave, buttonCancel;
        private GroupBox groupBoxPosition, groupBoxSize, groupBoxAspect, groupBoxBorder;

        public EditPresetWindow(VRWall aconf, string viewConfigName)
        {
            this.aconf = aconf;
            // Loading fills views and sets currentView; a negative currentView means there is
            // nothing to edit.
            viewConfig = new ViewConfig(aconf.netCommands, aconf.wall_res, viewConfigName);
            // the border width changes by its default, a thousandth of the wall width
            double widthStep = 0.001 * aconf.wall_res[0] / 1000;
            Font = new Font("Microsoft Sans Serif", 12F);
            labelName = AddLabel(this, viewConfig.name + "  " + viewConfig.description, 12, 10, 596);

            groupBoxPosition = AddGroup("Position", 12, 40, 200, 200);
            // The diagonal and straight moves each report whether ViewConfig accepted them, so
            // they go through Moved rather than Changed.
            buttonUpLeft = AddButton(groupBoxPosition, "\u2196", 10, 26, 56, true, delegate { Moved(viewConfig.moveUpLeftRightDown(Step)); });
            buttonUp = AddButton(groupBoxPosition, "\u2191", 72, 26, 56, true, delegate { Moved(viewConfig.moveUpDown(Step)); });
            buttonUpRight = AddButton(groupBoxPosition, "\u2197", 134, 26, 56, true, delegate { Moved(viewConfig.moveUpRightLeftDown(Step)); });
            buttonLeft = AddButton(groupBoxPosition, "\u2190", 10, 84, 56, true, delegate { Moved(viewConfig.moveLeftRight(-Step)); });
            buttonRight = AddButton(groupBoxPosition, "\u2192", 134, 84, 56, true, delegate { Moved(viewConfig.moveLeftRight(Step)); });
            buttonDownLeft = AddButton(groupBoxPosition, "\u2199", 10, 142, 56, true, delegate { Moved(viewConfig.moveUpRightLeftDown(-Step)); });
            buttonDown = AddButton(groupBoxPosition, "\u2193", 72, 142, 56, true, delegate { Moved(viewConfig.moveUpDown(-Step)); });
            buttonDownRight = AddButton(groupBoxPosition, "\u2198", 134, 142, 56, true, delegate { Moved(viewConfig.moveUpLeftRightDown(-Step)); });

            groupBoxSize = AddGroup("Size", 220, 40, 388, 200);
            // a positive step moves the right edge left
            buttonWider = AddButton(groupBoxSize, "Wider", 10, 26, 120, true, delegate { Moved(viewConfig.expandShrinkWidth(-Step)); });
            buttonNarrower = AddButton(groupBoxSize, "Narrower", 136, 26, 120, true, delegate { Moved(viewConfig.expandShrinkWidth(Step)); });
            // Full screen and the fit buttons report no refusal and are sent at once.
            buttonFullScreen = AddButton(groupBoxSize, "Full screen", 262, 26, 116, false, delegate { viewConfig.setFullScreen(); Changed(); });
            buttonTaller = AddButton(groupBoxSize, "Taller", 10, 84, 120, true, delegate { Moved(viewConfig.expandShrinkHeight(Step)); });
            buttonLower = AddButton(groupBoxSize, "Lower", 136, 84, 120, true, delegate { Moved(viewConfig.expandShrinkHeight(-Step)); });
            buttonFitLeft = AddButton(groupBoxSize, "Fit left", 10, 142, 120, false, delegate { viewConfig.fitLeft(); Changed(); });
            buttonFitCenter = AddButton(groupBoxSize, "Fit centre", 136, 142, 120, false, delegate { viewConfig.fitCenter(); Changed(); });
            buttonFitRight = AddButton(groupBoxSize, "Fit right", 262, 142, 116, false, delegate { viewConfig.fitRight(); Changed(); });

            groupBoxAspect = AddGroup("Aspect ratio", 12, 248, 200, 150);
            numericUpDownAR = new NumericUpDown();
            numericUpDownAR.Location = new Point(10, 30);
            numericUpDownAR.Size = new Size(90, 26);
            numericUpDownAR.DecimalPlaces = 2;
            numericUpDownAR.Increment = 0.01M;
            numericUpDownAR.Minimum = 0.1M;
            numericUpDownAR.Maximum = 10;
            groupBoxAspect.Controls.Add(numericUpDownAR);
            // Takes the value as shown in the box, already limited to 0.1 to 10 with two decimals.
            buttonSetAR = AddButton(groupBoxAspect, "Set", 110, 24, 80, false, delegate { viewConfig.setAspectRatio((double)numericUpDownAR.Value); Changed(); });
            labelAR = AddLabel(groupBoxAspect, "", 10, 70, 180);
            // Toggling the lock only updates the local state and its highlight; nothing is sent to
            // the wall here.
            buttonARLock = AddButton(groupBoxAspect, "Lock", 10, 96, 180, false, delegate { viewConfig.toggleAspectRatioLock(); ShowState(); });

            groupBoxBorder = AddGroup("Border", 220, 248, 388, 150);
            buttonBorder = AddButton(groupBoxBorder, "Border", 10, 26, 180, false, delegate { viewConfig.toggleBorderOfCurrentView(); Changed(); });
            // Colour uses a named handler because it opens a dialog before anything is sent.
            buttonColor = AddButton(groupBoxBorder, "Colour", 198, 26, 180, false, buttonColor_Click);
            buttonWidthDown = AddButton(groupBoxBorder, "Width -", 10, 76, 88, true, delegate { viewConfig.incBorderWidth(-widthStep); Changed(); });
            buttonWidthUp = AddButton(groupBoxBorder, "Width +", 102, 76, 88, true, delegate { viewConfig.incBorderWidth(widthStep); Changed(); });
            buttonAlphaDown = AddButton(groupBoxBorder, "Alpha -", 198, 76, 88, true, delegate { viewConfig.incBorderAlpha(-AlphaStep); Changed(); });
            buttonAlphaUp = AddButton(groupBoxBorder, "Alpha +", 290, 76, 88, true, delegate { viewConfig.incBorderAlpha(AlphaStep); Changed(); });
            labelBorder = AddLabel(groupBoxBorder, "", 10, 124, 368);

            labelStatus = AddLabel(this, "", 12, 416, 380);
            // Setting DialogResult to OK closes the modal window, and OnFormClosing then skips the
            // restore.
            buttonSave = AddButton(this, "Save", 400, 408, 100, false, delegate { viewConfig.save(); DialogResult = DialogResult.OK; });
            buttonCancel = AddButton(this, "Cancel", 508, 408, 100, false, delegate { DialogResult = DialogResult.Cancel; });

            // ShowState indexes views by currentView, so it must not run here; Cancel stays
            // usable.
            if (viewConfig.currentView < 0)
            {
                labelStatus.Text = "The Vision Engine has no view of " + viewConfigName + ".";
                groupBoxPosition.Enabled = groupBoxSize.Enabled = groupBoxAspect.Enabled = groupBoxBorder.Enabled = buttonSave.Enabled = false;
            }
            else
            {
                // The backup must be taken before any change, so that OnFormClosing can bring back
                // the view as it was on opening.
                viewConfig.backupViews();
                // NumericUpDown throws when given a value outside its range, so the aspect ratio
                // is clamped first: 1.7778 shows as 1.78 and 12 shows as 10.
                numericUpDownAR.Value = (decimal)Math.Round(Math.Min(Math.Max(viewConfig.getAspectRatio(), 0.1), 10), 2);
                double[] color = viewConfig.views[viewConfig.currentView].segments[0].borderColor;
                // Border colour parts run from 0 to 1 and are scaled to 0 to 255 with truncation,
                // so 0.5 becomes 127.
                buttonColor.BackColor = Color.FromArgb((int)(color[0] * 255), (int)(color[1] * 255), (int)(color[2] * 255));
                buttonColor.FlatStyle = FlatStyle.Flat;
                ShowState();
            }
            ClientSize = new Size(620, 470);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            CancelButton = buttonCancel;
            Text = "Edit Preset";
        }

        private GroupBox AddGroup(string text, int x, int y, int width, int height)
        {
            GroupBox group = new GroupBox();
            group.Text = text;
            group.Location = new Point(x, y);
            group.Size = new Size(width, height);
            Controls.Add(group);
            return group;
        }

        private static Label AddLabel(Control parent, string text, int x, int y, int width)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(x, y);
            label.Size = new Size(width, 24);
            parent.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Moves and resizes repeat while their button is held down.
        /// </summary>
        private static Button AddButton(Control parent, string text, int x, int y, int width, bool repeat, EventHandler click)
        {
            // Buttons that repeat raise Click on press and again while held, so one hold can move
            // a view many steps.
            Button button = repeat ? new myRepeatButton.RepeatButton() : new Button();
            button.Text = text;
            button.Location = new Point(x, y);
            // The narrow arrow buttons, under 60 pixels wide, are 52 high; all other buttons are
            // 44 high.
            button.Size = new Size(width, repeat && width < 60 ? 52 : 44);
            button.FlatStyle = FlatStyle.System;
            button.TabStop = false;
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// A move or resize that ViewConfig refused (the view would leave the wall) changes nothing.
        /// </summary>
        private void Moved(bool done)
        {
            // A refused step changes nothing and sends nothing, so the wall keeps its last state.
            if (done)
                Changed();
            else
                labelStatus.Text = "Refused: the view would leave the wall.";
        }

        private void Changed()
        {
            // Sends the whole configuration, then clears any earlier refusal message.
            viewConfig.sendViewConfig(aconf.netCommands);
            labelStatus.Text = "";
            ShowState();
        }

        private void ShowState()
        {
            // Runs only when currentView is valid; this is why the constructor skips it when no
            // view exists.
            ViewDefinition view = viewConfig.views[viewConfig.currentView];
            labelAR.Text = String.Format("now {0:0.00}", view.AR);
            labelBorder.Text = String.Format("width {0:0.0000}   alpha {1:0.0}", view.borderWidth, view.borderAlpha);
            Highlight(buttonARLock, view.ARLock);
            Highlight(buttonBorder, view.showBorder);
        }

        private static void Highlight(Button button, bool on)
        {
            button.BackColor = on ? Color.MediumSeaGreen : SystemColors.Control;
            // An active toggle is shown flat and green, and an inactive one in the system style.
            button.FlatStyle = on ? FlatStyle.Flat : FlatStyle.System;
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                // The dialog opens on the colour shown on the button, which matches the border.
                dialog.Color = buttonColor.BackColor;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Scales 0 to 255 back to 0 to 1, so 128 becomes about 0.502.
                    viewConfig.setBorderColor(dialog.Color.R / 255.0, dialog.Color.G / 255.0, dialog.Color.B / 255.0);
                    buttonColor.BackColor = dialog.Color;
                    Changed();
                }
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Cancel, Escape and the close box all land here with a result other than OK. The old
            // views are restored and sent again so the wall drops the unsaved changes.
            if (DialogResult != DialogResult.OK && viewConfig.currentView >= 0)
            {
                viewConfig.restoreViews();
                viewConfig.sendViewConfig(aconf.netCommands);
            }
            base.OnFormClosing(e);
        }
    }
}
