/*
 * Drives the game's scripts through a Scene. The tests cover a click on the QQ group object, a
 * label localized from the language table, Dbg's level filter called from C# and from Lua, and
 * IniEnumData loading its config file. Tests that change Dbg.debugLevel set it back to ENGINE in a
 * finally block, because the level is static and shared with the tests that run after them.
 */
using System.IO;
using System.Text.RegularExpressions;
using KBEngine;
using UnityEngine;
using Xunit;

public class ScriptTests
{
    [Fact]
    public void JoiningTheQQGroup_AClickOpensTheGroupUrlOnce()
    {
        using Scene scene = new Scene();
        JoQQGroup qqGroup = new GameObject("QQGroup").AddComponent<JoQQGroup>();
        // The click goes through the listener that Get finds or adds on the group's object.
        // Assert.Single then requires exactly one opened group URL in the captured console.
        EventTriggerListener.Get(qqGroup.gameObject).OnPointerClick();
        Assert.Single(Regex.Matches(scene.Output, "OpenURL: mqqapi://"));
    }

    [Fact]
    public void Localizing_PutsTheTablesTextOnTheLabel_AndSetKeyKeepsTheComponent()
    {
        using Scene scene = new Scene();
        scene.lua.DoString("language.KeyString = 'welcome' language:OnLocalize()");
        // The texts come from SCLuaEnvCC.txt under the Src folder the Scene sets as dataPath. A
        // key missing from the table comes back unchanged, so the label shows 'no_such_key'.
        Assert.Equal("欢迎来到游戏", scene.label.text);
        scene.lua.DoString("language.KeyString = 'no_such_key' language:OnLocalize()");
        Assert.Equal("no_such_key", scene.label.text);
        scene.lua.DoString("language:SetKey('buy') language:OnLocalize()");
        Assert.Equal("购买", scene.label.text);
        // Assert.Same shows that SetKey left the same LocalizatioLanguage on the label's object.
        Assert.Same(scene.language, scene.label.GetComponent<LocalizatioLanguage>());
    }

    [Fact]
    public void Logging_FromLuaPrintsTheHeadAndDebugLevelSilencesIt()
    {
        using Scene scene = new Scene();
        try
        {
            scene.lua.DoString("KBEngine.Dbg.INFO_MSG('x') KBEngine.Dbg.debugLevel = 0 KBEngine.Dbg.INFO_MSG('y')"
                + " assert(tostring(KBEngine.Dbg.debugLevel) == 'SKIP')");
            // The output must end with the setup's line and then '[Game] x', and must hold no 'y'.
            // Lua's 0 becomes the enum through CheckObject's number path, and tostring of that
            // value gives 'SKIP'.
            Assert.EndsWith("IPACallBack\n[Game] x\n", scene.Output);
        }
        finally
        {
            Dbg.debugLevel = DEBUGLEVEL.ENGINE;
        }
    }

    [Fact]
    public void EachDebugLevel_LetsThroughTheMessagesAboveItsThreshold()
    {
        using Scene scene = new Scene();
        try
        {
            foreach (DEBUGLEVEL level in new[] { DEBUGLEVEL.SKIP, DEBUGLEVEL.INFO, DEBUGLEVEL.DEBUG, DEBUGLEVEL.WARNING, DEBUGLEVEL.ENGINE })
            {
                Dbg.debugLevel = level;
                Dbg.INFO_MSG(level + " info");
                Dbg.DEBUG_MSG(level + " debug");
                Dbg.WARNING_MSG(level + " warning");
                Dbg.ERROR_MSG(level + " error");
            }
            // Traced: SKIP prints nothing and INFO lets only info through. Each later level adds
            // one more kind, so ENGINE prints all four messages.
            Assert.EndsWith("IPACallBack\n[Game] INFO info\n[Game] DEBUG info\n[Game] DEBUG debug\n"
                + "[Game] WARNING info\n[Game] WARNING debug\n[Game] WARNING warning\n"
                + "[Game] ENGINE info\n[Game] ENGINE debug\n[Game] ENGINE warning\n[Game] ENGINE error\n", scene.Output);
        }
        finally
        {
            Dbg.debugLevel = DEBUGLEVEL.ENGINE;
        }
    }

    [Fact]
    public void TheConfigObject_LoadsItsFileFromLua_AndFailsWithNoFile()
    {
        using Scene scene = new Scene();
        string assets = Directory.CreateTempSubdirectory().FullName;
        // A fresh temporary folder serves as dataPath, so at first there is no
        // Scripts/Init/IniEnumData.cs and LoadFromLua returns false. After the file is written
        // with tab-indented "name = value," lines, m_cfgName is 'abc', the first name. Each new
        // Scene resets dataPath to Src.
        Application.dataPath = assets;
        scene.lua.DoString("data = IniEnumData.New() assert(data:LoadFromLua(nil) == false)");
        Directory.CreateDirectory(assets + "/Scripts/Init");
        File.WriteAllText(assets + "/Scripts/Init/IniEnumData.cs", "\tabc = 1,\n\tlast = 2,\n");
        scene.lua.DoString("assert(data:LoadFromLua(nil) == true) assert(data.m_cfgName == 'abc')"
            + " assert(data:GetValue('id', 'condition', 'ret') == 'invalid') data:Destroy()");
        Assert.EndsWith("m_cfgName\n", scene.Output);
        Directory.Delete(assets, true);
    }
}
