// Stand-in for the game's HUD text renderer: it prints the text it is asked to spawn.
using UnityEngine;

namespace CSGUI
{
    public class CSGUIHUDTextCanvas : MonoBehaviour
    {
        public static CSGUIHUDTextCanvas Instance;

        void Awake()
        {
            Instance = this;
        }

        public void SpawnSpriteText(int which, Vector3 pos, string text, Vector3 direction, int parentIndex)
        {
            Debug.LogFormat("SpawnSpriteText {0} {1} \"{2}\" {3} {4}", which, pos, text, direction, parentIndex);
        }
    }
}
