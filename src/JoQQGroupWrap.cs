/*
 * Binds JoQQGroup to Lua as a MonoBehaviour subclass with OnClick and the equality and string
 * metamethods. Start and url are private, so Lua cannot reach them.
 */
using System;
using LuaInterface;

public class JoQQGroupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(JoQQGroup), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("OnClick", OnClick);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnClick(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			JoQQGroup obj = (JoQQGroup)ToLua.CheckObject<JoQQGroup>(L, 1);
			obj.OnClick();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's == operator, so a destroyed component equals nil.
			bool equal = left == right;
			LuaDLL.lua_pushboolean(L, equal);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
