/*
 * Tracks whether the player stands within a sphere around this object and turns each crossing into
 * enter and exit work. AreaTriggerManager calls CheckEventState once per frame with the player's
 * position, after Init or AddTrigger has set _areaMgr and called ResetTrigger. The value in
 * _triggerState carries over from one call to the next. Each crossing either goes to Lua through
 * the manager or runs locally: group-0 behavior-tree proxies and the enter action on entry,
 * group-1 proxies and the exit action on leaving. Once _totalUseCount entries are used up, the
 * trigger unsubscribes itself and stays Dead.
 */
using UnityEngine;
using AdvancedInspector;
using ActionSystem;
// 触发器

/// <summary>
/// 区域触发行为
/// AreaTrigger会响应全局事件，并触发局部事件
/// </summary>

namespace AreaTriggers
{
    [SerializeField]
    public class AreaTrigger :MonoBehaviour, IAreaTrigger
	{
        /// <summary>
        /// Counts entries that fired; compared with _totalUseCount to decide when the trigger
        /// retires.
        /// </summary>
        [ReadOnly]
        [Inspect]
        [Descriptor(Name = "以触发次数")]
        [Group("属性")]
        public int _curUseCount = 0;

        [Inspect]
        [Descriptor(Name = "是否发送事件到LUA")]
        [Group("配置")]
        public bool _needSendEventToLua = false;

        /// <summary>
        /// Starts as Other so nothing fires before ResetTrigger sets OutSide; an Other trigger
        /// found in range moves straight to Inside without firing.
        /// </summary>
        [ReadOnly]
        [Inspect]
        [Descriptor(Name = "触发器状态")]
        [Group("属性")]
        public TriggerState _triggerState = TriggerState.Other;

        /// <summary>
        /// Key under which the manager stores this trigger; it is also passed to Lua with each
        /// event.
        /// </summary>
        [ReadOnly]
        [Inspect]
        [Descriptor(Name = "索引")]
        [Group("属性")]
        public int _index = -1;

        public SceneMap.DynamicObjBase _dynamicObj = null;

        [ReadOnly]
        public AreaTriggerManager _areaMgr = null;

        [Inspect]
        [Descriptor(Name = "可触发次数")]
        [Group("配置")]
        public int _totalUseCount = 1;  // 可进入次数

        [Inspect]
        [Descriptor(Name = "事件ID")]
        [Group("配置")]
        public int _eventID = -1;       // 事件编号

        /// <summary>
        /// Radius compared with the straight-line distance to the player; entry needs a distance
        /// strictly below it.
        /// </summary>
        [Inspect]
        [Descriptor(Name = "触发范围")]
        [Group("配置")]
        public float _triggerSize = 1;  // 触发范围

        [ReadOnly]
        public GameLogic.BehaviorTreeProxy[] _behaviorTreeProxy;

        private Transform this_transform;

        private void Awake()
        {
            _curUseCount = 0;
            this_transform = transform;
            _behaviorTreeProxy = GetComponents<GameLogic.BehaviorTreeProxy>();

            // The first ActionManager on the object serves entry and the second serves exit. Any
            // missing one is added, so with none present two are created, and with one present it
            // becomes the entry manager.
            var mgrs = GetComponents<ActionSystem.ActionManager>();
            if (mgrs.Length > 0)
            {
                _enterActionMgr = mgrs[0];
            }
            else
            {
                _enterActionMgr = gameObject.AddComponent<ActionSystem.ActionManager>();
            }

            if (mgrs.Length > 1)
            {
                _exitActionMgr = mgrs[1];
            }
            else
            {
                _exitActionMgr = gameObject.AddComponent<ActionSystem.ActionManager>();
            }
        }


        void Start()
        {
        }

        void OnDestroy()
        {
        }

