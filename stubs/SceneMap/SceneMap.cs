// Stand-in for the game's scene map: the host marks the scene ready.
using UnityEngine;

namespace SceneMap
{
    public class MapManager
    {
        public static MapManager Instance = new MapManager();
        public bool IsSceneAllReady;
    }

    public class DynamicObjBase : MonoBehaviour
    {
        public void SetObjActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
