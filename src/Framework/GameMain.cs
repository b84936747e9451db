using Helpers;
using UnityEngine;

namespace Framework
{
    // The start that the boot scene holds.
    public class GameMain : MonoBehaviour
    {
        void Awake()
        {
            DeviceHelper.Initialize();
            gameObject.AddComponent<DeviceComponent>();
        }
    }
}
