/*
 * Eases this object toward a target's position plus offset, and optionally toward its Euler
 * angles, on each physics step, with per-axis flags choosing which components move. FixedUpdate
 * drives UpdateRender while a target is set, and callers can pass toEnd to snap straight to the
 * goal.
 */
using UnityEngine;

public class EgoFollowTarget : BaseObject
{
    public float tweenSpeed = 10f;

    public GameObject target;
    public Vector3 offset = Vector3.zero;

    public bool followX = true;
    public bool followY = true;
    public bool followZ = true;

    public bool followAngleX = false;
    public bool followAngleY = false;
    public bool followAngleZ = false;

    public float rotateTweenSpeed = 5;
    
    void FixedUpdate()
    {
        if (target && this.enabled)
        {
            UpdateRender();
        }
    }

    public void InitFollowY(Vector3 yPos)
    {
        // Places the object at the given point plus offset at once, on every axis, whatever the
        // follow flags say.
        Vector3 targetPos = yPos + this.offset;
        this.transform.position = targetPos;
    }

    public void StartFollow(GameObject to)
    {
        if (this.target != to)
        {
            this.target = to;
        }
    }

    public void UpdateRender(bool toEnd = false)
    {
        if (this.target == null)
        {
            return;
        }
        Vector3 targetPos = this.target.transform.position + this.offset;

        // This is the lerp factor for one step: tweenSpeed 10 with Unity's default 0.02 s fixed
        // step gives 0.2, which closes 20% of the remaining gap each step, and Mathf.Lerp clamps
        // any factor above 1 to an instant jump.
        float tweenSpeed = this.tweenSpeed * Time.fixedDeltaTime;

        if (toEnd)
        {
            tweenSpeed = 1;
        }

        Vector3 currentPos = this.transform.position;

        if (this.followX)
        {
            currentPos.x = Mathf.Lerp(currentPos.x, targetPos.x, tweenSpeed);
        }

        if (this.followY)
        {
            currentPos.y = Mathf.Lerp(currentPos.y, targetPos.y, tweenSpeed);
        }

        if (this.followZ)
        {
            currentPos.z = Mathf.Lerp(currentPos.z, targetPos.z, tweenSpeed);
        }

        this.transform.position = currentPos;

        // Rotation has its own default rate of 5, which gives 0.1 per step at 0.02 s.
        float rotateTweenSpeed = this.rotateTweenSpeed * Time.fixedDeltaTime;
        if (toEnd)
        {
            rotateTweenSpeed = 1;
        }

        var toEuler = this.target.transform.eulerAngles;
        var currentEuler = this.transform.eulerAngles;

        toEuler = EgoTool.GetNearestRotation(currentEuler, toEuler);

        if (followAngleX)
        {
            currentEuler.x = Mathf.LerpAngle(currentEuler.x, toEuler.x, rotateTweenSpeed);
        }
        if (followAngleY)
        {
            currentEuler.y = Mathf.LerpAngle(currentEuler.y, toEuler.y, rotateTweenSpeed);
        }
        if (followAngleZ)
        {
            currentEuler.z = Mathf.LerpAngle(currentEuler.z, toEuler.z, rotateTweenSpeed);
        }

        this.transform.eulerAngles = currentEuler;
    }

    public float GetDistance()
    {
        // Measures to the raw target position, without the offset, and needs a target to be set.
        return (this.transform.transform.position - target.transform.position).magnitude;
    }
}
