/*
 * Builds a scene with a player and one area trigger under its manager, marks the scene ready and
 * sets the device callbacks to print. It then walks the player along x in half-second frames,
 * printing the trigger's state at each step. A device event and a float text for the player
 * follow.
 */
using System;
using ActionSystem;
using AreaTriggers;
using ConfigData;
using CSGUI;
using Framework;
using GameLogic;
using Helpers;
using SceneMap;
using UnityEngine;

// Plays the engine's part: builds the scene, then runs frames.
new GameObject("Boot").AddComponent<GameMain>();
new GameObject("HUD").AddComponent<CSGUIHUDTextCanvas>();
var player = new GameObject("Player").AddComponent<Creature>();
GameState.PlayerAvatarControl.PlayerAvatar = player;

var manager = new GameObject("AreaTriggers").AddComponent<AreaTriggerManager>();
var triggerObject = new GameObject("Trigger");
triggerObject.transform.SetParent(manager.transform, false);
triggerObject.AddComponent<BehaviorTreeProxy>();
triggerObject.AddComponent<BehaviorTreeProxy>().Group = 1;
triggerObject.AddComponent<ActionManager>();
triggerObject.AddComponent<ActionManager>();
var trigger = triggerObject.AddComponent<AreaTrigger>();
trigger._triggerSize = 1.5f;
trigger._totalUseCount = 2;
trigger._enterActionId = 101;
trigger._exitActionId = 102;
// Init runs only after the trigger and its trees and action managers are in place under the
// manager, the same order the tests use.
manager.Init();
MapManager.Instance.IsSceneAllReady = true;
DeviceHelper.SetCallbacks((func, json) => Console.WriteLine("device event {0} {1}", func, json),
    key => Console.WriteLine("key {0}", key));

// Seven positions, x = -3 to 3. The trigger sits at the origin because neither it nor its manager
// is moved, so the distance to it equals |x|.
for (int x = -3; x <= 3; ++x)
{
    player.transform.position = new Vector3(x, 0, 0);
    PlayerLoop.RunFrame(0.5f);
    Console.WriteLine("player at {0}: trigger {1}", player.transform.position, trigger._triggerState);
}

DeviceHelper.OnDeviceEvent("BatteryChanged", "{\"level\":80}");
// Device events reach the callback during a frame, so one more frame runs after the event is
// raised.
PlayerLoop.RunFrame(0.5f);

// The style table starts empty, and its Get gives null for an id with no row, so row 1 is put in
// before the float text call.
GameState.SkillControl.flowtypeconfig.GetData()[1] = new hud_flowtypeconfig { id = 1, bit = 2 };
HUDHelpers.FloatTextEntity(2, 150, Vector3.zero, player);
