/*
 * Persistent root component. Awake keeps the object across scene loads, marks Visitor ready and
 * calls OnInitialized, Start then calls OnLaunch, and OnDestroy clears the ready flag. Pause,
 * focus and quit callbacks are passed to Visitor.GameCenter, so it must exist before they fire.
 */
using UnityEngine;

namespace PrineBex
{
	public class BaseFrameWork : MonoBehaviour
	{
		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
			Visitor.IsReady = true;
			OnInitialized();
		}

		private void OnDestroy()
		{
			Visitor.IsReady = false;
		}

		private void Start()
		{
			OnLaunch();
		}

		protected virtual void OnInitialized() { }

		protected virtual void OnLaunch() { }

		/// <summary>
		/// 触发低内存提示
		/// </summary>
		private void FakeLowMemory()
		{
			Visitor.GameCenter.DispatchEvent("LOW_MEMORY");
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			Visitor.GameCenter.Internal_OnApplicationPause(pauseStatus);
		}

		private void OnApplicationFocus(bool hasFocus)
		{
			Visitor.GameCenter.Internal_OnApplicationFocus(hasFocus);
		}

		private void OnApplicationQuit()
		{
			Visitor.GameCenter.Internal_OnApplicationQuit();
		}
	}
}
