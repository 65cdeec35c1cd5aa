/*
 * Screen-side hooks that EgoScreen calls through the internal methods, with RawOwner linking back
 * to that EgoScreen. Subclasses override the protected hooks. isCache and the open and shown state
 * are read through the owner.
 */
using UnityEngine;

namespace PrineBex
{
    public class EgoUIScreen : BaseObject
    {
        public EgoScreen RawOwner
        {
            get;
            // Set only by EgoScreen.OnCreationComplete, when it finds this component on the
            // screen's asset.
            internal set;
        }

        /// <summary>
        /// 销毁时同时销毁 RawOwner
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (RawOwner != null)
            {
                // EgoLogic.Destroy returns at once when the logic is already destroyed, so
                // destroying from either side does not loop.
                RawOwner.Destroy();
            }
            RawOwner = null;
        }

        internal void Internal_Showing(IUIParam param = null)
        {
            OnShowing(param);
        }
        internal void Internal_Showed()
        {
            OnShowed();
        }
        internal void Internal_Closing()
        {
            OnClosing();
        }
        internal void Internal_Closed()
        {
            OnClosed();
        }
        internal void Internal_Back()
        {
            OnBack();
        }

        /// <summary>
        /// 打开时，播放动画等逻辑
        /// </summary>
        /// <param name="param"></param>
        protected virtual void OnShowing(IUIParam param = null)
        {
        }
        /// <summary>
        /// 打开完成
        /// </summary>
        protected virtual void OnShowed()
        {
        }

        /// <summary>
        /// 关闭时，播放动画等逻辑
        /// </summary>
        protected virtual void OnClosing()
        {
        }

        /// <summary>
        /// 关闭完成
        /// </summary>
        protected virtual void OnClosed()
        {
        }
        /// <summary>
        /// Esc 返回键
        /// </summary>
        protected virtual void OnBack()
        {
        }


        [Header("EgoUIScreen")]
        public bool isCache = true;


        //==================属性===========================
        public bool IsOpen
        {
            get
            {
                // Dereferences RawOwner, so it throws before the owner links it and after
                // OnDestroy clears it.
                return RawOwner.IsOpen;
            }
        }

        public bool IsShowed
        {
            get
            {
                return RawOwner.IsShowed;
            }
        }
    }
}
