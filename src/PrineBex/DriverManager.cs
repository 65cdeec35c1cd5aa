/*
 * Shared MonoBehaviour driver. Subscribers add plain delegates that run on Unity's Update,
 * LateUpdate or FixedUpdate, and code that is not a MonoBehaviour can start and stop coroutines on
 * it. Instance creates a "_DriverManager_" GameObject on first use in play mode, and Awake
 * registers it and keeps it across scene loads. After it is destroyed, a static flag makes
 * Instance return null instead of recreating it, so callers must null-check, especially while the
 * application quits.
 */
using System.Collections;
using UnityEngine;

namespace PrineBex
{
	///<summary>
	/// DriverManager的功能
	///   1.事件刷新：添加／移除，在合适的地方执行事件
	///   2.创建一个公共协程驱动，可以使用 StartOneCoroutine 启动协程
	///</summary>
	public class DriverManager : MonoBehaviour
	{
		#region Driver接口类的实例

		/// <summary> 静态实例对象 </summary>
		private static DriverManager m_instance;

		/// <summary> 是否被销毁 </summary>
		private static bool isDestroy;

		/// <summary> 每帧执行的事件 </summary>
		private event System.Action updateHandle;
		private event System.Action lateUpdateHandle;
		private event System.Action fixedUpdateHandle;

		#endregion

		#region 实例驱动：协程启动，程序的每帧调用

		/// <summary>
		/// 创建 DriverManager 的唯一调用处
		/// </summary>
		private void Awake()
		{
			m_instance = this;
			isDestroy = false;
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// 刷新事件：每帧执行此方法
		/// 执行列表内的所有方法
		/// </summary>
		private void Update()
		{
			// The null check avoids invoking an event that has no subscribers; handlers run in the
			// order they were added.
			if (updateHandle != null) {
				updateHandle();
			}
		}

		private void LateUpdate()
		{
			if (lateUpdateHandle != null) {
				lateUpdateHandle();
			}
		}
		private void FixedUpdate()
		{
			if (fixedUpdateHandle != null) {
				fixedUpdateHandle();
			}
		}

		/// <summary>
		/// 添加帧刷新方法
		/// </summary>
		/// <param name="handle"></param>
		public void AddFrameUpdate(System.Action handle)
		{
			// Adding the same delegate twice makes it run twice per frame. Each Remove takes away
			// one copy, and removing a delegate that was never added does nothing.
			updateHandle += handle;
		}

		/// <summary>
		/// 移除每帧刷新方法
		/// </summary>
		/// <param name="handle"></param>
		public void RemoveFrameUpdate(System.Action handle)
		{
			updateHandle -= handle;
		}

		public void AddFixedUpdate(System.Action handle)
		{
			fixedUpdateHandle += handle;
		}

		public void RemoveFixedUpdate(System.Action handle)
		{
			fixedUpdateHandle -= handle;
		}

		public void AddLateUpdate(System.Action handle)
		{
			lateUpdateHandle += handle;
		}

		public void RemoveLateUpdate(System.Action handle)
		{
			lateUpdateHandle -= handle;
		}

		/// <summary>
		/// 开启一个协程（需要释放请调用StopOneCoroutine）
		/// </summary>
		/// <returns>The one coroutine.</returns>
		/// <param name="routine">Routine.</param>
		public Coroutine StartOneCoroutine(IEnumerator routine)
		{
			if (routine == null) { return null; }
			return StartCoroutine(routine);
		}

		public void StopOneCoroutine(IEnumerator routine)
		{
			if (routine == null) { return; }
			StopCoroutine(routine);
		}

		public void StopOneCoroutine(Coroutine routine)
		{
			if (routine == null) { return; }
			StopCoroutine(routine);
		}

		public static DriverManager Instance
		{
			get
			{
				// In the editor outside play mode nothing is created and null is returned.
				if (!Application.isPlaying) {
					return null;
				}

				if (isDestroy) {
					return null;
				}

				if (m_instance == null) {
					GameObject go = new GameObject("_DriverManager_");
					m_instance = go.AddComponent<DriverManager>();
				}

				return m_instance;
			}
		}

		private void OnDestroy()
		{
			isDestroy = true;
		}
		#endregion
	}

}
