using UnityEngine;

public abstract class CopyrightProtectionBase : MonoBehaviour
{
	protected PrineBex.CopyrightSetting copyrightSetting;
	private GUIStyle _labelStyle;
	protected bool isValid = true;
	protected abstract void CheckExpire();
	protected abstract void DrawRemainingTime(ref string desc);
	private void Awake()
	{
		DontDestroyOnLoad(this);
	}
	public void Init(PrineBex.CopyrightSetting copyrightSetting)
	{
		if (Application.isPlaying)
		{
			this.copyrightSetting = copyrightSetting;
			// Outside play mode the settings are never stored, so OnGUI returns at once and
			// nothing is drawn.
			CheckExpire();
		}
	}
	private void OnGUI()
	{
		if (copyrightSetting == null)
			return;
		GUILayout.BeginArea(new Rect(5, 5, 1920, 1080));
		if (ProtectionMode)
		{
			if (_labelStyle == null)
			{
				_labelStyle = new GUIStyle("Label");
				_labelStyle.fontSize = 20;
			}
			if (copyrightSetting.showCopyright)
			{
				GUI.color = copyrightSetting.copyrightColor;
				string desc = copyrightSetting.copyright;
				// The remaining-time suffix is only appended while valid; once invalid, the red
				// expireDesc label below is drawn instead.
				if (IsValid)
					DrawRemainingTime(ref desc);
				GUILayout.Label(desc, _labelStyle);
			}
		}
		if (!IsValid)
		{
			GUI.color = Color.red;
			GUILayout.Label(copyrightSetting.expireDesc, _labelStyle);
		}
		GUILayout.EndArea();
	}
	protected void GameDisabled()
	{
		if (!Application.isPlaying)
			return;
		// FindObjectsOfType finds only active objects, so canvases that are already inactive stay
		// as they are.
		Canvas[] canvases = FindObjectsOfType<Canvas>();
		if (canvases != null)
		{
			for (int index = 0; index < canvases.Length; index++)
			{
				canvases[index].gameObject.SetActive(false);
			}
		}
	}
	protected bool ProtectionMode => copyrightSetting.protectionMode;
	protected bool IsValid
	{
		get
		{
			if (copyrightSetting == null)
			{
				return false;
			}
			// forceExpire overrides a passing check, and missing settings always count as invalid.
			return isValid && !copyrightSetting.forceExpire;
		}
	}
}
