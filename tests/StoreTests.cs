/*
 * Calls the Lua-facing IPACallBack purchase and restore methods inside a Scene and checks the
 * overlay before and after one GameObject.RunFrame, including a Scene built without a store.
 */
using UnityEngine;
using Xunit;

public class StoreTests
{
    [Fact]
    public void Buying_ShowsTheOverlayUntilTheStoreAnswers_AndKeepsTheFunction()
    {
        using Scene scene = new Scene();
        scene.lua.DoString("paid = false IPACallBack.instance:purchase('gold_100', function() paid = true end)");
        Assert.True(scene.overlay.activeSelf);
        GameObject.RunFrame();
        Assert.False(scene.overlay.activeSelf);
        // Purchase must keep the callback as buysSuccssAction without running it, so paid only
        // flips on the direct call.
        scene.lua.DoString("assert(not paid) IPACallBack.instance.buysSuccssAction() assert(paid)");
    }

    [Fact]
    public void Restoring_ShowsTheOverlayUntilTheRestoreCompletes()
    {
        using Scene scene = new Scene();
        scene.lua.DoString("IPACallBack.instance:restore(function() end)");
        Assert.True(scene.overlay.activeSelf);
        GameObject.RunFrame();
        Assert.False(scene.overlay.activeSelf);
    }

    [Fact]
    public void WithNoStore_BuyingFailsInLuaWithTheOverlayHidden_RestoringLogsAndShowsIt()
    {
        using Scene scene = new Scene(withStore: false);
        // pcall keeps the null-reference error inside Lua, so its message can be checked.
        scene.lua.DoString("local ok, err = pcall(IPACallBack.instance.purchase, IPACallBack.instance, 'gold_100', nil)"
            + " assert(not ok and err:find('Object reference'), err)");
        Assert.False(scene.overlay.activeSelf);
        scene.lua.DoString("IPACallBack.instance:restore(nil)");
        // Without a store, restore logs instead of throwing.
        Assert.Contains("恢复购买  mainIAP == null", scene.Output);
        Assert.True(scene.overlay.activeSelf);
    }
}
