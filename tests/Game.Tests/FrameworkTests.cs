/*
 * Places framework components the way a scene would, drives them with EngineLoop frames, seconds
 * or real time, and asserts on their state. Frame() builds NFrame with its message pool so tests
 * can post messages through pool.Add. Those messages show windows again, release a waiting flow
 * job, or move a desk. RealTime covers NFMSGCenter, whose threads pass messages on in wall-clock
 * time rather than engine time. The static s_Phases list is shared by every NotedPhases manager in
 * both scenes, so the scene test clears it first.
 */
using System.Linq;
using NL.U3D.Frame;
using NL.U3D.IsolateModule;
using NL.U3D.UI.WindowFram;
using System.Collections;
using System.Collections.Generic;
using NL.U3D.Common;
using Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The framework parts that no scene of the game places, each placed as a scene of its own would place it and run by
// the engine: the NI window stack on NFrame's message pool, NS flows and jobs, the WindowManager message mode on
// Root's NFMSGCenter, the isolate audio module and the hash-event achievements.
public class FrameworkTests : WorldTest
{
    /// <summary>NFrame with its message pool, as a scene root holding the frame's services.</summary>
    static NFMessagePool Frame()
    {
        GameObject frame = new GameObject("NFrame");
        // The pool is parented under the frame before NFrame is added, so it is already a child
        // when the NFrame component appears; the pool is then read back through the static
        // NFrame.MessagePool rather than from the child.
        new GameObject("MessagePool", typeof(NFMessagePool)).transform.SetParent(frame.transform);
        frame.AddComponent<NFrame>();
        return NFrame.MessagePool;
    }

    /// <summary>An NI window prefab: the window, its canvas and its caption label.</summary>
    static T WindowPrefab<T>(string name) where T : NIWindow
    {
        // win is assigned inside the build callback, so the returned value depends on MakePrefab
        // having run that callback before it returns; otherwise null comes back.
        T win = null;
        EngineLoop.MakePrefab(name, go =>
        {
            win = go.AddComponent<T>();
            new GameObject("Canvas", typeof(NIWinCanvas)).transform.SetParent(go.transform);
            GameObject caption = new GameObject("Caption", typeof(Text));
            caption.transform.SetParent(go.transform);
            // The label is an NILabel added to a GameObject that already carries a Text, and it
            // becomes the window's LB_Caption.
            win.LB_Caption = caption.AddComponent<NILabel>();
        });
        return win;
    }

    [Fact]
    public void NIWindowsOpenOnTopOfTheStackCloseAndShowAgainOnMessage4101()
    {
        NFMessagePool pool = Frame();
        NI ni = new GameObject("NI").AddComponent<NI>();
        TT_Windows tt = new GameObject("TT_Windows").AddComponent<TT_Windows>();
        // Both window slots use the same prefab, so the two opened windows differ only in the
        // order they were opened.
        tt.WinMod_A = tt.WinMod_B = WindowPrefab<NIWindow>("WinA");
        // One frame lets the new components start before the OnGUI buttons are tapped.
        EngineLoop.RunFrame();

        GamePlayer.Execute("tap OpenA");                                  // TT_Windows' OnGUI buttons
        GamePlayer.Execute("tap OpenB");
        // Windows[0] is the later window: the asserts check that it is Topest and that its
        // PopOrder is higher than Windows[1].
        NIWindow first = ni.Windows[1], second = ni.Windows[0];
        Assert.Same(second, ni.Topest);
        Assert.True(second.PopOrder > first.PopOrder);
        // The first window's caption is "Window_" plus its Nandle, while the second shows the
        // clone's name plus its Nandle.
        Assert.Equal("Window_" + first.Nandle, first.Caption);
        Assert.Equal("WinA(Clone)" + second.Nandle, second.Caption);          // its name when it woke

        second.Close();
        // Two frames give the close time to hide the window and hand Topest back to the first.
        EngineLoop.RunFrames(2);
        Assert.False(second.IsWindowShow);
        Assert.Same(first, ni.Topest);
        // Message 4101 goes to NControl.IDALL with zero params and no payload; one frame later the
        // closed window is shown and is topmost again.
        pool.Add(4101, "test", NControl.IDALL, 0, 0, null);              // every window shows on 4101
        EngineLoop.RunFrame();
        Assert.True(second.IsWindowShow);
        Assert.Same(second, ni.Topest);
    }

