/*
 * Swaps the shader on the renderer's shared material while the trigger is on, and puts the
 * previous shader back on turn-off or disable. Because the material is shared, every renderer
 * using it changes too.
 */
using UnityEngine;

public class ChangeShaderTrigger : TriggerObject
{
    public Renderer renderer;
    public Shader targetShader;
    private Shader _originalShader;
    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        // The current shader is captured on each turn-on so the restore uses it.
        _originalShader = renderer.sharedMaterial.shader;
        renderer.sharedMaterial.shader = targetShader;
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        // Clearing the field after restoring makes the restore run once per swap, so a turn-off
        // after a disable does nothing.
        if (_originalShader != null)
        {
            renderer.sharedMaterial.shader = _originalShader;
            _originalShader = null;
        }
    }
    
    protected override void OnDisable()
    {
        base.OnDisable();
        if (_originalShader != null)
        {
            renderer.sharedMaterial.shader = _originalShader;
            _originalShader = null;
        }
    }
}
