// Replacement for tolua#'s runtime (outside code): the Lua C API of Debian's Lua 5.4 (liblua5.4.so.0, package
// liblua5.4-0) by P/Invoke, and the members of tolua#'s LuaDLL that the wraps call.
// No Lua error may unwind through a C# frame (the process aborts), so a failing C# function returns the
// private marker and its message, and the Lua closure around it (LuaState's bootstrap) raises the error.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LuaInterface
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int LuaCSFunction(IntPtr luaState);

	/// <summary>Marks a static method that native Lua calls (AOT builds need it; here it only documents).</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}

	public class LuaException : Exception
	{
		public LuaException(string message) : base(message) { }
	}

	public static class LuaDLL
	{
		const string LIB = "liblua5.4.so.0";
		public const int LUA_REGISTRYINDEX = -1001000;
		public const int LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TNUMBER = 3, LUA_TSTRING = 4, LUA_TTABLE = 5,
			LUA_TFUNCTION = 6, LUA_TUSERDATA = 7;

		[DllImport(LIB)] public static extern IntPtr luaL_newstate();
		[DllImport(LIB)] public static extern void luaL_openlibs(IntPtr L);
		[DllImport(LIB)] public static extern void lua_close(IntPtr L);
		[DllImport(LIB)] public static extern int lua_gettop(IntPtr L);
		[DllImport(LIB)] public static extern void lua_settop(IntPtr L, int idx);
		[DllImport(LIB)] public static extern int lua_type(IntPtr L, int idx);
		[DllImport(LIB)] static extern IntPtr lua_typename(IntPtr L, int tp);
		[DllImport(LIB)] public static extern int lua_toboolean(IntPtr L, int idx);
		[DllImport(LIB)] public static extern double lua_tonumberx(IntPtr L, int idx, IntPtr isnum);
		[DllImport(LIB)] static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
		[DllImport(LIB)] public static extern IntPtr lua_tothread(IntPtr L, int idx);
		[DllImport(LIB)] public static extern IntPtr lua_touserdata(IntPtr L, int idx);
		[DllImport(LIB)] public static extern ulong lua_rawlen(IntPtr L, int idx);
		[DllImport(LIB)] public static extern void lua_pushnil(IntPtr L);
		[DllImport(LIB, EntryPoint = "lua_pushboolean")] static extern void pushboolean(IntPtr L, int b);
		[DllImport(LIB)] static extern IntPtr lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
		[DllImport(LIB)] public static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
		[DllImport(LIB)] public static extern void lua_pushvalue(IntPtr L, int idx);
		[DllImport(LIB)] public static extern int lua_getfield(IntPtr L, int idx, string k);
		[DllImport(LIB)] public static extern void lua_setfield(IntPtr L, int idx, string k);
		[DllImport(LIB)] public static extern int lua_rawgeti(IntPtr L, int idx, long n);
		[DllImport(LIB)] public static extern void lua_createtable(IntPtr L, int narr, int nrec);
		[DllImport(LIB)] public static extern IntPtr lua_newuserdatauv(IntPtr L, UIntPtr size, int nuvalue);
		[DllImport(LIB)] public static extern int lua_getmetatable(IntPtr L, int idx);
		[DllImport(LIB)] public static extern int lua_setmetatable(IntPtr L, int idx);
		[DllImport(LIB)] public static extern void lua_setglobal(IntPtr L, string name);
		[DllImport(LIB)] public static extern int lua_pcallk(IntPtr L, int nargs, int nresults, int msgh, IntPtr ctx, IntPtr k);
		[DllImport(LIB)] public static extern int luaL_loadfilex(IntPtr L, string filename, string mode);
		[DllImport(LIB)] static extern int luaL_loadbufferx(IntPtr L, byte[] buff, UIntPtr sz, string name, string mode);
		[DllImport(LIB)] public static extern int luaL_ref(IntPtr L, int t);

		public static void lua_pushboolean(IntPtr L, bool b)
		{
			pushboolean(L, b ? 1 : 0);
		}

		/// <summary>Pushes s as UTF-8; null pushes nil, as the C function does.</summary>
		public static void lua_pushstring(IntPtr L, string s)
		{
			if (s == null) { lua_pushnil(L); return; }
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			lua_pushlstring(L, bytes, (UIntPtr)bytes.Length);
		}

		public static string lua_tostring(IntPtr L, int idx)
		{
			IntPtr s = lua_tolstring(L, idx, out UIntPtr len);
			return s == IntPtr.Zero ? null : Marshal.PtrToStringUTF8(s, (int)len);
		}

		public static int luaL_loadbuffer(IntPtr L, string chunk, string name)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(chunk);
			return luaL_loadbufferx(L, bytes, (UIntPtr)bytes.Length, name, null);
		}

		public static bool luaL_checkboolean(IntPtr L, int stackPos)
		{
			if (lua_type(L, stackPos) != LUA_TBOOLEAN)
				throw ArgError(L, stackPos, "boolean");
			return lua_toboolean(L, stackPos) != 0;
		}

		/// <summary>Leaves the error marker and msg as the C function's two results; the Lua closure raises msg.</summary>
		public static int luaL_throw(IntPtr L, string msg)
		{
			lua_getfield(L, LUA_REGISTRYINDEX, "tolua_marker");
			lua_pushstring(L, msg);
			return 2;
		}

		public static int toluaL_exception(IntPtr L, Exception e)
		{
			return luaL_throw(L, e.Message);
		}

		/// <summary>msg where the receiver o is null (a nil indexed), else e's own message.</summary>
		public static int toluaL_exception(IntPtr L, Exception e, object o, string msg)
		{
			return luaL_throw(L, o == null ? msg : e.Message);
		}

		internal static LuaException ArgError(IntPtr L, int stackPos, string expected)
		{
			object o = ToLua.ToObject(L, stackPos);
			string got = o != null ? o.GetType().FullName : Marshal.PtrToStringUTF8(lua_typename(L, lua_type(L, stackPos)));
			return new LuaException("bad argument #" + stackPos + " (" + expected + " expected, got " + got + ")");
		}
	}
}
