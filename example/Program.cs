// The start: plays the host's part, as Unity's scene and tolua#'s client would. It builds the scene's objects,
// starts Lua, binds the wraps, runs a Lua file (the one named on the command line, else main.lua here) and
// prints what came of it.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using LuaInterface;
using Sdkbox;
using UnityEngine;

static class Program
{
    static string Here([CallerFilePath] string file = "") => Path.GetDirectoryName(file);

    static int Main(string[] args)
    {
        Application.dataPath = Path.GetFullPath(Path.Combine(Here(), "..", "src"));

        GameObject store = new GameObject("Store");
        IAP iap = store.AddComponent<IAP>();
        IPACallBack callBack = store.AddComponent<IPACallBack>();
        GameObject overlay = new GameObject("Overlay");
        overlay.SetActive(false);
        callBack.mainIAP = iap;
        callBack.SetloadingNode(overlay);
        iap.onFailure = callBack.onFailure;
        iap.onRestoreComplete = callBack.onRestoreComplete;
        JoQQGroup qqGroup = new GameObject("QQGroup").AddComponent<JoQQGroup>();
        GameObject labelObject = new GameObject("Label");
        UILabel label = labelObject.AddComponent<UILabel>();
        LocalizatioLanguage language = labelObject.AddComponent<LocalizatioLanguage>();

        using LuaState lua = new LuaState();
        LuaBinder.Bind(lua);
        lua["qqGroup"] = qqGroup;
        lua["language"] = language;
        try
        {
            lua.DoFile(args.Length > 0 ? args[0] : Path.Combine(Here(), "main.lua"));
        }
        catch (LuaException e)
        {
            Console.WriteLine("Lua error: " + e.Message);
            return 1;
        }

        Console.WriteLine("overlay: " + (overlay.activeSelf ? "shown" : "hidden"));
        GameObject.RunFrame();
        Console.WriteLine("overlay: " + (overlay.activeSelf ? "shown" : "hidden"));
        EventTriggerListener.Get(qqGroup.gameObject).OnPointerClick();
        Console.WriteLine("label: " + label.text);
        return 0;
    }
}
