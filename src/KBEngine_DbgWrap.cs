/*
 * Exposes the static logging class Dbg to Lua: the four level methods, getHead, a New constructor,
 * a settable debugLevel and a read-only LOG_TAG. Every member is static on the C# side, so no
 * function reads a receiver. Each function checks its argument count or type and returns how many
 * values it pushed; exceptions become Lua errors.
 */
using System;
using LuaInterface;

public class KBEngine_DbgWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(KBEngine.Dbg), typeof(object));
		L.RegFunction("getHead", getHead);
		L.RegFunction("INFO_MSG", INFO_MSG);
		L.RegFunction("DEBUG_MSG", DEBUG_MSG);
		L.RegFunction("WARNING_MSG", WARNING_MSG);
		L.RegFunction("ERROR_MSG", ERROR_MSG);
		L.RegFunction("New", _CreateKBEngine_Dbg);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("debugLevel", get_debugLevel, set_debugLevel);
		// A null setter makes LOG_TAG read-only from Lua, matching the C# const.
		L.RegVar("LOG_TAG", get_LOG_TAG, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateKBEngine_Dbg(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New() accepts no arguments; Dbg has only static members, so the pushed instance
			// carries no state of its own.
			if (count == 0)
			{
				KBEngine.Dbg obj = new KBEngine.Dbg();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: KBEngine.Dbg.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int getHead(IntPtr L)
	{
		try
		{
			// Called with a dot, so no arguments are allowed.
			ToLua.CheckArgsCount(L, 0);
			string head = KBEngine.Dbg.getHead();
			LuaDLL.lua_pushstring(L, head);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int INFO_MSG(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// ToVarObject converts any Lua value to a C# object, which the message method joins
			// onto the tag by string concatenation.
			KBEngine.Dbg.INFO_MSG(ToLua.ToVarObject(L, 1));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DEBUG_MSG(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KBEngine.Dbg.DEBUG_MSG(ToLua.ToVarObject(L, 1));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WARNING_MSG(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KBEngine.Dbg.WARNING_MSG(ToLua.ToVarObject(L, 1));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ERROR_MSG(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			KBEngine.Dbg.ERROR_MSG(ToLua.ToVarObject(L, 1));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_debugLevel(IntPtr L)
	{
		try
		{
			// Boxed as Enum to select Push's enum overload.
			ToLua.Push(L, (Enum)KBEngine.Dbg.debugLevel);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LOG_TAG(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushstring(L, KBEngine.Dbg.LOG_TAG);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_debugLevel(IntPtr L)
	{
		try
		{
			// The value at index 2 is checked against DEBUGLEVEL. For example, INFO lets only
			// INFO_MSG through, because INFO is not above INFO.
			KBEngine.Dbg.debugLevel = (KBEngine.DEBUGLEVEL)ToLua.CheckObject(L, 2, typeof(KBEngine.DEBUGLEVEL));
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
