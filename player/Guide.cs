// sc_main's tutorial guide as the scene and prefabs would hold it: the guide overlay (BUIGUIManager handling event 1,
// the first login) with its conversation frame and its bubble and arrow prefabs, the BEventRegister that registers it
// with the event centre, and the guide nodes of the event's steps (BEventInitManager on the window, BEventMappingNode
// on the guided button): step 0 the main menu's MapButton, step 1 the map's Level1. sc_combat's likewise, for the
// combat guides that the map's levels start (events 2-8): the combat scene registers guide nodes only in the settle
// window (BUISettleWindow.InitMappingNodeList when its button shows), so their step is on its ContinueButton.
using System;
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;

namespace Player
{
    public static class Guide
    {
        public static void Build(DTRoot_MainScene root)
        {
            Transform canvas = root.transform.parent;
            BUIGUIManager gui = Manager("GuideManager", canvas, EventMsg.FristLogin);
            Player.Build.Add<BEventRegister>("GuideRegister", canvas).RefEventInterface = new[] { gui.gameObject };
            Node(root.Mod_Main, "MapButton", EventMsg.FristLogin, 0, GuideNodeDirType.RightUp);
            Node(root.Mod_Map, "Level1", EventMsg.FristLogin, 1, GuideNodeDirType.RightDown);
        }

        /// <summary>sc_combat: an overlay for each of events 2-8, their register, their step on the settle window's Continue.</summary>
        public static void Build(DTRoot_CombatScene root)
        {
            Transform canvas = root.transform.parent;
            GameObject[] guis = new GameObject[EventMsg.PlayCustomTenLevel - EventMsg.FristLogin];
            for (int id = EventMsg.PlayCustomFristLevel; id <= EventMsg.PlayCustomTenLevel; id++)
            {
                guis[id - EventMsg.PlayCustomFristLevel] = Manager("GuideManager", canvas, id).gameObject;
                Node(root.Mod_Settle, "ContinueButton", id, 0, GuideNodeDirType.RightUp);
            }
            Player.Build.Add<BEventRegister>("GuideRegister", canvas).RefEventInterface = guis;
        }

        // The overlay: a full-screen layer that takes the presses moving the conversation on, the conversation frame,
        // and the frames it puts on the guided button's copy (a bubble when the step has text, else an arrow).
        static BUIGUIManager Manager(string name, Transform parent, int eventId)
        {
            GameObject go = Player.Build.Ui(name, parent, typeof(Image));
            BUIGUIManager gui = go.AddComponent<BUIGUIManager>();
            gui.EventData = new BEventData { EventType = BEventType.betGuide, EventID = eventId };
            gui.ConversationFrame = Player.Build.Ui<BUIGuideIntroduceFram>("ConversationFrame", go.transform);
            Player.Build.Ui<Image>("Character", gui.ConversationFrame.transform);
            gui.ConversationFrame.ShowIntroduceText = Player.Build.Text("Text", gui.ConversationFrame.transform, "");
            gui.ConversationFrame.gameObject.SetActive(false);
            gui.GuideFramLeftUpPrefab = Bubble("GuideFramLeftUp");
            gui.GuideFramLeftDownPrefab = Bubble("GuideFramLeftDown");
            gui.GuideFramRightUpPrefab = Bubble("GuideFramRightUp");
            gui.GuideFramRightDownPrefab = Bubble("GuideFramRightDown");
            gui.GuideFramCenterPrefab = Bubble("GuideFramCenter");
            gui.GuideArrowFramUpPrefab = Arrow("GuideArrowUp");
            gui.GuideArrowFramDownPrefab = Arrow("GuideArrowDown");
            return gui;
        }

        static BUIGuideIntroduceFram Bubble(string name)
        {
            BUIGuideIntroduceFram frame = null;
            EngineLoop.MakePrefab(name, go =>
            {
                go.AddComponent<RectTransform>();
                go.AddComponent<Image>();
                frame = go.AddComponent<BUIGuideIntroduceFram>();
                frame.ShowIntroduceText = Player.Build.Text("Text", go.transform, "");
            });
            return frame;
        }

        static BUIGuideArrowFrame Arrow(string name)
        {
            BUIGuideArrowFrame arrow = null;
            EngineLoop.MakePrefab(name, go =>
            {
                go.AddComponent<RectTransform>();
                arrow = go.AddComponent<BUIGuideArrowFrame>();
                arrow.ArrowImg = Player.Build.Ui<Image>("Arrow", go.transform);
            });
            return arrow;
        }

        /// <summary>Marks the window's button named button as the guide node of that event's step.</summary>
        static void Node(DeskTop window, string button, int eventId, int step, GuideNodeDirType dir)
        {
            if (window.GetComponent<BEventInitManager>() == null) window.gameObject.AddComponent<BEventInitManager>();
            Transform target = Array.Find(window.GetComponentsInChildren<Transform>(true), t => t.name == button);
            BEventMappingNode node = target.gameObject.AddComponent<BEventMappingNode>();
            node.Type = BEventType.betGuide;
            node.EventID = eventId;
            node.AtStep = step;
            node.UType = UsingType.utClone;
            node.CurDirType = dir;
        }
    }
}
