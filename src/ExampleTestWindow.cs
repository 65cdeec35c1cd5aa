/*
 * Test window that closes from its button and, when shown with a TestParam, prints that
 * parameter's content; any other or null parameter leaves the text as it was.
 */
using UnityEngine;
using PrineBex;
using UnityEngine.UI;

public class ExampleTestWindow : EgoWindow
{
	private Button closeBtn;
	private Text paramText;

	public static ExampleTestWindow Instance => Visitor.Logic.Instance<ExampleTestWindow>("Test/TestWindow");

    protected override void OnInitialize()
    {
        base.OnInitialize();

		closeBtn = this.GetComponent<Button>("Button-close");
		closeBtn.onClick.AddListener(OnCloseBtn);
		
		paramText = this.GetComponent<Text>("ParamText");
	}

    protected override void OnShowing(IUIParam param = null)
    {
        base.OnShowing(param);

		if (param is TestParam test)
		{
			paramText.text = "接受到传参：" + test.content;
		}
	}

    private void OnCloseBtn()
    {
        Close();
    }

    /// <summary>
    /// Reports false, so this window is marked as not cached.
    /// </summary>
    public override bool IsCache => false;


	public class TestParam : IUIParam
	{
		public string content;

		public TestParam(string content)
		{
			this.content = content;
		}
	}
}
