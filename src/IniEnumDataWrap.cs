/*
 * Binds the plain class IniEnumData to Lua. Register builds a class table rooted at object with
 * its four methods, a New constructor and the m_cfgName field. Each function checks the argument
 * count, takes the receiver from index 1 and returns the number of values it pushed. Exceptions
 * become Lua errors.
 */
using System;
using LuaInterface;

public class IniEnumDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(IniEnumData), typeof(object));
		L.RegFunction("Load", Load);
		L.RegFunction("LoadFromLua", LoadFromLua);
		L.RegFunction("Destroy", Destroy);
		L.RegFunction("GetValue", GetValue);
		L.RegFunction("New", _CreateIniEnumData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_cfgName", get_m_cfgName, set_m_cfgName);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateIniEnumData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the zero-argument form is accepted: IniEnumData.New() pushes a fresh object,
			// and New(x) raises the ctor error.
			if (count == 0)
			{
				IniEnumData obj = new IniEnumData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: IniEnumData.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Load(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Load opens a file, so an unreadable file or unknown encoding reaches Lua as an error
			// through the catch below; a missing file answers false.
			IniEnumData obj = (IniEnumData)ToLua.CheckObject<IniEnumData>(L, 1);
			bool result = obj.Load();
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadFromLua(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			IniEnumData obj = (IniEnumData)ToLua.CheckObject<IniEnumData>(L, 1);
			UnityEngine.TextAsset txt = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 2);
			// Index 2 must check as a TextAsset, and LoadFromLua's boolean comes back to Lua as
			// true or false.
			bool result = obj.LoadFromLua(txt);
			LuaDLL.lua_pushboolean(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			IniEnumData obj = (IniEnumData)ToLua.CheckObject<IniEnumData>(L, 1);
			obj.Destroy();
			// Nothing is pushed, and the wrapped object stays usable afterwards.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetValue(IntPtr L)
	{
		try
		{
			// Four slots: the receiver plus id, condition and ret, each of which must be a Lua
			// string.
			ToLua.CheckArgsCount(L, 4);
			IniEnumData obj = (IniEnumData)ToLua.CheckObject<IniEnumData>(L, 1);
			string id = ToLua.CheckString(L, 2);
			string condition = ToLua.CheckString(L, 3);
			string ret = ToLua.CheckString(L, 4);
			string result = obj.GetValue(id, condition, ret);
			LuaDLL.lua_pushstring(L, result);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_m_cfgName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			IniEnumData obj = (IniEnumData)o;
			LuaDLL.lua_pushstring(L, obj.m_cfgName);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_cfgName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_m_cfgName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			IniEnumData obj = (IniEnumData)o;
			// Load matches lines against this name, but LoadFromLua overwrites it before scanning.
			string name = ToLua.CheckString(L, 2);
			obj.m_cfgName = name;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_cfgName on a nil value");
		}
	}
}
