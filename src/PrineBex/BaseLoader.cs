/*
 * Common abstract base that every loader in this set derives from.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineBex
{
    public abstract class BaseLoader : NodeAction
    {
        protected BaseLoader()
        {
        }
    }
}
