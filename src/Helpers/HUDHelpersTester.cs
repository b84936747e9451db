/*
 * Test component that, once Test is invoked, spawns the configured text above this object's
 * Creature every second until stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Framework;
using GameLogic;
using LuaInterface;
using SceneMap;
using UnityCommon;
using AdvancedInspector;

namespace Helpers
{
    public class HUDHelpersTester : MonoBehaviour
    {
        public int which;
        public string text = "123456";
        public Vector3 direction = Vector3.zero;

        [Inspect]
        private void Test()
        {
            // Stopping first means repeated calls leave a single loop running.
            StopAllCoroutines();
            StartCoroutine(DoTest());
        }

        IEnumerator DoTest()
        {
            while (true)
            {
                yield return new WaitForSeconds(1);
                // The Creature is looked up again on each tick, after every one-second wait.
                HUDHelpers.SimpleFloatTextEntity(which, gameObject.GetComponent<Creature>(), text,
                    direction, 0);
            }
        }
    }
}
