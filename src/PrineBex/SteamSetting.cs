/*
 * Serializable settings holding an app id, where zero sets ShowWarning, and an achievements
 * toggle.
 */
using System;
using UnityEngine;

namespace PrineBex
{
	/// <summary>
	/// boot设置界面
	/// </summary>
	[Serializable]
	public class SteamSetting
	{
        [Tooltip("Steam appid，在steam后台申请")]
        public UInt32 steamAppId;

		private bool ShowWarning{ get { return steamAppId == 0; } }

		public bool supportAchievement = true;
	}
}
