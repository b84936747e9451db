// Stand-in for the game's options and its bridge to Lua, which prints what it is handed.
using UnityEngine;

namespace Framework
{
    public static class OptionInterface
    {
        public static float FloatTextYOffset = 0.5f;
    }

    public static class PlayerInput
    {
        public static void OnAreaEvent(int type, int eventID, int index)
        {
            Debug.LogFormat("OnAreaEvent {0} {1} {2}", type, eventID, index);
        }
    }
}
