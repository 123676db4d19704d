// Replacement for tolua#'s runtime (outside code): moves values between the Lua stack and C#.
// A C# object goes to Lua as a userdata holding its id in the object table, with the metatable of the nearest
// registered class up its base types (LuaState's bootstrap makes them), else the plain object metatable.
// A check that fails throws LuaException, which the wrap's catch hands to toluaL_exception.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LuaInterface
{
	public static class ToLua
	{
		static readonly List<object> objects = new List<object>();
		static readonly Stack<int> freeIds = new Stack<int>();

		public static void CheckArgsCount(IntPtr L, int count)
		{
			int n = LuaDLL.lua_gettop(L);
			if (n != count)
				throw new LuaException("no overload for method takes '" + n + "' arguments, " + count + " expected");
		}

		public static object ToObject(IntPtr L, int stackPos)
		{
			if (LuaDLL.lua_type(L, stackPos) != LuaDLL.LUA_TUSERDATA || LuaDLL.lua_getmetatable(L, stackPos) == 0)
				return null;
			LuaDLL.lua_getfield(L, -1, "__cs");
			bool ours = LuaDLL.lua_toboolean(L, -1) != 0;
			LuaDLL.lua_settop(L, -3);
			return ours ? objects[Marshal.ReadInt32(LuaDLL.lua_touserdata(L, stackPos))] : null;
		}

		public static object ToVarObject(IntPtr L, int stackPos)
		{
			switch (LuaDLL.lua_type(L, stackPos))
			{
				case LuaDLL.LUA_TBOOLEAN: return LuaDLL.lua_toboolean(L, stackPos) != 0;
				case LuaDLL.LUA_TNUMBER: return LuaDLL.lua_tonumberx(L, stackPos, IntPtr.Zero);
				case LuaDLL.LUA_TSTRING: return LuaDLL.lua_tostring(L, stackPos);
				default: return ToObject(L, stackPos);
			}
		}

		public static object CheckObject<T>(IntPtr L, int stackPos)
		{
			return CheckObject(L, stackPos, typeof(T));
		}

		/// <summary>nil passes for a class; an enum also takes a Lua number, since no wrap names its members.</summary>
		public static object CheckObject(IntPtr L, int stackPos, Type type)
		{
			int luaType = LuaDLL.lua_type(L, stackPos);
			if (luaType == LuaDLL.LUA_TNIL && !type.IsValueType)
				return null;
			if (luaType == LuaDLL.LUA_TNUMBER && type.IsEnum)
				return Enum.ToObject(type, (long)LuaDLL.lua_tonumberx(L, stackPos, IntPtr.Zero));
			object o = ToObject(L, stackPos);
			if (type.IsInstanceOfType(o))
				return o;
			throw LuaDLL.ArgError(L, stackPos, type.FullName);
		}

		public static string CheckString(IntPtr L, int stackPos)
		{
			switch (LuaDLL.lua_type(L, stackPos))
			{
				case LuaDLL.LUA_TNIL: return null;
				case LuaDLL.LUA_TSTRING: return LuaDLL.lua_tostring(L, stackPos);
				default: throw LuaDLL.ArgError(L, stackPos, "string");
			}
		}

		public static T[] CheckStructArray<T>(IntPtr L, int stackPos)
		{
			int luaType = LuaDLL.lua_type(L, stackPos);
			if (luaType == LuaDLL.LUA_TNIL)
				return null;
			if (luaType != LuaDLL.LUA_TTABLE)
				throw LuaDLL.ArgError(L, stackPos, typeof(T[]).FullName);
			T[] array = new T[LuaDLL.lua_rawlen(L, stackPos)];
			for (int i = 0; i < array.Length; i++)
			{
				LuaDLL.lua_rawgeti(L, stackPos, i + 1);
				object o = ToObject(L, -1);
				LuaDLL.lua_settop(L, -2);
				if (!(o is T))
					throw LuaDLL.ArgError(L, stackPos, typeof(T[]).FullName);
				array[i] = (T)o;
			}
			return array;
		}

		/// <summary>A Lua function becomes a delegate that calls it; nil gives null.</summary>
		public static object CheckDelegate<T>(IntPtr L, int stackPos) where T : Delegate
		{
			int luaType = LuaDLL.lua_type(L, stackPos);
			if (luaType == LuaDLL.LUA_TNIL)
				return null;
			if (luaType != LuaDLL.LUA_TFUNCTION)
				return CheckObject<T>(L, stackPos);
			LuaDLL.lua_pushvalue(L, stackPos);
			LuaFunction function = new LuaFunction(L, LuaDLL.luaL_ref(L, LuaDLL.LUA_REGISTRYINDEX));
			return Delegate.CreateDelegate(typeof(T), function, "Call");
		}

		/// <summary>A delegate made from a Lua function goes back as that function.</summary>
		public static void Push(IntPtr L, object o)
		{
			if ((o as Delegate)?.Target is LuaFunction function)
				LuaDLL.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, function.reference);
			else
				PushObject(L, o);
		}

		public static void PushSealed<T>(IntPtr L, T o)
		{
			Push(L, o);
		}

		public static void PushObject(IntPtr L, object o)
		{
			if (o == null) { LuaDLL.lua_pushnil(L); return; }
			int id = freeIds.Count > 0 ? freeIds.Pop() : objects.Count;
			if (id == objects.Count) objects.Add(o); else objects[id] = o;
			Marshal.WriteInt32(LuaDLL.lua_newuserdatauv(L, (UIntPtr)4, 0), id);
			// Past the last base type the key is "tolua:", the plain object metatable.
			for (Type t = o.GetType(); LuaDLL.lua_getfield(L, LuaDLL.LUA_REGISTRYINDEX, "tolua:" + t?.FullName) == LuaDLL.LUA_TNIL; t = t.BaseType)
				LuaDLL.lua_settop(L, -2);
			LuaDLL.lua_setmetatable(L, -2);
		}

		/// <summary>The __gc of every object metatable: frees the userdata's slot in the object table.</summary>
		internal static int Collect(IntPtr L)
		{
			int id = Marshal.ReadInt32(LuaDLL.lua_touserdata(L, 1));
			objects[id] = null;
			freeIds.Push(id);
			return 0;
		}

		public static int op_ToString(IntPtr L)
		{
			try
			{
				object o = ToObject(L, 1);
				LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
				return 1;
			}
			catch (Exception e)
			{
				return LuaDLL.toluaL_exception(L, e);
			}
		}
	}

	public static class StackTraits<T>
	{
		public static T Check(IntPtr L, int stackPos)
		{
			return (T)ToLua.CheckObject(L, stackPos, typeof(T));
		}
	}

	/// <summary>A Lua function kept in the registry; Call runs it on the state's main thread.</summary>
	public class LuaFunction
	{
		readonly IntPtr L;
		internal readonly int reference;

		public LuaFunction(IntPtr L, int reference)
		{
			LuaDLL.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, 1);
			this.L = LuaDLL.lua_tothread(L, -1);
			LuaDLL.lua_settop(L, -2);
			this.reference = reference;
		}

		public void Call()
		{
			LuaDLL.lua_rawgeti(L, LuaDLL.LUA_REGISTRYINDEX, reference);
			if (LuaDLL.lua_pcallk(L, 0, 0, 0, IntPtr.Zero, IntPtr.Zero) != 0)
				throw LuaState.PopError(L);
		}
	}
}
