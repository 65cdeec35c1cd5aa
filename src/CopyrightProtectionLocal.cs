/*
 * Singleton protection that judges expiry by the days elapsed since
 * Visitor.Settings.BuildDateTime. The expiry check is enforced only on Windows player and Android
 * builds with protectionMode on; every other platform counts as valid.
 */
using System;
using UnityEngine;

public class CopyrightProtectionLocal : CopyrightProtectionBase
{
	private static CopyrightProtectionLocal instance;
	public static CopyrightProtectionBase Instance
	{
		get
		{
			if (instance == null)
			{
				// Adding the component runs Awake, which also assigns instance.
				GameObject gameObject = new GameObject($"CopyRightProtection");
				instance = gameObject.AddComponent<CopyrightProtectionLocal>();
			}
			return instance;
		}
	}
	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(this);
	}
	protected override void CheckExpire()
	{
		isValid = CheckVaild();
		if(!IsValid)
			GameDisabled();
	}

	protected override void DrawRemainingTime(ref string desc)
	{
		if (IsValid)
		{
			var remainDay = RemainDay;
			if (remainDay > 0 && remainDay <= 3)
			{
				// For example, RemainDay 2.3 gives "Expires in 3 days~"; values above 3 add
				// nothing.
				desc += $"\nExpires in {Mathf.Ceil(remainDay)} days~";
			}
		}
	}

	private bool CheckVaild()
	{
		bool protectionMode = false;
		RuntimePlatform platform = Application.platform;
		if (platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.Android)
		{
			protectionMode = ProtectionMode;
		}
		if (protectionMode)
		{
			// For example, with expiredDay 30, a RunDay of 30.5 fails and disables all canvases.
			if (RunDay >= copyrightSetting.expiredDay)
				return false;
			return true;
		}
		return true;
	}

	public float RunDay
	{
		get
		{
			if (copyrightSetting == null)
				return 0f;
			var visitor = Visitor.Settings.BuildDateTime;
			return (float)(DateTime.Now - visitor).TotalDays;
		}
	}

	public float RemainDay
	{
		get
		{
			if (!IsValid)
				return 0f;
			var remainDay = copyrightSetting.expiredDay - RunDay;
			// The clamp keeps the countdown from going negative after expiry.
			if (remainDay < 0)
				remainDay = 0;
			return remainDay;
		}
	}
}
