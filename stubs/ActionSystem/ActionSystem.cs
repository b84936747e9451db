// Stand-in for the game's action system: it prints what it is asked to do.
using UnityEngine;

namespace ActionSystem
{
    public class ActionManager : MonoBehaviour
    {
        public void EnableAction()
        {
            Debug.LogFormat("EnableAction {0}", name);
        }
    }

    public class ActionSystemConfig
    {
        public bool SetupCommon(ActionManager manager, int id)
        {
            Debug.LogFormat("SetupCommon {0} {1}", manager.name, id);
            return true;
        }
    }
}
