/*
 * Spawns floating text above creatures on the HUD text canvas. Damage and special-type entry
 * points pick a float type from the skill control's flow-type config. SimpleFloatTextEntityEx
 * wraps the text with that type's prefix and suffix, and SimpleFloatTextEntity places it at the
 * creature's float position, raised by the configured Y offset.
 */
using ConfigData;
using CSGUI;
using Framework;
using GameCommon;
using GameLogic;
using LuaInterface;
using MathLib;
using AdvancedInspector;
using System.Collections.Generic;
using UnityEngine;

namespace Helpers
{
    public static class HUDHelpers
    {
        public const int eAttr = 20;

        public static void SimpleFloatTextEntity(int which, Creature ent, string text, Vector3 direction, int parentIndex = 0)
        {
            // The Y offset from options is added on top of the creature's own floating-text
            // position; nothing spawns while no canvas instance exists.
            Vector3 pos = ent.FloatingTextPosition;
            pos.y += Framework.OptionInterface.FloatTextYOffset;
            if (CSGUIHUDTextCanvas.Instance != null)
            {
                CSGUIHUDTextCanvas.Instance.SpawnSpriteText(which, pos, text, direction, parentIndex);
            }
        }

        public static void SimpleFloatTextGridUint(int which, Vector3 pos, string text, Vector3 direction, int parentIndex = 0)
        {
            CSGUIHUDTextCanvas.Instance.SpawnSpriteText(which, pos, text, direction, parentIndex);
        }

        public static void FloatTextEntity(byte bit, int Damage, Vector3 direction, Creature ent)
        {
            // Damage is shown negated: 35 becomes "-35".
            string strText = string.Format("{0}", -Damage);
            Dictionary<int, hud_flowtypeconfig> dic = GameState.SkillControl.flowtypeconfig.GetData();
            if (dic != null)
            {
                // The first config, in dictionary enumeration order, whose bit matches picks the
                // type; with no match or no data, type 0 is used.
                foreach (hud_flowtypeconfig config in dic.Values)
                {
                    if (bit == config.bit)
                    {
                        SimpleFloatTextEntityEx(config.id, ent, strText, direction);
                        return;
                    }
                }
            }
            SimpleFloatTextEntityEx(0, ent, strText, direction);
        }

        //通用数字
        public static void SimpleFloatTextEntityEx(int which, Creature ent, string text, Vector3 direction, int parentIndex = 0)
        {
            if (!string.IsNullOrEmpty(text))
            {
                var type = GameState.SkillControl.flowtypeconfig.Get(which, true);
                // modify holds an optional prefix and suffix: with ["<", ">"] the text "12"
                // becomes "<12>", and with a single entry only the prefix is added. Empty text is
                // never wrapped.
                if (type != null && type.modify.Count >= 2)
                {
                    text = string.Format("{0}{1}{2}", type.modify[0], text, type.modify[1]);
                }
                else if (type != null && type.modify.Count >= 1)
                {
                    text = string.Format("{0}{1}", type.modify[0], text);
                }
            }

            SimpleFloatTextEntity(which, ent, text, direction, parentIndex);
        }

        public static void FloatTextEntityBySpecialType(int type, Creature ent)
        {
            var dic = GameState.SkillControl.flowtypeconfig.GetData();
            if (dic != null)
            {
                foreach (var d in dic)
                {
                    if (d.Value.SpecialType == type)
                    {
                        // Special types spawn with empty text, so no prefix or suffix is added,
                        // and with no direction; only the first matching config is used.
                        SimpleFloatTextEntityEx(d.Value.id, ent, string.Empty, Vector3.zero);
                        break;
                    }
                }
            }
        }
    }
}
