/*
 * Converts a "#RRGGBB" string to an opaque Unity Color, leaving black for any other length or
 * leading character.
 */
using System;

using ConfigData;
using Framework;
using LuaInterface;
using SceneMap;
using UnityCommon;
using UnityEngine;

namespace Helpers
{
    public static class ColorHelper
    {
        public static Color HexToColor(string s)
        {
            Color color = new Color(0, 0, 0);
            // Each pair is parsed as hex and scaled to 0..1: "#FF8000" gives r 1, g 128/255 ≈
            // 0.502, b 0. A non-hex pair makes Int32.Parse throw.
            if (s.Length == 7 && s.Substring(0, 1) == "#")
            {
                int r = Int32.Parse(s.Substring(1, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                int g = Int32.Parse(s.Substring(3, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                int b = Int32.Parse(s.Substring(5, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                color.r = (float)r / 255;
                color.g = (float)g / 255;
                color.b = (float)b / 255;
            }
            return color;
        }
    }
}
