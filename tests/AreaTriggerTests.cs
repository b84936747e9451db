/*
 * Tests area triggers through whole frames. Each test makes a player in a ready scene and a
 * trigger manager, adds triggers with behaviour trees of groups 0 and 1 and two action managers,
 * calls Init, then moves the player and runs PlayerLoop frames. The work a trigger does shows only
 * as lines the stubs print, so tests search Output for lines such as "EnableBehavior T group 0" or
 * "SetupCommon T 101". They also read the trigger's state field after each frame.
 */
using AreaTriggers;
using GameLogic;
using SceneMap;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AreaTriggerTests : SceneTest
    {
        /// <summary>
        /// Ten units from the origin, where every trigger here sits because no manager, root or
        /// trigger is moved. Tests use it as the out-of-range position.
        /// </summary>
        private static readonly Vector3 s_far = new Vector3(10, 0, 0);
        private AreaTriggerManager m_manager;
        private Creature m_player;

        /// <summary>
        /// These statics outlive a test, so each test sets them again. isPlaying is reset because
        /// the gizmo test turns it off, and the readiness test shows triggers stay OutSide without
        /// a player or a ready scene.
        /// </summary>
        public AreaTriggerTests()
        {
            Application.isPlaying = true;
            m_player = Make("Player").AddComponent<Creature>();
            GameState.PlayerAvatarControl.PlayerAvatar = m_player;
            MapManager.Instance.IsSceneAllReady = true;
            m_manager = Make("Triggers").AddComponent<AreaTriggerManager>();
        }

        // A trigger as the scene holds it: behaviour trees and action managers before the trigger.
        private static AreaTrigger AddTrigger(Transform parent, string name, int totalUseCount = 1)
        {
            var gameObject = new GameObject(name);
            // With worldPositionStays false the local position stays zero, so the trigger's world
            // position is its parent's position, the origin.
            gameObject.transform.SetParent(parent, false);
            gameObject.AddComponent<BehaviorTreeProxy>();
            // The tests expect the group 0 tree on enter and the group 1 tree on exit.
            gameObject.AddComponent<BehaviorTreeProxy>().Group = 1;
            gameObject.AddComponent<ActionSystem.ActionManager>();
            gameObject.AddComponent<ActionSystem.ActionManager>();
            var trigger = gameObject.AddComponent<AreaTrigger>();
            trigger._totalUseCount = totalUseCount;
            trigger._enterActionId = 101;
            trigger._exitActionId = 102;
            return trigger;
        }

        /// <summary>
        /// The player moves before the 0.1 s frame runs, so the returned state already reflects the
        /// new position.
        /// </summary>
        private TriggerState Frame(AreaTrigger trigger, Vector3 playerPos)
        {
            m_player.transform.position = playerPos;
            PlayerLoop.RunFrame(0.1f);
            return trigger._triggerState;
        }

        [Fact]
        public void PlayerWalkingThroughRunsEnterThenExitWorkAndTheLastUseDies()
        {
            var trigger = AddTrigger(m_manager.transform, "T");
            m_manager.Init();

            // Trace with one use: far gives OutSide; the origin gives Enter with group 0 and
            // action 101 but nothing of group 1; the origin again gives Inside; far gives Dead
            // with group 1 and action 102.
            Assert.Equal(TriggerState.OutSide, Frame(trigger, s_far));
            Assert.Equal(TriggerState.Enter, Frame(trigger, Vector3.zero));
            Assert.Contains("EnableBehavior T group 0", Output);
            Assert.Contains("SetupCommon T 101", Output);
            Assert.DoesNotContain("group 1", Output);
            Assert.Equal(TriggerState.Inside, Frame(trigger, Vector3.zero));
            Assert.Equal(TriggerState.Dead, Frame(trigger, s_far));
            Assert.Contains("EnableBehavior T group 1", Output);
            Assert.Contains("SetupCommon T 102", Output);

            // An unchanged Output length shows that a dead trigger does no work at all when the
            // player comes back.
            int printed = Output.Length;
            Assert.Equal(TriggerState.Dead, Frame(trigger, Vector3.zero));
            Assert.Equal(printed, Output.Length);
        }

        [Fact]
        public void LeavingStraightAfterEnterStillRunsExitWork()
        {
            var trigger = AddTrigger(m_manager.transform, "T", 2);
            m_manager.Init();
            Frame(trigger, s_far);
            Frame(trigger, Vector3.zero);

            // With two uses, leaving straight from Enter, with no Inside frame between, gives
            // Leave and still runs the exit tree and action 102.
            Assert.Equal(TriggerState.Leave, Frame(trigger, s_far));
            Assert.Contains("EnableBehavior T group 1", Output);
            Assert.Contains("SetupCommon T 102", Output);
        }

        [Fact]
        public void TriggersWaitForAPlayerAndAReadySceneAndAllowEachUse()
        {
            var trigger = AddTrigger(m_manager.transform, "T", 2);
            m_manager.Init();
            // The player stands at the origin, but with the scene not ready the state stays
            // OutSide.
            MapManager.Instance.IsSceneAllReady = false;
            Assert.Equal(TriggerState.OutSide, Frame(trigger, Vector3.zero));
            MapManager.Instance.IsSceneAllReady = true;
            // With no avatar set, the state also stays OutSide.
            GameState.PlayerAvatarControl.PlayerAvatar = null;
            Assert.Equal(TriggerState.OutSide, Frame(trigger, Vector3.zero));
            GameState.PlayerAvatarControl.PlayerAvatar = m_player;

            // Two uses: the first exit leaves the trigger alive and a second visit enters again.
            Frame(trigger, Vector3.zero);
            Frame(trigger, Vector3.zero);
            Assert.Equal(TriggerState.Leave, Frame(trigger, s_far));
            Assert.Equal(TriggerState.OutSide, Frame(trigger, s_far));
            Assert.Equal(TriggerState.Enter, Frame(trigger, Vector3.zero));
            // Two entries and one exit leave the use count at 2.
            Assert.Equal(2, trigger._curUseCount);
        }

        [Fact]
        public void LuaModeSendsEventsAndLuaDrivesTheTriggerByIndex()
        {
            var trigger = AddTrigger(m_manager.transform, "T", 2);
            // In Lua mode the trigger reports to PlayerInput.OnAreaEvent instead of running its
            // trees and actions. The test expects type 1 on enter and type 3 on leave, each with
            // event id 7 and trigger index 0.
            trigger._needSendEventToLua = true;
            trigger._eventID = 7;
            m_manager.Init();

            Frame(trigger, s_far);
            Frame(trigger, Vector3.zero);
            Frame(trigger, Vector3.zero);
            Frame(trigger, s_far);
            Assert.Contains("OnAreaEvent 1 7 0", Output);
            Assert.Contains("OnAreaEvent 3 7 0", Output);
            Assert.DoesNotContain("Behavior", Output);
            Assert.DoesNotContain("SetupCommon", Output);

            // Lua then drives trigger 0 by index through the manager. EnableBehavior(0, 1) starts
            // only the group 1 tree.
            m_manager.EnableBehavior(0, 1);
            Assert.Contains("EnableBehavior T group 1", Output);
            Assert.DoesNotContain("EnableBehavior T group 0", Output);
            m_manager.DisableBehavior(0);
            Assert.Contains("DisableBehavior T group 0", Output);
            // DoEnterAction and DoExitAction run actions 101 and 102 for the trigger at index 0.
            m_manager.DoEnterAction(0);
            m_manager.DoExitAction(0);
            Assert.Contains("SetupCommon T 101", Output);
            Assert.Contains("SetupCommon T 102", Output);

            int printed = Output.Length;
            // Index 5 matches no trigger; the call prints nothing and does not throw.
            m_manager.DoEnterAction(5);
            Assert.Equal(printed, Output.Length);
        }

        [Fact]
        public void AddTriggerNumbersAfterExistingAndClearTriggerDestroysAddedRoots()
        {
            AddTrigger(m_manager.transform, "T");
            m_manager.Init();
            var root = new GameObject("Added");
            AddTrigger(root.transform, "A1");
            var added = AddTrigger(root.transform, "A2");

            // Triggers added later are numbered after those found by Init. T holds 0, so A2, the
            // second added, gets 2, and DoEnterAction(2) reaches it.
            m_manager.AddTrigger(root);
            Assert.Equal(2, added._index);
            m_manager.DoEnterAction(2);
            Assert.Contains("SetupCommon A2 101", Output);

            // ClearTrigger destroys the added root together with its children, while T's object
            // stays. Even so, the test expects no group 0 tree to start on the next frame at the
            // origin.
            m_manager.ClearTrigger();
            Assert.Null(GameObject.Find("Added"));
            Assert.Null(GameObject.Find("A2"));
            Assert.NotNull(GameObject.Find("T"));
            m_player.transform.position = Vector3.zero;
            PlayerLoop.RunFrame(0.1f);
            Assert.DoesNotContain("group 0", Output);
        }

        [Fact]
        public void OnLeaveSceneForcesAnInRangeTriggerThroughLeave()
        {
            var trigger = AddTrigger(m_manager.transform, "T", 2);
            m_manager.Init();
            Frame(trigger, Vector3.zero);
            Frame(trigger, Vector3.zero);

            // Two frames at the origin bring the trigger into range. OnLeaveScene then moves it to
            // Leave and runs exit action 102 without waiting for a frame.
            m_manager.OnLeaveScene();
            Assert.Equal(TriggerState.Leave, trigger._triggerState);
            Assert.Contains("SetupCommon T 102", Output);
        }

        [Fact]
        public void GizmosShowInTheEditorAndInPlayOnlyWhenAsked()
        {
            var trigger = AddTrigger(m_manager.transform, "T");
            m_manager.Init();

            // In play mode nothing is drawn until the manager's _showTriggers is set. After that,
            // a sphere at the origin with radius 1 is drawn, with no size set by AddTrigger.
            trigger.gameObject.SendMessage("OnDrawGizmos");
            Assert.DoesNotContain("DrawSphere", Output);
            m_manager._showTriggers = true;
            trigger.gameObject.SendMessage("OnDrawGizmos");
            Assert.Contains("DrawSphere (0, 0, 0) 1", Output);

            m_manager._showTriggers = false;
            // Outside play mode the sphere is drawn even with _showTriggers off. Only the Output
            // printed after this point is searched, because earlier lines already hold a sphere.
            Application.isPlaying = false;
            int printed = Output.Length;
            trigger.gameObject.SendMessage("OnDrawGizmos");
            Assert.Contains("DrawSphere", Output.Substring(printed));
        }
    }
}
