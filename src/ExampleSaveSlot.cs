/*
 * Save-data test screen that writes the input field's text under the key Test and shows the stored
 * value. Showing the screen refreshes the slot list module and the text. While displayed, it also
 * refreshes the text whenever the save data reports a reload. IsCache is false.
 */
using PrineBex;
using UnityEngine;
using UnityEngine.UI;

public class ExampleSaveSlot : EgoView
{
    private InputField inputField;
    private Text textField;
    private ExampleSaveSlotModule _slotModule;

    public static ExampleSaveSlot Instance
    {
        get { return Visitor.Logic.Singleton<ExampleSaveSlot>("Test/TestSaveSlotView"); }
    }

    /// <summary>
    /// Returning false marks this view as not cached.
    /// </summary>
    public override bool IsCache
    {
        get { return false; }
    }

    protected override void OnBack()
    {
        base.OnBack();
        Visitor.CameraFade.DarkToLight(0.5f);
        Visitor.View.ChangeView(ExampleUIMenuView.Instance);
    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        ReferenceCollector collector = GetComponent<ReferenceCollector>();
        inputField = collector.Get<InputField>("InputField");
        textField = collector.Get<Text>("DataText");
        var slotC = collector.Get<GameObject>("SlotModule");
        // The slot module is wrapped around the child object registered in the ReferenceCollector
        // as SlotModule.
        _slotModule = Visitor.Logic.Instance<ExampleSaveSlotModule>(slotC);

        collector.Get<Button>("BackBtn").onClick.AddListener(ClickBack);
        collector.Get<Button>("SaveBtn").onClick.AddListener(OnClickSave);
    }

    protected override void OnActiveDisplay()
    {
        base.OnActiveDisplay();
        // Subscribed only while displayed and removed in OnDeActiveDisplay, so repeated showings
        // do not stack duplicate handlers.
        Visitor.SaveData.defaultEvent.OnReloadHandle += OnReloadHandle;
    }

    protected override void OnDeActiveDisplay()
    {
        base.OnDeActiveDisplay();
        Visitor.SaveData.defaultEvent.OnReloadHandle -= OnReloadHandle;
    }

    void OnReloadHandle()
    {
        UpdateData();
    }

    protected override void OnShowing(IUIParam param = null)
    {
        base.OnShowing(param);
        // The slot list is refreshed before the test text on every showing.
        _slotModule.UpdateData();
        UpdateData();
    }

    private void OnClickSave()
    {
        // Saving does not refresh the text here; it changes on a reload event or the next showing.
        Visitor.SaveData.SetData("Test", inputField.text);
    }

    private void UpdateData()
    {
        // A missing key shows an empty value after the label.
        textField.text = "测试数据：" + Visitor.SaveData.GetData("Test", "");
    }

    public void ClickBack()
    {
        OnBack();
    }
}
