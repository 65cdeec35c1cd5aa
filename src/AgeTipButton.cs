/*
 * Shows an age icon that opens AgeTipWindow when clicked. Check runs in Awake and again on each
 * data-load event; it hides the object when the feature is off and picks the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgeTipButton : MonoBehaviour
{
    public Button button;
    public Sprite[] icons;

    private void Awake()
    {
        AntiAddictionSystem.OnLoadDataFinishHandle += Check;
        Check();
    }

    private void OnDestroy()
    {
        // Removing the handler stops the static event from calling Check on a destroyed object.
        AntiAddictionSystem.OnLoadDataFinishHandle -= Check;
    }

    private void Check()
    {
        if (!AntiAddictionSystem.IsEnable || !AntiSetting.Instance.IsShowPrivacyBtn)
        {
            gameObject.SetActive(false);
        }

        // aboveAge is cast to an array index, so icons needs an entry for each of its values.
        button.GetComponent<Image>().sprite = icons[(int)AntiSetting.Instance.aboveAge];
    }

    private void Start()
    {
        // This runs after Awake's Check, so the native size matches the sprite chosen there.
        button.GetComponent<Image>().SetNativeSize();
        button.onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        AgeTipWindow.Open();
    }
}
