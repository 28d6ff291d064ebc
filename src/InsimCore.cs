/*
 * Owns the single InSim connection to the game and the helpers the rest of the program uses to
 * talk through it. Initialize or Reconnect opens the link with the shared settings. DoBinds routes
 * incoming chat, layout-info, layout-change and button-click packets to the private handlers. The
 * public helpers build outgoing messages, commands, buttons, button deletions and car resets. The
 * layout handler keeps LFSLayout in step with the game's layout and records the object that
 * LFSLayout's edit commands act on, and RefreshInfoAll asks the game to resend version, layout
 * objects and layout info.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using InSimDotNet;
using InSimDotNet.Packets;

namespace MiroVik
{
    class InsimCore
    {
        /// <summary>
        /// Shared by every file here; all outgoing packets go through this instance.
        /// </summary>
        public static InSim inSim = new InSim();

        /// <summary>
        /// The AXM flags make the game report layout loading and editing, which AutoXLayout relies
        /// on. Prefix '!' makes chat that starts with it arrive as prefixed messages for
        /// ProcessMessage.
        /// </summary>
        public static InSimSettings settings = new InSimSettings()
        {
            IName = "Valsatec's Insim",
            Admin = "<admin-password>",
            Host = "127.0.0.1",
            Port = 29999,
            Interval = 250,
            Prefix = '!',
            Flags = InSimFlags.ISF_AXM_EDIT |
                    InSimFlags.ISF_LOCAL |
                    InSimFlags.ISF_AXM_LOAD |
                    InSimFlags.ISF_MSO_COLS
        };

        public static void Reconnect()
        {
            // Disconnecting first lets the same instance be initialized again. The asynchronous
            // start is not awaited, so this returns before the connection is up.
            if (inSim.IsConnected) inSim.Disconnect();
            inSim.InitializeAsync(settings);
        }

        public static void Initialize()
        {
            // Any connection failure is swallowed and the greeting is skipped; callers can only
            // notice it through IsConnected.
            try
            {
                inSim.Initialize(settings);
            }
            catch
            {
                return;
            }

            inSim.Send($"^1RALRIRIO ^3Valsatec's Insim^7 {0.1} (by ^3E^0xample^7) initialized.");
        }
        ///<summary>
        /// Main packet bind. 
        ///</summary>
        public static void DoBinds()
        {
            // Packet types that have no binding here never reach these handlers, so this must run
            // for the layout mirror and button logging to work.
            inSim.Bind<IS_MSO>(ProcessMessage);     //chat

            inSim.Bind<IS_AXI>(AutoXInfo);          //to obtain imformation about objects
            inSim.Bind<IS_AXM>(AutoXLayout);        //listen for any change in layout (e.g. player is deleting a cone)

            inSim.Bind<IS_BTC>(ButtonClicked);
        }
        public static void HostMessage(string message)
        {
            // IS_MSX sends the text as a host message; the text is also echoed to the console.
            inSim.Send(new IS_MSX { Msg = message });
            Console.WriteLine(message);
        }
        private static void HostCommand(string command)
        {
            // The leading slash makes the game treat the text as a command, as if typed at the
            // chat prompt.
            inSim.Send(new IS_MST { Msg = "/" + command });
            Console.WriteLine("/" + command);
        }
        public static void Send(string msg)
        {
            inSim.Send(msg);
        }

        public static void SendTo(byte UCID, string msg)
        {
            inSim.Send(UCID, msg);
        }
        public static void SendButtonMultilineAutoHide(string text, ButtonStyles style, byte x, byte y, byte w, byte h, byte clickID, byte UCID, byte requestId, bool alwaysVisible = false)
        {
            // Each line becomes its own button, and at most 10 lines are shown. The lines share
            // the height evenly by integer division and take consecutive click IDs. With h 30 and
            // three lines, the buttons are 10 high at y, y+10 and y+20, with IDs clickID to
            // clickID+2.
            string[] lines = text.Split('\n');
            byte count = (byte)lines.Count();
            if (count > 10) count = 10;
            byte individualHeight = (byte)(h / count);
            for (byte i = 0; i < count; i++)
            {
                byte startY = (byte)(y + i * individualHeight);
                byte id = (byte)(clickID + i);
                // An empty line is drawn Dark; the other lines keep the requested style.
                SendButton(lines[i], (lines[i] == "") ? ButtonStyles.Dark : style, x, startY, w, individualHeight, id, UCID, requestId, alwaysVisible);
            }
        }
        public static void SendButtonMultiline(string text, ButtonStyles style, byte x, byte y, byte w, byte h, byte clickID, byte UCID, byte requestId, bool alwaysVisible = false)
        {
            // Same layout as SendButtonMultilineAutoHide, but every line keeps the requested
            // style; lines after the tenth are dropped.
            string[] lines = text.Split('\n');
            byte count = (byte)lines.Count();
            if (count > 10) count = 10;
            byte individualHeight = (byte)(h / count);
            for (byte i = 0; i < count; i++)
            {
                byte startY = (byte)(y + i * individualHeight);
                byte id = (byte)(clickID + i);
                SendButton(lines[i], style, x, startY, w, individualHeight, id, UCID, requestId, alwaysVisible);
            }
        }
        public static void SendButton(string text, ButtonStyles style, byte x, byte y, byte w, byte h, byte clickID, byte UCID, byte requestId, bool alwaysVisible = false)
        {
            // alwaysVisible sets Inst to 128, the InSim always-on flag; otherwise Inst is 0.
            inSim.Send(new IS_BTN
            {
                Text = text,
                BStyle = style,
                L = x,
                T = y,
                W = w,
                H = h,
                ClickID = clickID,
                UCID = UCID,
                ReqI = requestId,
                Inst = (byte)(alwaysVisible ? 128 : 0),
            });
        }

        public static void DeleteButton(byte UCID, byte clickID)
        {
            // Removes one button, found by its click ID, for the given connection.
            inSim.Send(new IS_BFN
            {
                SubT = ButtonFunction.BFN_DEL_BTN,
                UCID = UCID,
                ClickID = clickID
            });
        }

        public static void Teleport(byte ucid, byte plid, short x, short y, byte z, byte heading, bool repair = true)
        {
            // Resets the player's car at the given start position, with or without repair
            // depending on repair. The position uses the same X, Y, Zbyte and byte-heading fields
            // as layout objects.
            inSim.Send(new IS_JRR
            {
                ReqI = 0,
                JRRAction = repair ? JrrAction.JRR_RESET : JrrAction.JRR_RESET_NO_REPAIR,
                PLID = plid,
                UCID = ucid,

                StartPos =
                {
                    X = x,
                    Y = y,
                    Zbyte = z,
                    Heading = heading,
                    Flags = 0b10000000,
                    Index = 0,
                },
            });
        }

        private static void ButtonClicked(InSim insim, IS_BTC btc)
        {
            Console.WriteLine($"Clicked on BTN {btc.ClickID}");
        }
        private static void AutoXInfo(InSim insim, IS_AXI axi)
        {
            Console.WriteLine($"Received AXI packet \"{axi.LName}\" - cp: {axi.NumCP} o: {axi.NumO} sp: {axi.AXStart}");
        }
        private static void AutoXLayout(InSim insim, IS_AXM axm)
        {
            Console.WriteLine($"Received AXM packet {axm.PMOAction} - f: {axm.PMOFlags} o: {axm.NumO}");
            // A lone added object reported with the Error flag is stored as the target for
            // LFSLayout's ChangeToBlock, MoveAlongAxis and rotate commands. It still falls through
            // and is added to the mirror below.
            if (axm.NumO == 1 && axm.PMOAction == ActionFlags.I_ADD_OBJECTS && axm.PMOFlags == PMOFlags.Error)
            {
                Console.WriteLine($"Object remembered: [{axm.Info[0].X}, {axm.Info[0].Y}, {axm.Info[0].Zbyte}]");
                LFSLayout.SetLastObject(axm.Info[0]);
            }

            // A hit check reports its position through the first object, which is passed on to the
            // form.
            if (axm.PMOAction == ActionFlags.I_HIT_CHECK)
            {
                ObjectInfo obj = axm.Info[0];
                Program.GetForm().UpdatePosition(obj.X, obj.Y, obj.Zbyte);
            }
            else if (axm.PMOAction == ActionFlags.I_CLEAR)
            {
                // The early return skips the mirror update below, so the local list stays empty.
                LFSLayout.Clear();
                return;
            }
            else if (axm.PMOAction == ActionFlags.I_SELECTION_REPLY)
            {
                for (int i = 0; i < axm.NumO; i++)
                {
                    Console.WriteLine($"{i} - {axm.Info[i]}");
                }
            }

            // Replace and multi changes are mirrored as additions; only deletions remove objects
            // from LFSLayout.
            if (axm.PMOAction == ActionFlags.I_REPLACE ||
                axm.PMOAction == ActionFlags.I_ADD_OBJECTS ||
                axm.PMOAction == ActionFlags.I_DEL_OBJECTS ||
                axm.PMOAction == ActionFlags.I_MULTI)
            {
                bool delObj = axm.PMOAction == ActionFlags.I_DEL_OBJECTS;

                for (int i = 0; i < axm.NumO; i++)
                {
                    if (!delObj) LFSLayout.AddObject(axm.Info[i]);
                    else LFSLayout.DeleteObject(axm.Info[i]);
                }
            }
        }

        private static void SpawnObjects(List<ObjectInfo> objects, byte x, byte y, byte z, byte heading)
        {
            // Sends the whole list as one add packet, without the 30-object batching used
            // elsewhere.
            IS_AXM axm = new IS_AXM(objects);
            axm.PMOAction = ActionFlags.I_ADD_OBJECTS;
            axm.PMOFlags = PMOFlags.File;
            inSim.Send(axm);
        }

        private static void ProcessMessage(InSim insim, IS_MSO mso)
        {
            // Only chat that starts with the prefix is handled. TextStart skips the sender part,
            // so tokens[0] is the first word of the typed text.
            if (mso.UserType == UserType.MSO_PREFIX)
            {
                string message = mso.Msg.Substring(mso.TextStart, mso.Msg.Length - mso.TextStart);
                string[] tokens = message.Split(' ');
                switch (tokens[0])
                {

                    default:
                        return;
                }
            }
        }

        public static void RefreshInfoAll()
        {
            Console.WriteLine("Sending Refresh Info packets");
            // ReqI 255 is nonzero, which the game needs before it answers these requests. The
            // layout replies return through AutoXLayout and AutoXInfo.
            inSim.Send(new IS_TINY { ReqI = 255, SubT = TinyType.TINY_VER }); //version
            inSim.Send(new IS_TINY { ReqI = 255, SubT = TinyType.TINY_AXM }); //layout objects
            inSim.Send(new IS_TINY { ReqI = 255, SubT = TinyType.TINY_AXI }); //layout info
        }
    }
}
