/*
 * Recycle raises RECYCLE with the component itself, and ComponentPool handles that event by
 * despawning it.
 */
using UnityEngine;
namespace PrineBex
{
    public class PoolComponent : EgoComponent
    {
        public void Recycle()
        {
            DispatchEvent<EgoComponent>("RECYCLE", this);
        }

    }
}
