// Stand-in for the Lua binding: the attribute that hides a member from Lua, and the table type.
using System;

namespace LuaInterface
{
    public class NoToLuaAttribute : Attribute
    {
    }

    public class LuaTable
    {
    }
}