        //检测自身与player的距离
        public TriggerState CheckEventState(Vector3 mainPos)
        {
            // An inactive object reports OutSide but leaves its stored state alone, so no exit
            // work runs while it is hidden.
            if(gameObject.activeInHierarchy == false)
            {
                return TriggerState.OutSide;
            }

            if (_triggerState != TriggerState.Dead)
            {
                if (Vector3.Distance(this_transform.position, mainPos) < _triggerSize)
                {
                    // Entry fires only from OutSide. From Leave, Enter or Inside, being in range
                    // just moves to Inside, so walking back in right after leaving fires nothing
                    // until an out-of-range call has reset the state to OutSide.
                    if (_triggerState == TriggerState.OutSide)
                    {
                        // With _totalUseCount 1, the first entry fires and raises the count to 1.
                        // A trigger set to 0 never fires and goes Dead on first contact.
                        if (_curUseCount < _totalUseCount)
                        {
                            _triggerState = TriggerState.Enter;
                            if (_needSendEventToLua == true)
                            {
                                _areaMgr.SendMessageToLua(_triggerState, _eventID, _index);
                            }
                            else
                            {
                                EnableBehavior(0);
                                DoEnterAction();
                            }

                            _curUseCount++;
                        }
                        else
                        {
                            _areaMgr.RemoveCheckEventState(CheckEventState);
                            _triggerState = TriggerState.Dead;
                        }
                    }
                    else
                    {
                        _triggerState = TriggerState.Inside;
                    }
                }
                else
                {
                    if (_triggerState == TriggerState.Inside || _triggerState == TriggerState.Enter)
                    {
                        // Enter or Inside becomes Leave, so leaving straight after a one-frame
                        // Enter still runs the exit work.
                        _triggerState = TriggerState.Leave;

                        if (_needSendEventToLua == true)
                        {
                            _areaMgr.SendMessageToLua(_triggerState, _eventID, _index);
                        }
                        else
                        {
                            EnableBehavior(1);
                            DoExitAction();
                        }

                        // Retiring waits until the exit has fired, so with _totalUseCount 1 the
                        // sequence is Enter, Inside, Leave, then Dead, with both enter and exit
                        // work done.
                        if (_curUseCount >= _totalUseCount)
                        {
                            _areaMgr.RemoveCheckEventState(CheckEventState);
                            _triggerState = TriggerState.Dead;
                        }
                    }
                    else
                    {
                        _triggerState = TriggerState.OutSide;
                    }
                }
            }

            return _triggerState;
        }

        /// <summary>
        /// Called by the manager on registration; clears the count and state so the trigger can
        /// fire again under its new index.
        /// </summary>
        public void ResetTrigger(int index)
        {
            _curUseCount = 0;
            _triggerState = TriggerState.OutSide;
            _index = index;
        }

        //触发后行为

        //激活组件
        public void EnableBehavior(int id)
        {
            // The linked dynamic object, if set, is activated on every call whatever the group.
            if(_dynamicObj != null)
            {
                _dynamicObj.SetObjActive(true);
            }

            for (int i = 0; i < _behaviorTreeProxy.Length; ++i)
            {
                var behaviorTreeProxy = _behaviorTreeProxy[i];
                if (behaviorTreeProxy.Group == id)
                {
                    // Disabling before enabling restarts a proxy that is already running.
                    behaviorTreeProxy.DisableBehavior();
                    behaviorTreeProxy.EnableBehavior();
                }
            }
        }

        //关闭组件
        public void DisableBehavior()
        {
            for (int i = 0; i < _behaviorTreeProxy.Length; ++i)
            {
                _behaviorTreeProxy[i].DisableBehavior();
            }
        }

        protected ActionSystem.ActionManager _enterActionMgr = null;
        protected ActionSystem.ActionManager _exitActionMgr = null;
        [Inspect]
        [Descriptor(Name = "进入时行为ID")]
        [Group("配置")]
        public int _enterActionId = 0;

        [Inspect]
        [Descriptor(Name = "退出时行为ID")]
        [Group("配置")]
        public int _exitActionId = 0;

        //激活行为
        public void DoEnterAction()
        {
            // Ids of zero or below mean no action. The action is only enabled when the config
            // singleton reports that SetupCommon succeeded for this manager.
            if (_enterActionId <= 0)
            {
                return;
            }

            var config = UnityCommon.Singleton<ActionSystem.ActionSystemConfig>.Instance();
            if (config.SetupCommon(_enterActionMgr, _enterActionId))
            {
                _enterActionMgr.EnableAction();
            }
        }

        public void DoExitAction()
        {
            // Same rule as the entry path, using the second ActionManager.
            if (_exitActionId <= 0)
            {
                return;
            }

            var config = UnityCommon.Singleton<ActionSystem.ActionSystemConfig>.Instance();
            if (config.SetupCommon(_exitActionMgr, _exitActionId))
            {
                _exitActionMgr.EnableAction();
            }
        }

        public void OnLeaveScene()
        {
            // The far-off point puts the trigger out of range, so one that was Enter or Inside
            // runs its exit work and may retire.
            CheckEventState(new Vector3(-10000, -10000, -10000));
        }

        void OnDrawGizmos()
        {
            // In play mode the sphere is drawn only when the manager's _showTriggers is set; in
            // the editor it is always drawn.
            if (Application.isPlaying)
            {
                if (_areaMgr != null && _areaMgr._showTriggers == true)
                { 
                    //显示出来
                    Gizmos.color = new Color(1, 0.5f, 0.5f, 0.5f);
                    Gizmos.DrawSphere(this.transform.position, _triggerSize);
                }
            }
            else
            {
                //显示出来
                Gizmos.color = new Color(1, 0.5f, 0.5f, 0.5f);
                Gizmos.DrawSphere(this.transform.position, _triggerSize);
            }
        }
	}
}
