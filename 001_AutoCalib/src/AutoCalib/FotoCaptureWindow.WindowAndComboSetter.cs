/*
 * Blocks drag-moves of the capture window, keeps it above other windows, and updates combo boxes
 * from any thread: setComboBox runs comboBoxSetter directly on the UI thread, or queues it there
 * with BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AutoCalib
{
    public partial class FotoCaptureWindow : Form
    {
        protected override void WndProc(ref Message m)
        {
            int WM_SYSCOMMAND = 0x0112;
            int SC_DRAGMOVE = 0xF012;
            if (m.Msg == WM_SYSCOMMAND)
            {
                if (m.WParam == (IntPtr)SC_DRAGMOVE)
                {
                    GC.KeepAlive(this);
                    // Returning here without calling base.WndProc means default processing never
                    // sees the drag-move command.
                    return;
                }
            }
            base.WndProc(ref m);
        }

        private void FotoCaptureWindow_Load(object sender, EventArgs e)
        {
            TopMost = true;
            TopLevel = true;
        }

        #region Thread Safety

        private delegate void setComboBoxDelegate(ComboBox _box, string[] _items, int _selectedIndex, bool _enabled);

        //combo box
        private void comboBoxSetter(ComboBox _box, string[] _items, int _selectedIndex, bool _enabled)
        {

            try
            {
                _box.BeginUpdate();
                _box.SuspendLayout();
                // A null item array keeps the current items, while an empty array clears them.
                if (_items != null)
                {
                    _box.Items.Clear();
                    if (_items.Length > 0)
                    {
                        _box.Items.AddRange(_items);
                    }
                }

                // An out-of-range index clears the selection, e.g. index 5 with 3 items sets -1.
                if (_selectedIndex < _box.Items.Count)
                {
                    _box.SelectedIndex = _selectedIndex;
                }
                else
                {
                    _box.SelectedIndex = -1;
                }
                _box.Enabled = _enabled;
                _box.ResumeLayout();
                _box.EndUpdate();

            }
            catch (ObjectDisposedException) { }
            GC.KeepAlive(this);

        }

        private void setComboBox(ComboBox _box, string[] _items, int _selectedIndex, bool _enabled)
        {
            if (_box.InvokeRequired)
            {
                object[] input = { _box, _items, _selectedIndex, _enabled };
                // BeginInvoke returns at once, so the box changes later, after the caller has
                // moved on.
                this.BeginInvoke(new setComboBoxDelegate(comboBoxSetter), input);
            }
            else
            {
                comboBoxSetter(_box, _items, _selectedIndex, _enabled);
            }

        }
        #endregion
    }
}
