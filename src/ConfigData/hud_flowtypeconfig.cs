using System.Collections.Generic;

namespace ConfigData
{
    // A row of the float-text style table.
    public class hud_flowtypeconfig
    {
        public int id;
        public byte bit;
        public List<string> modify = new List<string>();
        public int SpecialType;
    }
}
