using System;
using System.IO;
using System.Runtime.CompilerServices;
using LuaInterface;
using Sdkbox;
using UnityEngine;

// The tests share static state (IPACallBack.instance, Dbg.debugLevel, Application.dataPath, the console).
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The objects a scene holds and a Lua state with the wraps bound, joined as the example joins them; the console
/// is captured while it lives.
/// </summary>
sealed class Scene : IDisposable
{
    public static readonly string Src = Path.GetFullPath(Path.Combine(Here(), "..", "src"));
    public readonly IPACallBack callBack;
    public readonly GameObject overlay = new GameObject("Overlay");
    public readonly UILabel label;
    public readonly LocalizatioLanguage language;
    public readonly LuaState lua = new LuaState();
    readonly TextWriter stdout = Console.Out;
    readonly StringWriter console = new StringWriter();

    static string Here([CallerFilePath] string file = "") => Path.GetDirectoryName(file);

    public Scene(bool withStore = true)
    {
        Console.SetOut(console);
        Application.dataPath = Src;
        GameObject store = new GameObject("Store");
        callBack = store.AddComponent<IPACallBack>();
        if (withStore)
        {
            IAP iap = store.AddComponent<IAP>();
            callBack.mainIAP = iap;
            iap.onFailure = callBack.onFailure;
            iap.onRestoreComplete = callBack.onRestoreComplete;
        }
        overlay.SetActive(false);
        callBack.SetloadingNode(overlay);
        GameObject labelObject = new GameObject("Label");
        label = labelObject.AddComponent<UILabel>();
        language = labelObject.AddComponent<LocalizatioLanguage>();
        LuaBinder.Bind(lua);
        lua["language"] = language;
    }

    public string Output => console.ToString();

    public void Dispose()
    {
        lua.Dispose();
        Console.SetOut(stdout);
    }
}
