using System;
using LuaInterface;
using UnityEngine;

#if UNITY_IOS || UNITY_IPHONE
using IOSSDKProxy;
#endif

namespace Helpers
{
    public class IOSObserver : MonoBehaviour
    {
        public void OnSDKInit(string info)
        {
            Debug.LogFormat("OnSDKInit:{0}", info);

            if (IOSSDKHelper.onInitCallback != null)
            {
                IOSSDKHelper.onInitCallback(info);
            }
        }

        public void OnSDKLoginSuccess(string userInfo)
        {
            Debug.LogFormat("OnSDKLoginSuccess:{0}", userInfo);
            if (IOSSDKHelper.onLoginSuccessCallback != null)
            {
                IOSSDKHelper.onLoginSuccessCallback(userInfo);
            }
        }

        public void OnSDKLoginFailed(string errorMsg)
        {
            Debug.LogFormat("OnSDKLoginFailed:{0}", errorMsg);
            if (IOSSDKHelper.onLoginFailedCallback != null)
            {
                IOSSDKHelper.onLoginFailedCallback(errorMsg);
            }
        }

        public void OnSDKLogout()
        {
            Debug.LogFormat("OnSDKLogout");
            if (IOSSDKHelper.onLogoutCallback != null)
            {
                IOSSDKHelper.onLogoutCallback(string.Empty);
            }
        }

        public void OnSDKPaySuccess(string info)
        {
            Debug.LogFormat("OnSDKPaySuccess:{0}", info);
            if (IOSSDKHelper.onPaySuccessCallback != null)
            {
                IOSSDKHelper.onPaySuccessCallback(info);
            }
        }

        public void OnSDKPayFailed(string info)
        {
            Debug.LogFormat("OnSDKPayFailed:{0}", info);
            if (IOSSDKHelper.onPayFailedCallback != null)
            {
                IOSSDKHelper.onPayFailedCallback(info);
            }
        }
    }

    public static class IOSSDKHelper
    {
        private class OrderInfo
        {
            public int count = 0;
            public int amount = 0;
            public int ratio = 0;
            public string productID = string.Empty;
            public string exInfo = string.Empty;
            public string itemName = string.Empty;
        }

        private const string OBSERVER_NAME = "IOSObserver";
        private static LuaTable sLuaTable;
        private static string sPlatformName = string.Empty;
        
        [NoToLua]
        public static Action<string> onInitCallback = null;

        [NoToLua]
        public static Action<string> onLoginSuccessCallback = null;
        [NoToLua]
        public static Action<string> onLoginFailedCallback = null;
        [NoToLua]
        public static Action<string> onLogoutCallback = null;    
        
        [NoToLua]
        public static Action<string> onPaySuccessCallback = null;
        [NoToLua]
        public static Action<string> onPayFailedCallback = null;

        public static void InitSDK(string platformName, Action<string> callback = null)
        {
            sPlatformName = platformName;
            onInitCallback = callback;
            Debug.LogFormat("InitSDK:{0}, CreateObserver:{1}", sPlatformName, OBSERVER_NAME);
            new GameObject(OBSERVER_NAME).AddComponent<IOSObserver>();
#if UNITY_IOS || UNITY_IPHONE
            IOSSDK.Init(sPlatformName);
#endif
        }

        public static void Login(Action<string> successCallback = null, Action<string> failedCallback = null)
        {
            onLoginSuccessCallback = successCallback;
            onLoginFailedCallback = failedCallback;
#if UNITY_IOS || UNITY_IPHONE
            IOSSDK.Login();
#endif
        }

        public static void Logout(Action<string> callback = null)
        {
            onLogoutCallback = callback;
#if UNITY_IOS || UNITY_IPHONE
            IOSSDK.Logout();
#endif
        }

        public static void Pay(string orderJson, Action<string> successCallback = null, Action<string> failedCallback = null)
        {
            onPaySuccessCallback = successCallback;
            onPayFailedCallback = failedCallback;
#if UNITY_IOS || UNITY_IPHONE
            IOSSDK.Pay(orderJson);
#endif
        }

        public static void Upload(string infoJson, int status) {
#if UNITY_IOS || UNITY_IPHONE
            IOSSDK.Upload(infoJson, status);
#endif
        }

        public static void ActiveKeyboard()
        {
#if UNITY_IOS || UNITY_IPHONE
            IOSSDK.ActiveKeyboard();
#endif
        }
    }
}
