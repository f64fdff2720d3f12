// Stand-in for ToLua's NoToLuaAttribute (marks members not exported to Lua); global namespace as BMy.cs uses it.
using System;

public sealed class NoToLuaAttribute : Attribute
{
    public NoToLuaAttribute() { }
}
