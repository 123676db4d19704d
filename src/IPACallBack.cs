/*
 * Keeps an optional loading node in step with the IAP callbacks. purchase and restore show the
 * node and store the caller's Action, and every result callback hides the node again. Awake
 * publishes the component as a static instance, and purchase reaches mainIAP through that
 * instance, so Awake must have run before any purchase.
 */
using UnityEngine;
using Sdkbox;
using System;
using UnityEngine.UI;

public class IPACallBack : MonoBehaviour {
    public IAP mainIAP;
    public static IPACallBack  instance;
    public GameObject loadingNode;    //只管遮蔽输入模式
    public Action buysSuccssAction;
    public void Awake()
    {
        Debug.Log("IPACallBack");
        // Each Awake overwrites the static, so with several components the last one awakened is
        // the one purchase uses.
        IPACallBack.instance = this;
    }

    // Use this for initialization
    public void Start()
    {
       
    }
    public void SetloadingNode (GameObject  node)
    {
         loadingNode = node;
    }
    public void onInitialized(bool bSuccess) { SetLoadingActive(false);  }
    public void onSuccess(Product p) { SetLoadingActive(false); }
    public void onFailure(Product p, string msg) { SetLoadingActive(false); }
    public void onCanceled(Product p) { SetLoadingActive(false); }
    public void onProductRequestSuccess(Product[] products) { SetLoadingActive(false); }
    public void onProductRequestFailure(String msg) { SetLoadingActive(false); }
    public void onRestoreComplete(bool ok, string msg) { SetLoadingActive(false); }
    public void purchase(String product, Action action)
    {
         
        // A null instance or a null mainIAP throws here, before the loading node is shown or the
        // Action is stored.
        IPACallBack.instance.mainIAP.purchase(product, "");
        SetLoadingActive(true);
        buysSuccssAction = action;

    }
    public void restore(Action action)
    {
        if (mainIAP != null)
        {
            mainIAP.restore();
           
            Debug.Log("恢复购买");
        }
        else {
            Debug.Log("恢复购买  mainIAP == null");
        }
        // The node is shown even when mainIAP is null and no restore was started.
        SetLoadingActive(true);
        if (loadingNode!=null)
          Debug.Log("捕获到了执行函数");
        else
            Debug.Log("就这没执行函数");
        
        buysSuccssAction = action;

    }

    void SetLoadingActive(bool is_active)
    {
        if (loadingNode != null)
            loadingNode.SetActive(is_active);
    }
}
