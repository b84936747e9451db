using System.Collections.Generic;

namespace ConfigData
{
    // The float-text style table, rows by id; whoever loads config adds the rows.
    public class hud_flowtypeconfigTable
    {
        private Dictionary<int, hud_flowtypeconfig> m_rows = new Dictionary<int, hud_flowtypeconfig>();

        public Dictionary<int, hud_flowtypeconfig> GetData()
        {
            return m_rows;
        }

        public hud_flowtypeconfig Get(int id, bool silent)
        {
            hud_flowtypeconfig row;
            m_rows.TryGetValue(id, out row);
            return row;
        }
    }
}
