using UnityEngine;

public class StoreButton : MonoBehaviour
{
    /// <summary>
    /// Index passed unchanged to PlatformMgr's BuyIAP when the button is clicked.
    /// </summary>
    public int iapItemIndex;

    private void Start()
    {
    }

    public void OnClick()
    {
        PlatformMgr.getInstance().BuyIAP(this.iapItemIndex);
    }
}
