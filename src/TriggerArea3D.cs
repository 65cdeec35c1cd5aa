/*
 * Tracks which game objects are inside a 3D trigger collider. Unity's OnTriggerEnter adds a
 * passing object to enterGameObjects once and OnTriggerExit removes it, each step calling a
 * virtual hook and then the matching event list. CheckValid from the base filters colliders, while
 * IsCanEnter and IsCanExit let subclasses block a step. Disabling the component clears the list
 * and raises the exit hook with null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

    public class TriggerArea3D : BaseColliderArea
    {
        private List<GameObject> enterGameObjects = new List<GameObject>();
        public UnityEvent enterHandles;
        public UnityEvent exitHandles;
        public UnityEvent stayHandles;

        #region 状态

        public bool IsTriggerIn => enterGameObjects.Count > 0;

        public List<GameObject> EnterGameObjects => enterGameObjects;

        public bool IsValid => isValid;

        #endregion

        #region 生命周期

        private void OnTriggerEnter(Collider coll)
        {
            if (!IsCanEnter)
            {
                return;
            }

            // The Contains check stops duplicate enters when a second collider on the same object
            // enters, or when the callback repeats.
            if (CheckValid(coll) && !enterGameObjects.Contains(coll.gameObject))
            {
                enterGameObjects.Add(coll.gameObject);
                OnEnterTrigger(coll);
                enterHandles?.Invoke();
            }
        }

        private void OnTriggerStay(Collider coll)
        {
            // Stay checks neither membership nor IsCanEnter, so it fires for any valid collider,
            // including one whose enter was blocked.
            if (CheckValid(coll))
            {
                OnStayTrigger(coll);
                stayHandles?.Invoke();
            }
        }

        private void OnTriggerExit(Collider coll)
        {
            if (!IsCanExit)
            {
                return;
            }

            // With an empty list, exits are ignored; otherwise the exit hook and events fire for
            // any valid collider, even one never recorded.
            if (!IsTriggerIn)
            {
                return;
            }

            if (CheckValid(coll))
            {
                if (enterGameObjects.Contains(coll.gameObject))
                {
                    enterGameObjects.Remove(coll.gameObject);
                }

                OnExitTrigger(coll);
                exitHandles?.Invoke();

            }
        }

        #endregion


        #region 功能

        /// <summary>
        /// Runs the same exit path as Unity's callback, so IsCanExit and CheckValid still apply.
        /// </summary>
        public void ManualExit(Collider coll)
        {
            OnTriggerExit(coll);
        }

        public void Clean()
        {
            if (IsTriggerIn)
            {
                enterGameObjects.Clear();
                // Clearing raises OnExitTrigger once with null, not once per object, and does not
                // invoke exitHandles; overrides must handle a null collider.
                OnExitTrigger(null);
             }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Disabling empties the list through Clean, so IsTriggerIn is false afterwards.
            Clean();
        }

        #endregion

        #region 虚函数

        protected virtual void OnEnterTrigger(Collider coll)
        {
        }

        protected virtual void OnStayTrigger(Collider coll)
        {
        }

        protected virtual void OnExitTrigger(Collider coll)
        {
        }

        protected virtual bool IsCanEnter => true;

        protected virtual bool IsCanExit => true;

        #endregion
    }
