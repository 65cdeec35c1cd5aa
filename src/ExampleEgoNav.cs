using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 1. 需要一个事件系统
/// 2. 需要为nav的物体添加Nav组件
/// 3. nav的Item需要继承MonoNav组件
/// </summary>
public class ExampleEgoNav : MonoBehaviour
{
    public EgoNavigationItem firstItem;

    public Text messageText;
    
    // Start is called before the first frame update
    void Start()
    {
        // hover走到第一个目标
        firstItem.HoverThis();
    }

    // Update is called once per frame
    void Update()
    {
        // Only one arrow key is handled per frame, in the order left, right, up, down.
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Re-seeds the hover before moving, so a destroyed hover target does not break
            // navigation.
            CheckNav();
            EgoNavigationControl.Instance.MoveLeft();
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {   
            CheckNav();
            EgoNavigationControl.Instance.MoveRight();
        }
        else if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            CheckNav();
            EgoNavigationControl.Instance.MoveUp();
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            CheckNav();
            EgoNavigationControl.Instance.MoveDown();
        }

        // Space re-seeds the hover like the arrow keys, so GetHoverItem is not null here.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            CheckNav();
            // 模拟按键事件
            EgoNavigationControl.Instance.GetHoverItem<BaseNavItem>().PressDown();
        }

        if (Input.GetKeyUp(KeyCode.Space))
        {
            // Press and release are sent separately so the item sees a full down and up pair.
            EgoNavigationControl.Instance.GetHoverItem<BaseNavItem>().PressUp();
        }
    }

    /// <summary>
    /// 防止hover物体被销毁，如果tips消失之后，重置hover
    /// </summary>
    private void CheckNav()
    {
        if (EgoNavigationControl.Instance.CurrentHoverItem == null)
        {
            EgoNavigationControl.Instance.SetHover(firstItem);
        }
    }

    /// <summary>
    /// 点击页码
    /// </summary>
    /// <param name="index"></param>
    public void ClickBtn(int index)
    {
        ShowMessage("点击了：" + index);
    }
    
    Coroutine _coroutine;

    /// <summary>
    /// 消息提示
    /// </summary>
    /// <param name="msg"></param>
    void ShowMessage(string msg)
    {
        // A new message stops the old coroutine, so an earlier timer cannot clear the newer text.
        if (_coroutine != null)
        {
            StopCoroutine(_coroutine);
        }
        _coroutine = StartCoroutine(ShowMessageCon(msg));
    }

    /// <summary>
    /// 消息呈现协程
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    private IEnumerator ShowMessageCon(string msg)
    {
        messageText.text = msg;
        // Each message stays on screen for half a second.
        yield return new WaitForSeconds(0.5f);
        messageText.text = "";
    }
}
