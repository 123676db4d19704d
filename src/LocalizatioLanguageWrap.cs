/*
 * Binds LocalizatioLanguage to Lua as a MonoBehaviour subclass with OnLocalize, SetKey, the
 * equality and string metamethods and a KeyString property. Each function takes the component at
 * index 1 and checks the remaining arguments. It then calls the C# member and returns the count of
 * pushed values, with exceptions raised as Lua errors.
 */
using System;
using LuaInterface;

public class LocalizatioLanguageWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LocalizatioLanguage), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("OnLocalize", OnLocalize);
		L.RegFunction("SetKey", SetKey);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Writing KeyString from Lua only sets the field. Unlike SetKey, it never looks up or
		// destroys another LocalizatioLanguage on the object.
		L.RegVar("KeyString", get_KeyString, set_KeyString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnLocalize(IntPtr L)
	{
		try
		{
			// OnLocalize needs a UILabel on the same object; without one, the text assignment
			// throws and surfaces here as a Lua error.
			ToLua.CheckArgsCount(L, 1);
			LocalizatioLanguage obj = (LocalizatioLanguage)ToLua.CheckObject<LocalizatioLanguage>(L, 1);
			obj.OnLocalize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetKey(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			LocalizatioLanguage obj = (LocalizatioLanguage)ToLua.CheckObject<LocalizatioLanguage>(L, 1);
			// The key must be a Lua string.
			string key = ToLua.CheckString(L, 2);
			obj.SetKey(key);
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
			// Unity's equality, so a destroyed component compares equal to nil.
			bool equal = left == right;
			LuaDLL.lua_pushboolean(L, equal);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_KeyString(IntPtr L)
	{
		object o = null;

		try
		{
			// No type check here; a nil receiver fails on the field read, and the catch reports it
			// as indexing KeyString on nil.
			o = ToLua.ToObject(L, 1);
			LocalizatioLanguage obj = (LocalizatioLanguage)o;
			LuaDLL.lua_pushstring(L, obj.KeyString);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index KeyString on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_KeyString(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LocalizatioLanguage obj = (LocalizatioLanguage)o;
			string key = ToLua.CheckString(L, 2);
			obj.KeyString = key;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index KeyString on a nil value");
		}
	}
}
