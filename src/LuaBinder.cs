using LuaInterface;

/// <summary>
/// Registers every wrap with the Lua state, as tolua# generates it.
/// </summary>
public static class LuaBinder
{
	public static void Bind(LuaState L)
	{
		IPACallBackWrap.Register(L);
		IniEnumDataWrap.Register(L);
		JoQQGroupWrap.Register(L);
		KBEngine_DbgWrap.Register(L);
		LocalizatioLanguageWrap.Register(L);
	}
}
