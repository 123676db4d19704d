/*
 * Checks through Lua that the bound wraps reach instance fields, statics and metamethods, and that
 * a bad call comes back as a Lua error that pcall can catch, leaving the state usable.
 */
using Xunit;

public class BindingTests
{
    [Fact]
    public void Bindings_ReachFieldsStaticsAndMetamethodsFromLua()
    {
        using Scene scene = new Scene();
        // The tostring check follows from Object.ToString, which gives name plus the type in
        // brackets; AddComponent copies the object's name, so the callback on "Store" prints
        // 'Store (IPACallBack)'.
        scene.lua.DoString(@"
            local cb = IPACallBack.instance
            assert(tostring(cb) == 'Store (IPACallBack)' and cb == IPACallBack.instance)
            assert(cb.loadingNode ~= nil and cb.buysSuccssAction == nil)
            assert(KBEngine.Dbg.LOG_TAG == 'Game' and KBEngine.Dbg.getHead() == '[Game] ')
            local data = IniEnumData.New()
            data.m_cfgName = 'x'
            assert(data.m_cfgName == 'x' and tostring(data) == 'IniEnumData')");
    }

    [Fact]
    public void WrongArguments_ComeBackAsLuaErrors_AndTheStateGoesOn()
    {
        using Scene scene = new Scene();
        // Each fails call runs f under pcall and matches the error against a Lua pattern, so
        // 'read%-only' escapes the hyphen. The last assert shows a call still works after all
        // these errors.
        scene.lua.DoString(@"
            local function fails(pattern, f, ...)
              local ok, err = pcall(f, ...)
              assert(not ok and err:find(pattern), err)
            end
            fails(""takes '1' arguments"", KBEngine.Dbg.getHead, 1)
            fails('boolean expected, got string', IPACallBack.instance.onInitialized, IPACallBack.instance, 'yes')
            fails('string expected, got number', function() language.KeyString = 5 end)
            fails('invalid arguments to ctor method: IniEnumData.New', IniEnumData.New, 1)
            fails('read%-only', function() KBEngine.Dbg.LOG_TAG = 'x' end)
            fails('attempt to index loadingNode on a nil value', function() return IPACallBack.loadingNode end)
            assert(KBEngine.Dbg.getHead() == '[Game] ')");
        // An error that Lua leaves uncaught comes out of DoString as LuaException.
        Assert.Throws<LuaInterface.LuaException>(() => scene.lua.DoString("error('uncaught')"));
    }
}
