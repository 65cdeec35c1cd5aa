/*
 * Screen logic that stores a View owner and forwards each lifecycle step to an optional
 * EgoUIScreen component on its asset. Showing, Showed, Closing and Closed each call the component
 * first, then the screen's own hook, then raise SHOW, SHOWED, CLOSE or CLOSED. Back goes to the
 * component if one is present and otherwise to OnBack. The name, type checks and cache setting
 * come from the component when it exists and fall back to this class when it does not.
 */
using System;
using UnityEngine;

namespace PrineBex
{
    /// <summary>
    /// Screen 基本单元，Logic包裹一层 UIScreen
    /// </summary>
    public class EgoScreen : EgoComponent
    {
        public string specialKey;
        /// <summary>
        /// IsCache uses this field only when the asset has no EgoUIScreen.
        /// </summary>
        public bool isCache = true;

        protected View _owner;
        protected EgoUIScreen _uiScreen;

        //=======================Internal=======================
        internal void Internal_Init(View father)
        {
            _owner = father;
        }


        protected override void OnCreationComplete()
        {
            base.OnCreationComplete();
            // This runs during SetAsset, so the component and its back-link exist before
            // OnInitialize.
            _uiScreen = this.GetComponent<EgoUIScreen>();
            if (_uiScreen != null)
            {
                _uiScreen.RawOwner = this;
            }
        }
        internal void Internal_Showing(IUIParam param = null)
        {
            if (_uiScreen != null)
            {
                _uiScreen.Internal_Showing(param);
            }
            OnShowing(param);
            DispatchEvent<IUIParam>("SHOW", param);
        }
        internal void Internal_Showed()
        {
            if (_uiScreen != null)
            {
                _uiScreen.Internal_Showed();
            }
            OnShowed();
            DispatchEvent("SHOWED");
        }
        internal void Internal_Closing()
        {
            if (_uiScreen != null)
            {
                _uiScreen.Internal_Closing();
            }
            OnClosing();
            DispatchEvent("CLOSE");
        }
        internal void Internal_Closed()
        {
            if (_uiScreen != null)
            {
                _uiScreen.Internal_Closed();
            }
            OnClosed();
            // Clearing the owner makes IsOpen and IsShowed read false once closing has finished.
            _owner = null;
            DispatchEvent("CLOSED");
        }
        internal void Internal_Back()
        {
            if (_uiScreen != null)
            {
                _uiScreen.Internal_Back();
            }
            else
            {
                OnBack();
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _owner = null;
            _uiScreen = null;
        }

        //==================可覆盖方法===========================
        protected virtual void OnShowing(IUIParam param = null)
        {
        }
        protected virtual void OnShowed()
        {
        }

        protected virtual void OnClosing()
        {
        }
        protected virtual void OnClosed()
        {
        }

        protected virtual void OnBack()
        {
        }

        //=======================Public=======================
        public string ScreenName
        {
            get
            {
                if (_uiScreen != null)
                {
                    // Returns the component's runtime type name, so a subclass of EgoUIScreen
                    // reports its own class name.
                    return _uiScreen.GetType().Name;
                }
                return GetType().Name;
            }
        }

        public bool IsScreen(Type type)
        {
            if(_uiScreen != null)
            {
                // Only an exact type match counts; passing a base class of the component's type
                // returns false.
                if(_uiScreen.GetType() == type)
                {
                    return true;
                }
                return false;
            }
            return GetType() == type;
        }

        public bool IsOpen
        {
            get
            {
                // False when there is no owner, that is, before Internal_Init or after
                // Internal_Closed.
                return _owner != null && _owner.IsOpen;
            }
        }

        public bool IsShowed
        {
            get
            {
                return _owner != null && _owner.IsShowed;
            }
        }

        public virtual bool IsCache
        {
            get
            {
                if (_uiScreen != null)
                {
                    return _uiScreen.isCache;
                }
                return isCache;
            }
        }

    }
}
