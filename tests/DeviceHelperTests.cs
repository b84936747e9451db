/*
 * Tests DeviceHelper, which is started by adding GameMain to an object; GameMain's Awake
 * initialises the helper and adds a DeviceComponent. Boot sets the platform only for that Awake,
 * so the platform is chosen at initialisation. It then points the callbacks at m_received, storing
 * events as "func json" and keys by name. On Android, commands show up as the Android stub's
 * printed Java calls, while other platforms print nothing and answer null. The tests expect queued
 * events to reach the callback during frames, one per frame, even when they come from other
 * threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Framework;
using Helpers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DeviceHelperTests : SceneTest
    {
        private List<string> m_received = new List<string>();

        private void Boot(RuntimePlatform platform)
        {
            Application.platform = platform;
            Make("Boot").AddComponent<GameMain>();
            // The platform is put back right after Awake so that later code runs on iPhone, while
            // whatever the helper chose at initialisation stays.
            Application.platform = RuntimePlatform.IPhonePlayer;
            DeviceHelper.SetCallbacks((func, json) => m_received.Add(func + " " + json), key => m_received.Add(key));
        }

        [Fact]
        public void OnAndroidCommandsReachTheJavaSide()
        {
            Boot(RuntimePlatform.Android);
            // The GetStatic stub names the activity object after its field, so calls on it print
            // as currentActivity.Method(args).
            Assert.Contains("currentActivity.SetProxy(", Output);
            Assert.Contains("currentActivity.ExecCmd(HideCustomSplash, )", Output);

            // Null is expected here, which is what the Android stub's value-returning calls give.
            Assert.Null(DeviceHelper.ExecCmd("Vibrate", "{}"));
            Assert.Contains("currentActivity.ExecCmd(Vibrate, {})", Output);
            DeviceHelper.ExecuteReflection("invoke", "a.B", "f", "[1]");
            Assert.Contains("ReflectionHelper.invoke(a.B, f, [1])", Output);
        }

        [Fact]
        public void ElsewhereTheDefaultProxyAnswersNull()
        {
            Boot(RuntimePlatform.IPhonePlayer);
            Assert.Null(DeviceHelper.ExecCmd("Vibrate", "{}"));
            Assert.Null(DeviceHelper.ExecuteReflection("invoke", "a.B", "f", "[1]"));
            // The default proxy reaches no Java stub, so nothing is printed at all.
            Assert.Equal("", Output);
        }

        [Fact]
        public void EventsFromTheJavaSideReachTheCallbackOneAFrame()
        {
            Boot(RuntimePlatform.Android);
            // An SDKProxy made directly stands in for the Java side calling back; both
            // OnDeviceEvent and Proxy queue an event.
            var proxy = new AndroidDeviceProxy.SDKProxy("proxy");
            proxy.OnDeviceEvent("Battery", "80");
            proxy.Proxy("Push", "hi");

            // The two queued events come out one per frame, in the order they were sent.
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal(new[] { "Battery 80" }, m_received);
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal(new[] { "Battery 80", "Push hi" }, m_received);
        }

        [Fact]
        public void EventsFromJavaThreadsWhileFramesRunAreAllHandedOn()
        {
            const int count = 200000;
            Boot(RuntimePlatform.Android);
            var proxy = new AndroidDeviceProxy.SDKProxy("proxy");
            // Three parties start together, the two senders and this thread, so frames run while
            // events are still arriving.
            var start = new Barrier(3);
            // The Java side calls back on its own threads while the main thread runs frames.
            var javaThreads = new[]
            {
                new Thread(() => Send(start, proxy.OnDeviceEvent, count)),
                new Thread(() => Send(start, proxy.Proxy, count)),
            };

            foreach (var thread in javaThreads)
            {
                thread.Start();
            }
            start.SignalAndWait();
            while (javaThreads[0].IsAlive || javaThreads[1].IsAlive)
            {
                PlayerLoop.RunFrame(0.1f);
            }
            // Count is read once, and one event is handed on per frame, so these frames drain the
            // rest. For example, with 399990 received, 11 more frames run.
            for (int i = m_received.Count; i <= 2 * count; ++i)
            {
                PlayerLoop.RunFrame(0.1f);
            }
            // Exactly 2 * count = 400000 events arrive: none is lost and none is doubled.
            Assert.Equal(2 * count, m_received.Count);
        }

        /// <summary>
        /// Waits at the barrier, then makes count "Tick" calls one after another.
        /// </summary>
        private static void Send(Barrier start, Action<string, string> javaCall, int count)
        {
            start.SignalAndWait();
            for (int i = 0; i < count; ++i)
            {
                javaCall("Tick", "");
            }
        }

        [Fact]
        public void WithoutACallbackMessagesAreDroppedButEventsWait()
        {
            Boot(RuntimePlatform.IPhonePlayer);
            // With no callbacks set, a message is dropped, but an event stays queued until a
            // callback is set.
            DeviceHelper.SetCallbacks(null, null);
            DeviceHelper.OnDeviceMessage("Dropped", "");
            DeviceHelper.OnDeviceEvent("Kept", "");
            PlayerLoop.RunFrame(0.1f);

            DeviceHelper.SetCallbacks((func, json) => m_received.Add(func), null);
            // Two frames run after the callback is set, yet only "Kept" arrives, which shows
            // "Dropped" was never queued.
            PlayerLoop.RunFrame(0.1f);
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal(new[] { "Kept" }, m_received);
        }

        [Fact]
        public void AKeyPressReachesTheKeyCallbackForOneFrame()
        {
            Boot(RuntimePlatform.IPhonePlayer);
            // The stub loop clears the key press after one frame, so the second frame adds nothing
            // and Escape arrives once, by name.
            Input.anyKeyDown = true;
            Event.current = new Event { isKey = true, keyCode = KeyCode.Escape };
            PlayerLoop.RunFrame(0.1f);
            PlayerLoop.RunFrame(0.1f);
            Assert.Equal(new[] { "Escape" }, m_received);
        }
    }
}
