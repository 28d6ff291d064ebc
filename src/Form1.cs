/*
 * Connects the editor window's buttons and number boxes to the InSim connection, the loaded layout
 * and the layout helpers. Each handler reads the boxes at the moment of its click and passes their
 * values straight on. UpdatePosition is the one way in from the receive thread, and it moves to
 * the UI thread first.
 */
using System;
using System.Windows.Forms;

namespace MiroVik
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The loaded layout file; Spawn and Despawn work on it.
        /// </summary>
        readonly LYT lyt = new LYT();

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            InsimCore.DoBinds();
            InsimCore.Initialize();
        }

        /// <summary>
        /// Called on the receive thread with a hit-check point; shows it and hands it to the wall
        /// editor on the UI thread.
        /// </summary>
        public void UpdatePosition(short x, short y, byte z)
        {
            // When called off the UI thread, this queues the same call with the same values and
            // returns without waiting. The label and the editor are then only touched on the UI
            // thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => UpdatePosition(x, y, z)));
                return;
            }
            labelPosition.Text = $"Last point: {x}, {y}, {z}";
            Editor.SetNewPosition(new Position(x, y, z));
        }

        private void buttonReconnect_Click(object sender, EventArgs e)
        {
            InsimCore.Reconnect();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            InsimCore.RefreshInfoAll();
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Layout files (*.lyt)|*.lyt" })
            {
                // Cancelling the dialog leaves the loaded layout unchanged.
                if (dialog.ShowDialog() == DialogResult.OK) lyt.Load(dialog.FileName);
            }
        }

        private void buttonSpawn_Click(object sender, EventArgs e)
        {
            // The casts stay in range because the designer limits X and Y to -32768..32767 and Z
            // and heading to 0..255. Heading starts at 128.
            lyt.Spawn((short)numericX.Value, (short)numericY.Value, (byte)numericZ.Value, (byte)numericHeading.Value);
        }

        private void buttonDespawn_Click(object sender, EventArgs e)
        {
            lyt.Despawn();
        }

        private void buttonMoveLayout_Click(object sender, EventArgs e)
        {
            // This reads the same four boxes as Spawn, so both act on one offset and heading.
            InsimRALRIRIO.MoveLayout((short)numericX.Value, (short)numericY.Value, (byte)numericZ.Value, (byte)numericHeading.Value);
        }

        private void buttonChangeBlock_Click(object sender, EventArgs e)
        {
            LFSLayout.ChangeToBlock((byte)numericBlock.Value);
        }

        /// <summary>
        /// The four move buttons hold their angle in Tag.
        /// </summary>
        private void buttonMove_Click(object sender, EventArgs e)
        {
            // The designer stores each Tag as a boxed int (0, 90, 180 or 270), so the unboxing
            // cast works. A Tag of any other type would throw InvalidCastException.
            LFSLayout.MoveAlongAxis((int)((Button)sender).Tag);
        }

        private void buttonRotate90_Click(object sender, EventArgs e)
        {
            LFSLayout.Rotate90();
        }

        private void buttonRotate180_Click(object sender, EventArgs e)
        {
            LFSLayout.Rotate180();
        }

        private void buttonWall_Click(object sender, EventArgs e)
        {
            Editor.DoAction();
        }
    }
}
