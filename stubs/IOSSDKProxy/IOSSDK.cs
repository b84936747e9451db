// Stand-in for the native iOS sign-in and billing SDK: it answers as the native SDK does, by
// UnitySendMessage to the "IOSObserver" object; there is no sign-in service and nothing is paid.
using UnityEngine;

namespace IOSSDKProxy
{
    public static class IOSSDK
    {
        public static void Init(string platformName)
        {
            Answer("OnSDKInit", platformName);
        }

        public static void Login()
        {
            Answer("OnSDKLoginFailed", "no sign-in service");
        }

        public static void Logout()
        {
            Answer("OnSDKLogout", null);
        }

        public static void Pay(string orderJson)
        {
            Answer("OnSDKPayFailed", orderJson);
        }

        public static void Upload(string infoJson, int status)
        {
            Debug.LogFormat("IOSSDK.Upload({0}, {1})", infoJson, status);
        }

        public static void ActiveKeyboard()
        {
            Debug.Log("IOSSDK.ActiveKeyboard()");
        }

        private static void Answer(string method, string value)
        {
            GameObject.Find("IOSObserver").SendMessage(method, value);
        }
    }
}
