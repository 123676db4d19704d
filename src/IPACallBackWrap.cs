/*
 * Exposes IPACallBack to Lua through tolua. Register opens a class table derived from
 * MonoBehaviour and binds each public method, and each field as a getter/setter property, to a
 * static C function. Each bound function reads its arguments from the Lua stack, with the
 * component at index 1 for instance members. It converts them with ToLua or LuaDLL checks, calls
 * the C# member and returns how many values it pushed. Exceptions, including failed argument
 * checks, are caught and handed to toluaL_exception so they surface as Lua errors.
 */
using System;
using LuaInterface;

public class IPACallBackWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(IPACallBack), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Awake", Awake);
		L.RegFunction("Start", Start);
		L.RegFunction("SetloadingNode", SetloadingNode);
		L.RegFunction("onInitialized", onInitialized);
		L.RegFunction("onSuccess", onSuccess);
		L.RegFunction("onFailure", onFailure);
		L.RegFunction("onCanceled", onCanceled);
		L.RegFunction("onProductRequestSuccess", onProductRequestSuccess);
		L.RegFunction("onProductRequestFailure", onProductRequestFailure);
		L.RegFunction("onRestoreComplete", onRestoreComplete);
		L.RegFunction("purchase", purchase);
		L.RegFunction("restore", restore);
		// __eq lets Lua compare two wrapped components with ==, and __tostring uses the library's
		// shared formatter.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter; instance is static, so its accessors never
		// read a receiver from the stack.
		L.RegVar("mainIAP", get_mainIAP, set_mainIAP);
		L.RegVar("instance", get_instance, set_instance);
		L.RegVar("loadingNode", get_loadingNode, set_loadingNode);
		L.RegVar("buysSuccssAction", get_buysSuccssAction, set_buysSuccssAction);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback so Lua can call it on
	/// ahead-of-time compiled platforms; every bound function here carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Awake(IntPtr L)
	{
		try
		{
			// A colon call passes the component as argument 1, so Awake from Lua takes exactly one
			// argument and any other count is rejected.
			ToLua.CheckArgsCount(L, 1);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			// Calling Awake from Lua runs it again and points the static instance at this
			// component.
			obj.Awake();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Start(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			obj.Start();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetloadingNode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			// The node is checked as a GameObject; if a nil node gets through, SetLoadingActive
			// simply skips the toggle.
			UnityEngine.GameObject node = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.SetloadingNode(node);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onInitialized(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			bool success = LuaDLL.luaL_checkboolean(L, 2);
			obj.onInitialized(success);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onSuccess(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			// The Product is read through StackTraits, the generic per-type stack reader, rather
			// than CheckObject.
			Sdkbox.Product product = StackTraits<Sdkbox.Product>.Check(L, 2);
			obj.onSuccess(product);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onFailure(IntPtr L)
	{
		try
		{
			// Three stack slots: the component, the product and the failure message.
			ToLua.CheckArgsCount(L, 3);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			Sdkbox.Product product = StackTraits<Sdkbox.Product>.Check(L, 2);
			string msg = ToLua.CheckString(L, 3);
			obj.onFailure(product, msg);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onCanceled(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			Sdkbox.Product product = StackTraits<Sdkbox.Product>.Check(L, 2);
			obj.onCanceled(product);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onProductRequestSuccess(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			// The Lua array at index 2 is converted to a Product[] before the call.
			Sdkbox.Product[] products = ToLua.CheckStructArray<Sdkbox.Product>(L, 2);
			obj.onProductRequestSuccess(products);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onProductRequestFailure(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			string msg = ToLua.CheckString(L, 2);
			obj.onProductRequestFailure(msg);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int onRestoreComplete(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			// The ok flag comes before the message, matching onRestoreComplete's parameter order.
			bool ok = LuaDLL.luaL_checkboolean(L, 2);
			string msg = ToLua.CheckString(L, 3);
			obj.onRestoreComplete(ok, msg);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int purchase(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			string product = ToLua.CheckString(L, 2);
			// The Lua function at index 3 is wrapped as an Action, and purchase stores it in
			// buysSuccssAction, replacing any earlier one.
			Action action = (Action)ToLua.CheckDelegate<Action>(L, 3);
			obj.purchase(product, action);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int restore(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			IPACallBack obj = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 1);
			// As with purchase, the wrapped function replaces the stored Action even when mainIAP
			// is null.
			Action action = (Action)ToLua.CheckDelegate<Action>(L, 2);
			obj.restore(action);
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
			// ToObject does no type check, so a value that is not a UnityEngine.Object makes the
			// cast throw, which becomes a Lua error.
			UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This is UnityEngine.Object's == operator, so a destroyed component compares equal to
			// nil.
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
	static int get_mainIAP(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read, possibly null, to
		// toluaL_exception along with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A nil receiver gives null here, and the field read below then throws; the catch
			// reports it as indexing mainIAP on a nil value.
			IPACallBack obj = (IPACallBack)o;
			ToLua.Push(L, obj.mainIAP);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainIAP on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_instance(IntPtr L)
	{
		try
		{
			// This is a static field, so no receiver is read from the stack.
			ToLua.Push(L, IPACallBack.instance);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_loadingNode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			IPACallBack obj = (IPACallBack)o;
			// GameObject is a sealed type, so it is pushed with PushSealed instead of the general
			// Push.
			ToLua.PushSealed<UnityEngine.GameObject>(L, obj.loadingNode);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loadingNode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_buysSuccssAction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			IPACallBack obj = (IPACallBack)o;
			// The Action is cast to Delegate to select Push's delegate overload.
			ToLua.Push(L, (Delegate)obj.buysSuccssAction);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buysSuccssAction on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mainIAP(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			IPACallBack obj = (IPACallBack)o;
			// Index 1 is the receiver and index 2 is the new value, which must check as
			// Sdkbox.IAP.
			Sdkbox.IAP iap = (Sdkbox.IAP)ToLua.CheckObject<Sdkbox.IAP>(L, 2);
			obj.mainIAP = iap;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainIAP on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_instance(IntPtr L)
	{
		try
		{
			// Only index 2 is read; a static field needs no receiver.
			IPACallBack.instance = (IPACallBack)ToLua.CheckObject<IPACallBack>(L, 2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_loadingNode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			IPACallBack obj = (IPACallBack)o;
			UnityEngine.GameObject node = (UnityEngine.GameObject)ToLua.CheckObject(L, 2, typeof(UnityEngine.GameObject));
			obj.loadingNode = node;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index loadingNode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_buysSuccssAction(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			IPACallBack obj = (IPACallBack)o;
			// Assigning from Lua replaces the stored Action directly and leaves the loading node
			// alone, unlike purchase and restore.
			Action action = (Action)ToLua.CheckDelegate<Action>(L, 2);
			obj.buysSuccssAction = action;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buysSuccssAction on a nil value");
		}
	}
}
