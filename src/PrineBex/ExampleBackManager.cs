/*
 * Calls Back whenever Escape is pressed, which in Unity also covers the Android back key.
 */
using UnityEngine;

namespace PrineBex
{
 
    public class ExampleBackManager : BaseBackManager
    {
        protected override void OnUpdate()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Back();
            }
        }
    }
}
