/*
 * Serializable inspector options for running in the background, screen sleep and a default user
 * id.
 */
using System;
using UnityEngine;

namespace PrineBex
{
    [Serializable]
    public class GameSetting
    {
        [Tooltip("游戏在后台是否运行")]
        public bool runInBackground;
        [Tooltip("是否永不休眠")]
        public bool neverSleep = true;
        [Tooltip("默认用户id，该参数可以用来beta、alpha测试时提供用户id，相当于删档")]
        public string defaultUserId="";
    }
}
