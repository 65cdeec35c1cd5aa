/*
 * Tween plumbing: a value setter delegate, a callback with no arguments, and plugin options that
 * can be reset.
 */
using UnityEngine;
namespace PrineBex.Tween
{
    public delegate void DOSetter<in T>(T newValue);

    public interface IPluginOption
    {
        void Reset();
    }

    public delegate void TweenCallback();
}
