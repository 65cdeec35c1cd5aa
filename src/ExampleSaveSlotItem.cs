/*
 * One save-slot row, bound to slotName. It wires its save, load and delete buttons to the
 * save-slot service and listens for that service's slot-changed event only while displayed,
 * redrawing itself when the changed slot is its own. Saving runs as a coroutine on the driver so
 * the screenshot is taken at the end of a frame. The stored description is the screenshot texture
 * plus a JSON string of the slot name and time, which UpdateSlotData reads back to show a filled
 * or an empty slot.
 */
using UnityEngine;
using UnityEngine.UI;
using PrineBex;
using System.Collections;
using Newtonsoft.Json;

public class ExampleSaveSlotItem : EgoComponent
{
    private Button saveBtn;
    private Button loadBtn;
    private Button deleteBtn;
    private RawImage iconImg;
    private Text infoText;

    public string slotName;
    protected override void OnInitialize()
    {
        base.OnInitialize();

        // Child widgets are looked up by key in a ReferenceCollector on the same object, so these
        // keys must match the ones registered on the prefab.
        ReferenceCollector collector = this.GetComponent<ReferenceCollector>();

        saveBtn = collector.Get<Button>("Button-Save");
        loadBtn = collector.Get<Button>("Button-Load");
        deleteBtn = collector.Get<Button>("Button-Delete");

        iconImg = collector.Get<RawImage>("Icon");
        infoText = collector.Get<Text>("DescText");

        saveBtn.onClick.AddListener(OnClickSave);
        loadBtn.onClick.AddListener(OnClickLoad);
        deleteBtn.onClick.AddListener(OnClickDelete);
    }

    protected override void OnActiveDisplay()
    {
        base.OnActiveDisplay();
        Visitor.SaveSlot.OnSlotChangedHandle += OnSlotChanged;
    }

    protected override void OnDeActiveDisplay()
    {
        base.OnDeActiveDisplay();
        Visitor.SaveSlot.OnSlotChangedHandle -= OnSlotChanged;
    }
    private void OnSlotChanged(string slotName)
    {
        // Events for other slots are ignored, so every row can listen to the same event.
        if (this.slotName == slotName)
        {
            UpdateSlotData();
        }
    }
    private void OnClickSave()
    {
        Visitor.Driver.StartOneCoroutine(StartSave());
    }
    private void SaveSuccess(string slotname)
    {
        Debug.Log("存储成功:" + slotName);
    }
    private void SaveFail(string slotname, string reason)
    {
        Debug.Log("存储失败:" + slotName + "===" + reason);
    }

    IEnumerator StartSave()
    {
        // Waiting for end of frame lets the screen finish rendering before it is captured.
        yield return new WaitForEndOfFrame();

        //截取屏幕的指定区域，生成一张图片
        Texture2D shotTexture = EgoTool.CaptureScreenshot(new Rect(0, 0, Screen.width,Screen.height));

        SlotParam slotParam = new SlotParam();
        // The "s" format gives a sortable local timestamp shaped like yyyy-MM-ddTHH:mm:ss.
        slotParam.time = System.DateTime.Now.ToString("s");
        slotParam.slotName = slotName;

        SlotParamData slotDesData = new SlotParamData();
        slotDesData.icon = shotTexture;
        slotDesData.info = JsonConvert.SerializeObject(slotParam);

        Visitor.SaveSlot.SaveSlot(slotName, slotDesData,SaveSuccess,SaveFail);
    }

    private void OnClickDelete()
    {
        Visitor.SaveSlot.DeleteSlot(slotName, null, null);
    }

    private void OnClickLoad()
    {
        Visitor.SaveSlot.LoadSlot(slotName, null,null);
    }

    public void UpdateSlotData()
    {
        // A slot with stored data shows all three buttons, its screenshot and a "name_time"
        // caption; an empty slot only offers Save.
        if (Visitor.SaveSlot.SlotDescriptionData.HasSlotParam(slotName))
        {
            saveBtn.gameObject.SetActive(true);
            loadBtn.gameObject.SetActive(true);
            deleteBtn.gameObject.SetActive(true);

            SlotParamData slotParamData = Visitor.SaveSlot.SlotDescriptionData.GetSlotParamData(slotName);

            SlotParam slotParam = JsonConvert.DeserializeObject<SlotParam>(slotParamData.info);

            iconImg.texture = slotParamData.icon;
            infoText.text = slotParam.slotName + "_" + slotParam.time;
        }
        else
        {
            saveBtn.gameObject.SetActive(true);
            loadBtn.gameObject.SetActive(false);
            deleteBtn.gameObject.SetActive(false);

            //清除图片缓存
            iconImg.texture = null;
            infoText.text = "空空如也";
        }
    }

    public class SlotParam
    {
        public string time;
        public string slotName;
    }
}
