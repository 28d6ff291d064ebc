/*
 * Shifts the whole mirrored layout and replaces the game's layout with it. MoveLayout first checks
 * for a connection and a non-empty mirror, then transforms LFSLayout in place. It clears the
 * game's layout and resends every object in add packets of up to 30.
 */
using System.IO;
using System.Windows.Forms;

using InSimDotNet;
using InSimDotNet.Helpers;
using InSimDotNet.Packets;

namespace MiroVik
{
    class InsimRALRIRIO
    {
        internal static void MoveLayout(short offset_x, short offset_y, byte offset_z, byte heading)
        {
            int objCount = LFSLayout.GetObjectsCount();

            if (!InsimCore.inSim.IsConnected)
            {
                MessageBox.Show("Insim not connected, try restarting the app!");
                return;
            }

            if (objCount == 0)
            {
                MessageBox.Show("Load your LFS layout first!");
                return;
            }

            // The mirror is changed before sending, so the packets carry the moved positions.
            LFSLayout.Move(offset_x, offset_y, offset_z, heading);

            IS_AXM axm = new IS_AXM();
            axm.PMOAction = ActionFlags.I_CLEAR;
            axm.PMOFlags = PMOFlags.File;
            InsimCore.inSim.Send(axm);

            // Ceiling division: 45 objects give packets of 30 and 15.
            int sendCount = (objCount + 29) / 30;

            for (int j = 0; j < sendCount; j++)
            {
                int send = (j == sendCount - 1) ? objCount - j * 30 : 30;
                axm = new IS_AXM(LFSLayout.GetObjects().GetRange(j * 30, send));
                axm.PMOAction = ActionFlags.I_ADD_OBJECTS;
                axm.PMOFlags = PMOFlags.File;
                InsimCore.inSim.Send(axm);
            }
        }
    }
}
