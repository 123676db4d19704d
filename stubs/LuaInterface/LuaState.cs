// Replacement for tolua#'s runtime (outside code): a Lua 5.4 state and the class registration the wraps call.
// BeginClass … EndClass hand the class's functions and vars to the bootstrap below, which wraps each C function
// in a Lua closure that raises its error, and publishes the class under its full name (KBEngine.Dbg).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace LuaInterface
{
	public class LuaState : IDisposable
	{
		const string Bootstrap = @"
local reg, gc, tostr = ...
local marker, classes = {}, {}
reg.tolua_marker = marker
local function raise(first, ...)
  if rawequal(first, marker) then error((...), 2) end
  return first, ...
end
local function wrap(f)
  return f and function(...) return raise(f(...)) end
end
local function find(cls, self, k)
  while cls do
    if cls.funcs[k] then return cls.funcs[k] end
    if cls.vars[k] then return cls.vars[k].get(self) end
    cls = cls.base
  end
end
local function assign(cls, self, k, value)
  while cls do
    local var = cls.vars[k]
    if var and var.set then return var.set(self, value) end
    if var then error('field or property ' .. k .. ' is read-only', 2) end
    cls = cls.base
  end
  error('field or property ' .. k .. ' does not exist', 2)
end
reg['tolua:'] = {__cs = true, __gc = gc, __tostring = wrap(tostr)}
function reg.tolua_class(name, base, funcs, vars)
  local cls, mt = {funcs = {}, vars = {}, base = classes[base]}, {__cs = true, __gc = gc}
  for k, f in pairs(funcs) do
    (k:sub(1, 2) == '__' and mt or cls.funcs)[k] = wrap(f)
  end
  for k, var in pairs(vars) do cls.vars[k] = {get = wrap(var.get), set = wrap(var.set)} end
  mt.__index = function(self, k) return find(cls, self, k) end
  mt.__newindex = function(self, k, value) return assign(cls, self, k, value) end
  classes[name], reg['tolua:' .. name] = cls, mt
  local outer, key = _G, name
  while key:find('.', 1, true) do
    local space
    space, key = key:match('^([^.]*)%.(.*)$')
    outer[space] = outer[space] or {}
    outer = outer[space]
  end
  outer[key] = setmetatable({}, {
    __index = function(self, k) return find(cls, self, k) end,
    __newindex = function(self, k, value) return assign(cls, self, k, value) end})
end
";
		// Native Lua holds pointers to these delegates for as long as the process runs.
		static readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
		static readonly LuaCSFunction collect = ToLua.Collect, toString = ToLua.op_ToString;

		[DllImport("libc.so.6")] static extern int setvbuf(IntPtr stream, IntPtr buf, int mode, UIntPtr size);

		static LuaState()
		{
			// Lua's print writes to C's stdout: unbuffered, it keeps its order with .NET's console output.
			IntPtr stdout = NativeLibrary.GetExport(NativeLibrary.Load("libc.so.6"), "stdout");
			setvbuf(Marshal.ReadIntPtr(stdout), IntPtr.Zero, 2, UIntPtr.Zero);
		}

		public IntPtr L;

		public LuaState()
		{
			L = LuaDLL.luaL_newstate();
			LuaDLL.luaL_openlibs(L);
			Check(LuaDLL.luaL_loadbuffer(L, Bootstrap, "tolua"));
			LuaDLL.lua_pushvalue(L, LuaDLL.LUA_REGISTRYINDEX);
			PushFunction(collect);
			PushFunction(toString);
			Call(3);
		}

		public void BeginClass(Type t, Type baseType)
		{
			LuaDLL.lua_getfield(L, LuaDLL.LUA_REGISTRYINDEX, "tolua_class");
			LuaDLL.lua_pushstring(L, t.FullName);
			LuaDLL.lua_pushstring(L, baseType.FullName);
			LuaDLL.lua_createtable(L, 0, 0);
			LuaDLL.lua_createtable(L, 0, 0);
		}

		public void RegFunction(string name, LuaCSFunction func)
		{
			PushFunction(func);
			LuaDLL.lua_setfield(L, -3, name);
		}

		/// <summary>A null setter leaves the var read-only.</summary>
		public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
		{
			LuaDLL.lua_createtable(L, 0, 2);
			PushFunction(get);
			LuaDLL.lua_setfield(L, -2, "get");
			PushFunction(set);
			LuaDLL.lua_setfield(L, -2, "set");
			LuaDLL.lua_setfield(L, -2, name);
		}

		public void EndClass()
		{
			Call(4);
		}

		/// <summary>
		/// This stub's indexer can only set a global; tolua#'s LuaState indexer can also read one.
		/// </summary>
		public object this[string name]
		{
			set
			{
				ToLua.Push(L, value);
				LuaDLL.lua_setglobal(L, name);
			}
		}

		/// <summary>
		/// This stub loads fileName as a plain path; tolua#'s DoFile resolves the name through its
		/// file loader's search paths.
		/// </summary>
		public void DoFile(string fileName)
		{
			Check(LuaDLL.luaL_loadfilex(L, fileName, null));
			Call(0);
		}

		public void DoString(string chunk, string chunkName = "chunk")
		{
			Check(LuaDLL.luaL_loadbuffer(L, chunk, chunkName));
			Call(0);
		}

		public void Dispose()
		{
			LuaDLL.lua_close(L);
			L = IntPtr.Zero;
		}

		void PushFunction(LuaCSFunction func)
		{
			if (func == null) { LuaDLL.lua_pushnil(L); return; }
			functions.Add(func);
			LuaDLL.lua_pushcclosure(L, Marshal.GetFunctionPointerForDelegate(func), 0);
		}

		void Call(int nargs)
		{
			Check(LuaDLL.lua_pcallk(L, nargs, 0, 0, IntPtr.Zero, IntPtr.Zero));
		}

		void Check(int status)
		{
			if (status != 0)
				throw PopError(L);
		}

		internal static LuaException PopError(IntPtr L)
		{
			LuaException e = new LuaException(LuaDLL.lua_tostring(L, -1) ?? "error object is not a string");
			LuaDLL.lua_settop(L, -2);
			return e;
		}
	}
}