    [Fact]
    public void AFlowRunsItsNodesInOrderAndAMessageJobWaitsForItsMessage()
    {
        NFMessagePool pool = Frame();
        GameObject target = new GameObject("Target");
        NSFlow flow = new GameObject("Flow").AddComponent<NSFlow>();
        // Each job sits on a child of the flow with AutoStart off, so only the flow starts it; the
        // NSFlowNode added last is what gets chained.
        NSFlowNode Node(string name, System.Type job)
        {
            GameObject go = new GameObject(name, job);
            go.transform.SetParent(flow.transform);
            go.GetComponent<NSJob>().AutoStart = false;
            return go.AddComponent<NSFlowNode>();
        }
        // The chain is wait (1 s), message 7001, move, then look.
        NSFlowNode wait = Node("Wait", typeof(NSJob)), message = Node("Message", typeof(NSJobForMessage)), move = Node("Move", typeof(NSJob_Trans)), look = Node("Look", typeof(NSJob_LookAt));
        wait.GetComponent<NSJob>().Duration = 1f;
        message.GetComponent<NSJobForMessage>().MessageID = 7001;
        message.GetComponent<NSJobForMessage>().Param = -1;
        NSJob_Trans trans = move.GetComponent<NSJob_Trans>();
        trans.OwnerTrans = target.transform;
        trans.To = new Vector3(0, 5, 0);
        trans.Duration = 0.5f;
        trans.Curve = AnimationCurve.Linear(0, 0, 1, 1);
        flow.First = wait;
        wait.NextJob = message;
        message.NextJob = move;
        move.NextJob = look;                                              // no owner: ends at once

        // Timeline: at 0.5 s the 1 s wait is still running. At 2.5 s the flow sits on the message
        // job because nothing was posted. After 7001 is posted, 0.3 s moves it to the move job.
        // The move's 0.5 s linear curve plus the look that ends at once fit in the last second,
        // leaving the flow jsDone with the target at (0,5,0).
        EngineLoop.RunSeconds(0.5f);
        Assert.Same(wait, flow.Now);
        EngineLoop.RunSeconds(2f);
        Assert.Same(message, flow.Now);                                   // no message yet
        pool.Add(7001, "anyone", NControl.IDALL, 3, 0, null);
        EngineLoop.RunSeconds(0.3f);
        Assert.Same(move, flow.Now);
        EngineLoop.RunSeconds(1f);
        Assert.Equal(NL.U3D.NLDoingState.jsDone, flow.State);
        Assert.Equal(new Vector3(0, 5, 0), target.transform.localPosition);
    }

    [Fact]
    public void GotoWindowPostedThroughRootOpensThatDesk()
    {
        GamePlayer.Boot();                                                // sc_intro holds Root with its NFMSGCenter
        GamePlayer.Execute("wait 2");
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        GameObject rootGo = new GameObject("DTRoot", typeof(RectTransform));
        rootGo.transform.SetParent(canvas.transform);
        // The root stays inactive while both desks are built under it, so both already exist when
        // it is activated.
        rootGo.SetActive(false);
        DTRoot root = rootGo.AddComponent<DTRoot>();
        root.autoInit = true;                                             // the legacy mode: UseV2 off
        root.defaultDeskUID = 1;
        DeskTop Desk(int uid)
        {
            GameObject go = new GameObject("Desk" + uid, typeof(RectTransform));
            go.transform.SetParent(rootGo.transform);
            DeskTop d = go.AddComponent<DeskTop>();
            d.UID = uid;
            return d;
        }
        // After activation, the default desk UID 1 is active and desk 2 is not.
        DeskTop one = Desk(1), two = Desk(2);
        rootGo.SetActive(true);
        GamePlayer.Execute("wait 1");
        Assert.True(one.gameObject.activeSelf);
        Assert.False(two.gameObject.activeSelf);

        WindowFramTest_MSGSender sender = new GameObject("Sender").AddComponent<WindowFramTest_MSGSender>();
        sender.msgID = WINDOW_MSG.goto_window;
        // lParam carries the target desk's UID, 2.
        sender.lParam = 2;
        // Real time passes before and after the post because the centre's threads do not advance
        // with engine frames.
        RealTime(0.5f);                                                   // NFMSGCenter registers on its own threads
        sender.PostMSG();
        RealTime(0.5f);
        GamePlayer.Execute("wait 1");
        Assert.False(one.gameObject.activeSelf);
        Assert.True(two.gameObject.activeSelf);
    }

