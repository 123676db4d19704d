/*
 * Hooks a click listener onto its own GameObject at Start and passes a fixed QQ group link to
 * IPATools.
 */
using UnityEngine;
public class JoQQGroup : MonoBehaviour {

    string url = "mqqapi://card/show_pslcard?src_type=internal&version=1&card_type=group&uin=100000&key=YOUR_GROUP_KEY";

    void Start()
    {
        EventTriggerListener.Get(this.gameObject).onClick = go => OnClick();
    }

    public void OnClick()
    {
        IPATools.Instance.joinQQGroup(url);

    }
}
