/*
 * A modal message window with confirm and cancel buttons. The static Show overloads wrap their
 * arguments in a Param and open the singleton window with a popup motion. OnShowing stores that
 * Param, sets the text from a localization id, and shows each button whose flag is set. A button
 * click runs its callback and closes the window. OnClosing then runs closeHandle after either
 * button, and OnClosed clears the stored Param.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AlertWindow : EgoUIWindow
{
    public LocalizationLabel contentText;
    public Button confirmBtn;
    public Button cancelBtn;

    private Param _param;

    protected override void OnAwake()
    {
        base.OnAwake();
        confirmBtn.onClick.AddListener(OnConfirmBtnHandle);
        cancelBtn.onClick.AddListener(OnCancelBtnHandle);
    }

    private void OnConfirmBtnHandle()
    {
        _param.confirmHandle?.Invoke();
        // The button callback runs before Close, so closeHandle always comes after confirmHandle
        // or cancelHandle.
        Close(true);
    }

    private void OnCancelBtnHandle()
    {
        _param.cancelHandle?.Invoke();
        Close(true);
    }

    protected override void OnShowing(IUIParam param = null)
    {
        base.OnShowing(param);
        _param = param as Param;
        if (_param == null)
        {
            Debug.LogError("参数错误");
            return;
        }

        contentText.ChangeLocalization(_param.contentId);
        // Bit flags: Confirm | Cancel shows both buttons, and Confirm alone hides the cancel
        // button.
        confirmBtn.gameObject.SetActive((_param.buttonType & AlertButtonType.Confirm) != 0);
        cancelBtn.gameObject.SetActive((_param.buttonType & AlertButtonType.Cancel) != 0);
    }

    protected override void OnClosing()
    {
        base.OnClosing();
        _param.closeHandle?.Invoke();
    }

    protected override void OnClosed()
    {
        base.OnClosed();
        _param = null;
    }

    public class Param:IUIParam
    {
        public string contentId;
        public AlertButtonType buttonType;
        public Action confirmHandle;
        public Action cancelHandle;
        public Action closeHandle;
    }

    public static void Show(string contentId, Action confirmAction = null, Action cancelAction = null,Action closeAction = null)
    {
        // This overload always shows both buttons.
        Show(new Param()
        {
            contentId= contentId,
            confirmHandle = confirmAction,
            cancelHandle = cancelAction,
            closeHandle = closeAction,
            buttonType = AlertButtonType.Confirm | AlertButtonType.Cancel,
        });
    }
    
    public static void Show(Param param)
    {
        Visitor.Window.Open(Instance,new PopupMotion { duration = 0.5f, easeMethod = EaseMethod.easeOutBack },param);
    }
    
    /// <summary>
    /// The singleton is looked up through Visitor.Logic on each access, using the UI/AlertWindow
    /// path.
    /// </summary>
    public static EgoWindow Instance => Visitor.Logic.Singleton<EgoWindow>("UI/AlertWindow", false, null);
}
