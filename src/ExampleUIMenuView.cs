/*
 * Main menu view. Its buttons switch to the audio or save-slot views behind a half-second
 * dark-to-light camera fade, open the option window with a 0.5-second fall motion, load the test
 * scene, or quit.
 */
using UnityEngine;
using PrineBex;
using UnityEngine.UI;


public class ExampleUIMenuView : EgoUIView
{
	public Button audioBtn;
	public Button optionBtn;
	public Button saveBtn;
	public Button exitBtn;
	public Button startBtn;
	
	/// <summary>
	/// Resolved through Visitor.Logic.Singleton by resource path and typed as the base EgoView.
	/// </summary>
	public static EgoView Instance=> Visitor.Logic.Singleton<EgoView>("Test/TestMenuView");

    protected override void OnAwake()
    {
        base.OnAwake();

		audioBtn.onClick.AddListener(OnAudioBtn);
		optionBtn.onClick.AddListener(OnOptionBtn);
		saveBtn.onClick.AddListener(OnSaveBtn);
		exitBtn.onClick.AddListener(OnExitBtn);
		startBtn.onClick.AddListener(OnStartBtn);
    }

    private void OnAudioBtn()
    {
		Visitor.CameraFade.DarkToLight(0.5f);
		Visitor.View.ChangeView(ExampleAudioView.Instance);
	}

    private void OnStartBtn()
    {
		Visitor.Level.LoadScene("TestLevel");
	}

    private void OnOptionBtn()
    {
		Visitor.Window.Open(ExampleUIOptionWindow.Instance,new FallUIMotion(0.5f));
	}

    private void OnSaveBtn()
    {
		Visitor.CameraFade.DarkToLight(0.5f);
		Visitor.View.ChangeView(ExampleSaveSlot.Instance);
	}

    private void OnExitBtn()
    {
		Visitor.GameCenter.Quit();
		Debug.Log("退出");
	}

}
