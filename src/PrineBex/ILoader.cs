/*
 * Loader contracts: a loader reports whether it is complete, and GameObject loaders also expose
 * the loaded asset.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace PrineBex
{
    public interface IGameObjectLoader : ILoader
    {
        GameObject Asset { get; }
    }

    public interface ILoader
    {
        bool IsComplete { get; }
    }
}
