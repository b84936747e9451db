// Stand-in for the game's logic: behaviour trees print what they are asked to do; the game state
// holds the player the host sets and the float-text style table.
using ConfigData;
using UnityEngine;

namespace GameLogic
{
    public class BehaviorTreeProxy : MonoBehaviour
    {
        public int Group;

        public void EnableBehavior()
        {
            Debug.LogFormat("EnableBehavior {0} group {1}", name, Group);
        }

        public void DisableBehavior()
        {
            Debug.LogFormat("DisableBehavior {0} group {1}", name, Group);
        }
    }

    public class Creature : MonoBehaviour
    {
        public Vector3 FloatingTextPosition
        {
            get { return transform.position; }
        }
    }

    public class PlayerAvatarControl
    {
        public Creature PlayerAvatar;

        public bool HasPlayer
        {
            get { return PlayerAvatar != null; }
        }
    }

    public class SkillControl
    {
        public hud_flowtypeconfigTable flowtypeconfig = new hud_flowtypeconfigTable();
    }

    public static class GameState
    {
        public static PlayerAvatarControl PlayerAvatarControl = new PlayerAvatarControl();
        public static SkillControl SkillControl = new SkillControl();
    }
}