    /// <summary>Runs frames for that much real time: NFMSGCenter's threads pass messages on in real time.</summary>
    static void RealTime(float seconds)
    {
        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        // Runs at least one frame for any positive duration and none for zero or less; the 5 ms
        // sleep lets the centre's threads run between frames.
        while (watch.Elapsed.TotalSeconds < seconds)
        {
            EngineLoop.RunFrame();
            System.Threading.Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Static, so it outlives each test and is shared by the managers of both scenes; the scene
    /// test clears it before loading.
    /// </summary>
    static readonly List<string> s_Phases = new List<string>();

    // A scene's local manager: IntroSceneManager, noting each phase NFSceneManager runs.
    class NotedPhases : IntroSceneManager
    {
        /// <summary>
        /// The scene-name prefix tells the two scenes' managers apart in the single list.
        /// </summary>
        void Note(string phase) { s_Phases.Add(gameObject.scene.name + ":" + phase); }
        /// <summary>
        /// Each override notes the phase when the method is called, before base builds its
        /// enumerator, so the list records the order of calls.
        /// </summary>
        public override IEnumerator<int> InitManager() { Note("Init"); return base.InitManager(); }
        public override IEnumerator SceneConstruction() { Note("Construction"); return base.SceneConstruction(); }
        public override IEnumerator SceneDestruction() { Note("Destruction"); return base.SceneDestruction(); }
        public override IEnumerator SceneLogicEnd() { Note("LogicEnd"); return base.SceneLogicEnd(); }
        public override IEnumerator SceneLogicStart() { Note("LogicStart"); return base.SceneLogicStart(); }
    }

    [Fact]
    public void ASceneChangeThroughTheLoadingSceneRunsBothLocalManagersPhasesInOrder()
    {
        s_Phases.Clear();
        EngineLoop.RegisterScene("sc_from", () =>
        {
            new GameObject("Manager").AddComponent<NotedPhases>();
            new GameObject("EventSystem", typeof(EventSystem));
        });
        EngineLoop.RegisterScene("sc_to", () => new GameObject("Manager").AddComponent<NotedPhases>());
        // The loading scene holds the NFSceneManager with an image curtain that fades over 0.3 s
        // on a linear curve.
        EngineLoop.RegisterScene(NFSceneManager.LOADING_SCENE_PATH, () =>
        {
            NFSceneManager loader = new GameObject("NFSceneManager").AddComponent<NFSceneManager>();
            GameObject curtain = new GameObject("Curtain", typeof(RectTransform), typeof(Image));
            curtain.transform.SetParent(loader.transform);
            CurtainController_Image image = curtain.AddComponent<CurtainController_Image>();
            image.m_CurtainImage = curtain.GetComponent<Image>();
            image.m_AnimCurve = AnimationCurve.Linear(0, 0, 1, 1);
            image.m_AnimTime = 0.3f;
            loader.screenCurtain = image;
        });
        EngineLoop.LoadSceneNow("sc_from");
        EngineLoop.RunFrame();

        // The load is requested with the current scene's manager as the one being left.
        NFSceneManager.LoadScene(Object.FindObjectOfType<NotedPhases>(), "sc_to");
        EngineLoop.RunSeconds(3f);
        Assert.Equal(new[] { "sc_from:LogicEnd", "sc_from:Destruction", "sc_to:Init", "sc_to:Construction", "sc_to:LogicStart" }, s_Phases);
        Assert.Equal("sc_to", SceneManager.GetActiveScene().name);
        // Only sc_to remains, its manager reports scene index 1, and the loader is destroyed with
        // the loading scene.
        Assert.Equal(1, SceneManager.sceneCount);                        // the old scene and the loading scene are gone
        Assert.Equal(1, Object.FindObjectOfType<NotedPhases>().sceneIndex);
        Assert.Null(Object.FindObjectOfType<NFSceneManager>());
    }

    [Fact]
    public void IsolateAudioLoadsAndPlaysMusicByPath()
    {
        NMAudioManager_Iso manager = new GameObject("Audio").AddComponent<NMAudioManager_Iso>();
        new GameObject("Test_Audio").AddComponent<Test_Audio>();         // its scene's starter: Init(1, 1, 1)
        // Half a second lets the Test_Audio starter initialise the manager before it is used.
        EngineLoop.RunSeconds(0.5f);
        Assert.True(manager.IsReady());
        Assert.True(manager.TryPlayBGM("Music/Battle"));
        EngineLoop.RunSeconds(1f);
        // Single requires exactly one playing source among the manager's children; the clip name
        // is the last segment of the path.
        AudioSource bgm = manager.GetComponentsInChildren<AudioSource>().Single(a => a.isPlaying);
        Assert.Equal("Battle", bgm.clip.name);
    }

    [Fact]
    public void HashEventAchievementsCountOnlyTheirEventsUpToTheirMax()
    {
        BSAchieve achieve = new GameObject("Achieve").AddComponent<BSAchieve>();
        achieve.AchieveList = new[]
        {
            new BSAchieveNode { id = "removes", type = BSAchieveType.etRemove, collect = BSCollectType.ctAmount, max = 10, valid = BSValid.eeGloble },
            new BSAchieveNode { id = "levels", type = BSAchieveType.etLevelEnd, collect = BSCollectType.ctTimes, max = 2, valid = BSValid.eeGloble },
        };
        EngineLoop.RunFrame();
        BSAchieve.SendAchieveEvent(BSAchieveType.etRemove, 0, 4);
        // An amount of 0 adds nothing, so "removes" stays at 4. A single etLevelEnd gives "levels"
        // 1 of 2, which is Percent 0.5. Adding 20 to 4 gives 24, which is held at the max of 10.
        BSAchieve.SendAchieveEvent(BSAchieveType.etRemove, 0, 0);          // nothing counted
        BSAchieve.SendAchieveEvent(BSAchieveType.etLevelEnd, 0, 1);
        Assert.Equal(4, achieve.GetAchieveByID("removes").CurrentAmount);
        Assert.Equal(0.5f, achieve.GetAchieveByID("levels").Percent);
        BSAchieve.SendAchieveEvent(BSAchieveType.etRemove, 0, 20);
        Assert.Equal(10, achieve.GetAchieveByID("removes").CurrentAmount);  // capped at max
    }
}
