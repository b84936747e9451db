/*
 * Owns the area triggers under this object and drives them each frame. Init or AddTrigger
 * subscribe each trigger's CheckEventState to _onAreaCheck, give it an index and a back-reference,
 * and switch checking on. Update then passes the player position to every subscriber while the
 * player and scene are ready. Used-up triggers remove themselves through RemoveCheckEventState,
 * and checking switches off when none remain. The index-based methods let callers run a trigger's
 * behaviors and actions by the index given at registration.
 */
using AdvancedInspector;
using Framework;
using GameLogic;
using SceneMap;
using System.Collections.Generic;
using UnityEngine;

//触发系统


namespace AreaTriggers
{
    public class AreaTriggerManager : MonoBehaviour 
    {
        /// <summary>
        /// Matches AreaTrigger.CheckEventState; the returned states are ignored when the event is
        /// raised.
        /// </summary>
        public delegate TriggerState CheckEventState(Vector3 mainPos);
        public event CheckEventState _onAreaCheck;

        /// <summary>
        /// Maps registration index to trigger; null until Init finds triggers or AddTrigger runs.
        /// </summary>
        private Dictionary<int, AreaTrigger> _areaTriggerMaps = null;
        [Inspect]
        private bool _enableTriggerSys = false;
        public bool _showTriggers = false;
        /// <summary>
        /// Roots added at runtime, kept so ClearTrigger can destroy them.
        /// </summary>
        public List<GameObject> _addtionTriggerNode = new List<GameObject>();

        void Start()
        {
        }

        void Update()
        {
            AreaCheck();
        }

        void OnDestroy()
        {
        }

        public void AreaCheck()
        {
            // All three conditions must hold. _enableTriggerSys is false whenever no subscriber
            // remains, so the event is not raised while empty.
            if (_enableTriggerSys == true && GameState.PlayerAvatarControl.HasPlayer && MapManager.Instance.IsSceneAllReady)
            {
                var playerPos = GameState.PlayerAvatarControl.PlayerAvatar.transform.position;
                _onAreaCheck(playerPos);
            }
        }

        public void SendMessageToLua(TriggerState type, int eventID, int index)
        {
            // The state is sent as its integer value together with the event id and trigger index.
            PlayerInput.OnAreaEvent((int)type, eventID, index);
        }

        public void ClearTrigger()
        {
            _enableTriggerSys = false;
            _onAreaCheck = null;
            if (_areaTriggerMaps!= null)
            {
                _areaTriggerMaps.Clear();
                _areaTriggerMaps = null;
            }

            for (int i = 0; i < _addtionTriggerNode.Count; ++i)
            {
                // DestroyImmediate removes the added roots at once rather than at the end of the
                // frame.
                GameObject.DestroyImmediate(_addtionTriggerNode[i]);
            }
            _addtionTriggerNode.Clear();
        }

        public void Init()
        {
            // Indexes follow the order GetComponentsInChildren returns, starting at 0.
            AreaTrigger[] triggers = gameObject.GetComponentsInChildren<AreaTrigger>();
            if (triggers.Length > 0)
            {
                _areaTriggerMaps = new Dictionary<int, AreaTrigger>();
                for (int i = 0; i < triggers.Length; ++i)
                {
                    var trigger = triggers[i];
                    _onAreaCheck += trigger.CheckEventState;

                    trigger._areaMgr = this;
                    _areaTriggerMaps[i] = trigger;

                    trigger.ResetTrigger(i);
                }
                _enableTriggerSys = true;
            }
            else
            {
                _enableTriggerSys = false;
            }
        }

        public void AddTrigger(GameObject triggerRoot)
        {
            _addtionTriggerNode.Add(triggerRoot);
            triggerRoot.transform.SetParent(transform, false);

            AreaTrigger[] triggers = triggerRoot.GetComponentsInChildren<AreaTrigger>();
            if (_areaTriggerMaps == null)
            {
                _areaTriggerMaps = new Dictionary<int, AreaTrigger>();
            }

            // New triggers take indexes after the existing ones: with 3 registered and 2 added,
            // they get 3 and 4.
            int preCount = _areaTriggerMaps.Count;
            if (triggers.Length > 0)
            {
                _enableTriggerSys = true;
                for (int i = 0; i < triggers.Length; ++i)
                {
                    var trigger = triggers[i];
                    _onAreaCheck += trigger.CheckEventState;

                    trigger._areaMgr = this;
                    _areaTriggerMaps[i + preCount] = trigger;

                    trigger.ResetTrigger(i + preCount);
                }
            }
        }

        public void RemoveCheckEventState(CheckEventState checkEvent)
        {
            if (_onAreaCheck != null)
            {
                _onAreaCheck -= checkEvent;

                // Removing the last subscriber leaves the event null, so checking is switched off.
                if(_onAreaCheck == null)
                {
                    _enableTriggerSys = false;
                }
            }
        }

        public void EnableBehavior(int triggerIndex, int behaviorID)
        {
            AreaTrigger trigger;
            // An index with no entry is ignored; the three methods below follow the same pattern.
            if (_areaTriggerMaps.TryGetValue(triggerIndex, out trigger))
            {
                trigger.EnableBehavior(behaviorID);
            }
        }

        public void DisableBehavior(int index)
        {
            AreaTrigger trigger;
            if (_areaTriggerMaps.TryGetValue(index, out trigger))
            {
                trigger.DisableBehavior();
            }
        }

        public void DoEnterAction(int index)
        {
            AreaTrigger trigger;
            if (_areaTriggerMaps.TryGetValue(index, out trigger))
            {
                trigger.DoEnterAction();
            }
        }

        public void DoExitAction(int index)
        {
            AreaTrigger trigger;
            if (_areaTriggerMaps.TryGetValue(index, out trigger))
            {
                trigger.DoExitAction();
            }
        }

        public void OnLeaveScene()
        {
            // This call returns only triggers on active objects, including those under added
            // roots, and forces each out of range.
            AreaTrigger[] triggers = gameObject.GetComponentsInChildren<AreaTrigger>();
            if (triggers.Length > 0)
            {
                for (int i = 0; i < triggers.Length; ++i)
                {
                    triggers[i].OnLeaveScene();
                }
            }
        }
    }
}
