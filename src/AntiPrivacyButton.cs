/*
 * Hides the privacy button at Awake when the system or its privacy button is disabled. A click
 * shows the privacy text.
 */
using UnityEngine;

public class AntiPrivacyButton : MonoBehaviour
{
    private void Awake()
    {
        if (!AntiAddictionSystem.IsEnable || !AntiSetting.Instance.IsShowPrivacyBtn)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        AntiAddictionSystem.Instance.ShowPrivacy();
    }
}
