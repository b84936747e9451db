using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using LuaInterface;

#if UNITY_IOS || UNITY_IPHONE
using IOSSDKProxy;
#endif
using UnityEngine;
using UnityCommon;
using ScriptFacade;

using GameCommon;
using Framework;

namespace Helpers
{
    public class DeviceComponent : MonoBehaviour
    {
        void Update()
        {
            DeviceHelper.ProcessDeviceEvent();
        }

        void OnGUI()
        {
            if( Input.anyKeyDown )
            {
                Event ev = Event.current;
                if( ev != null && ev.isKey )
                {
                    DeviceHelper.OnKeyPressEvent( ev.keyCode.ToString() );
                }
            }
        }
    }
    
    public static class DeviceHelper
    {
        public static Action<string, string> onDeviceEvent = null;
        public static Action<string> onKeyPressEvent = null;

        static ConcurrentQueue<string[] > s_deviceEvents = new ConcurrentQueue<String[]>();
        static DeviceProxy s_deviceProxy = null;

        public static void SetCallbacks( Action<string, string> onDeviceEventCallback, Action<string> onKeyPressEventCallback)
        {
            onDeviceEvent = onDeviceEventCallback;
            onKeyPressEvent = onKeyPressEventCallback;
        }

        public static string ExecCmd(string funcName, string jsonStr)
        {
            return s_deviceProxy.ExecCmd(funcName, jsonStr);
        }
      
        [NoToLua]
        public static void Initialize()
        {
            if( Application.platform == RuntimePlatform.Android )
            {
                s_deviceProxy = new AndroidDeviceProxy(); 
            }
            else
            {
                s_deviceProxy = new DeviceProxy();
            }
            s_deviceProxy.Initialize();
        }

        [NoToLua]
        public static void OnDeviceEvent(string func, string json)
        {
            //handle the collected events during the main event loop.
            s_deviceEvents.Enqueue(new string[2] { func, json });
        }

        [NoToLua]
        public static void OnDeviceMessage(string func, string json)
        {
            if (onDeviceEvent != null)
                s_deviceEvents.Enqueue(new string[2] { func, json });
        }

        [NoToLua]	
        public static void ProcessDeviceEvent()
        {
            if (onDeviceEvent == null)
                return;

            if( s_deviceEvents.TryDequeue(out string[] ev) )
            {
                onDeviceEvent(ev[0], ev[1] );
            }
        }

        public static string ExecuteReflection(string javaIn, string className, string funcName, string args)
        {
            return s_deviceProxy.ExecuteReflection(javaIn, className, funcName, args);
        }

        [NoToLua]
        public static void OnKeyPressEvent(string KeyCode)
        {
            if (onKeyPressEvent != null)
            {
                onKeyPressEvent(KeyCode);
            }
        }
    }

    public class DeviceProxy
    {
        public virtual void Initialize()
        {
        }

        public virtual string ExecCmd(string funcName, string jsonStr)
        {
            return null;
        }

        public virtual string ExecuteReflection(string javaIn, string className, string funcName, string args)
        {
            return null;
        }
    }

    public class AndroidDeviceProxy : DeviceProxy
    {
        public override void Initialize()
        {
            string proxyClass = AppDataModel.AppConfig_GetString("device.sdkProxy", "com.solrizo.game.CSharpProxy");
            string helperClass = AppDataModel.AppConfig_GetString("device.reflectProxy", "com.solrizo.game.ReflectionHelper");

            var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            m_androidJavaObject = player.GetStatic<AndroidJavaObject>("currentActivity");

            var proxy = new SDKProxy(proxyClass);
            m_androidJavaObject.Call("SetProxy", proxy);

            m_reflectionHelper = new AndroidJavaClass(helperClass);

            try
            {
                Debug.Log("HideCustomSplash-C#");
                ExecCmd("HideCustomSplash", string.Empty);
            }
            catch (Exception ex)
            {
                Debug.Log(ex.ToString());
            }
        }

        public override string ExecCmd(string funcName, string jsonStr)
        {
            try
            {
                return m_androidJavaObject.Call<string>("ExecCmd", funcName, jsonStr);
            }
            catch (Exception) 
            {
                return null;
            }
        }

        public override string ExecuteReflection(string javaIn, string className, string funcName, string args)
        {
            try
            {
                return m_reflectionHelper.CallStatic<string>(javaIn, className, funcName, args);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private AndroidJavaClass m_reflectionHelper;
        private AndroidJavaObject m_androidJavaObject;

        public class SDKProxy : AndroidJavaProxy
        {
            public SDKProxy(string javaInterface)
                : base(javaInterface)
            {
            }

            public void OnDeviceEvent(string funcName, string jsonStr)
            {
                DeviceHelper.OnDeviceEvent(funcName, jsonStr);
            }

            /// <summary>
            /// OnDeviceMessage --> OnDeviceEvent.
            /// 让Message经过main loop 再处理..
            /// </summary>
            public void OnDeviceMessage(string funcName, string jsonStr)
            {
                DeviceHelper.OnDeviceMessage(funcName, jsonStr);
            }

            public void Proxy(string funcName, string jsonStr)
            {
                OnDeviceMessage(funcName, jsonStr);
            }
        }
    }
}
