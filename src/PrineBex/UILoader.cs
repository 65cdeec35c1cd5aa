/*
 * Specializes the resource loader to GameObject and exposes the loaded GameObject through
 * IGameObjectLoader.
 */
using UnityEngine;

namespace PrineBex
{
    public class UILoader : ResourceLoader<GameObject>, IGameObjectLoader
    {
        public UILoader(string path) : base(path)
        {
        }

        /// <summary>
        /// Hides the inherited Asset while returning the same object, already typed as GameObject.
        /// </summary>
        public new GameObject Asset
        {
            get { return base.Asset; }
        }
    }
}
