-- Buys one product, localizes the label, logs once at each level and loads a config object.
IPACallBack.instance:purchase("gold_100", function() print("paid") end)

language.KeyString = "welcome"
language:OnLocalize()

KBEngine.Dbg.INFO_MSG("info")
KBEngine.Dbg.DEBUG_MSG("debug")
KBEngine.Dbg.WARNING_MSG("warning")
KBEngine.Dbg.ERROR_MSG("error")

local data = IniEnumData.New()
print("IniEnumData:LoadFromLua", data:LoadFromLua(nil))
