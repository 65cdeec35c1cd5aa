using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 通用工具：实例化、触发器、坐标转换、随机数、截图等
/// </summary>
public static class EgoTool
{
    #region 实例化

    /// <summary>
    /// 在parent下实例化预设，返回新物体
    /// </summary>
    public static GameObject Instance(GameObject prefab, Transform parent)
    {
        return Instance<GameObject>(prefab, parent);
    }

    /// <summary>
    /// 在parent下实例化预设，T为GameObject时返回物体本身，否则返回物体上的T组件
    /// </summary>
    public static T Instance<T>(GameObject prefab, Transform parent) where T : Object
    {
        if (prefab == null)
        {
            Debug.LogError("EgoTool.Instance: prefab不能为空");
            return null;
        }
        // Keeps the prefab's local position, rotation and scale under the parent, as Unity's
        // Instantiate(original, parent) does.
        GameObject go = Object.Instantiate(prefab, parent, false);
        if (typeof(T) == typeof(GameObject))
        {
            // T is GameObject here, so the cast always succeeds.
            return go as T;
        }
        // Returns null when the prefab has no T, but the new object is still created and left in
        // the scene.
        return go.GetComponent(typeof(T)) as T;
    }

    /// <summary>
    /// 销毁全部子物体（帧末生效）
    /// </summary>
    public static void CleanChildren(Transform parent)
    {
        if (parent == null)
        {
            return;
        }
        // Destroy is deferred, so childCount still counts these children until the frame ends.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 物体相对root的层级路径，例如 "Panel/Button"，可直接用于 transform.Find
    /// </summary>
    public static string GetUIHierarchy(GameObject go, Transform root)
    {
        if (go == null)
        {
            return "";
        }
        // Walks up to root; an object outside root gets its whole path from the scene root.
        var names = new List<string>();
        Transform current = go.transform;
        while (current != null && current != root)
        {
            // Inserting at the front builds the path root-first. Root itself is left out, and go
            // == root gives "".
            names.Insert(0, current.name);
            current = current.parent;
        }
        return string.Join("/", names);
    }

    #endregion

    #region 激活状态

    /// <summary>
    /// 设置物体激活状态，空物体忽略
    /// </summary>
    public static void SetActive(GameObject go, bool state)
    {
        // SetActive is only called when the state actually changes.
        if (go != null && go.activeSelf != state)
        {
            go.SetActive(state);
        }
    }

    /// <summary>
    /// 物体在层级中是否处于激活状态
    /// </summary>
    public static bool IsActive(GameObject go)
    {
        // False when any parent is inactive, even if the object's own flag is on.
        return go != null && go.activeInHierarchy;
    }

    #endregion

    #region 触发器

    /// <summary>
    /// 依次开启或关闭触发器，数组或其中的空项会被跳过
    /// </summary>
    public static void TurnTriggers(TriggerObject[] triggers, bool isOn)
    {
        if (triggers == null)
        {
            return;
        }
        foreach (var trigger in triggers)
        {
            if (trigger == null)
            {
                continue;
            }
            if (isOn)
            {
                trigger.TurnOn();
            }
            else
            {
                trigger.TurnOff();
            }
        }
    }

    #endregion

    #region 随机

    /// <summary>
    /// 随机整数 [min, max)
    /// </summary>
    public static int RandomRange(int min, int max)
    {
        // This is the integer overload, so max is exclusive.
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// 按种子取随机整数 [min, max)，同一个种子得到同一个结果
    /// </summary>
    public static int RandomRange(int min, int max, int seed)
    {
        // System.Random.Next throws when min > max. This guard returns min instead, and also
        // returns it for an empty range.
        if (max <= min)
        {
            return min;
        }
        // A fresh generator is made on each call, so only the seed decides the result.
        return new System.Random(seed).Next(min, max);
    }

    #endregion

    #region 角度

    /// <summary>
    /// 方向对应的Z轴角度（度），x轴正方向为0，逆时针为正，范围(-180, 180]
    /// </summary>
    public static float GetZAngleByDirection(EgoPoint2 direction)
    {
        // A zero direction gives 0.
        return Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// 把角度转到 [0, 360)，例如 -90 得到 270，450 得到 90
    /// </summary>
    public static float RotationBetween360(float angle)
    {
        // C# % keeps the dividend's sign, so -90 stays -90 here and needs the +360.
        angle %= 360f;
        if (angle < 0f)
        {
            angle += 360f;
        }
        return angle;
    }

    /// <summary>
    /// 返回与to等价（相差360的整数倍）且离from最近的欧拉角，每个轴单独计算
    /// </summary>
    public static Vector3 GetNearestRotation(Vector3 from, Vector3 to)
    {
        // Each axis is handled on its own. From 350 to 10 gives 370, since 10 is 20 degrees past
        // 350.
        to.x = from.x + Mathf.DeltaAngle(from.x, to.x);
        to.y = from.y + Mathf.DeltaAngle(from.y, to.y);
        to.z = from.z + Mathf.DeltaAngle(from.z, to.z);
        return to;
    }

    #endregion

    #region 坐标转换

    /// <summary>
    /// 屏幕坐标转为主相机下z=0平面上的世界坐标
    /// </summary>
    public static Vector3 ScreenToWorldPos(Vector2 screenPos)
    {
        Camera camera = Camera.main;
        if (camera == null)
        {
            Debug.LogError("EgoTool.ScreenToWorldPos: 没有主相机");
            // Falls back to the screen position unchanged.
            return screenPos;
        }
        return ScreenToZeroPlane(camera, screenPos);
    }

    /// <summary>
    /// 拾取屏幕坐标下的2D碰撞体物体，有多个时取z最小的，没有返回null
    /// </summary>
    public static GameObject PickObject2D(Vector2 screenPos, Camera camera, int layerMask)
    {
        if (camera == null)
        {
            camera = Camera.main;
        }
        if (camera == null)
        {
            return null;
        }
        // A Vector2 screen position has z 0, and the result's z is dropped for the 2D test.
        Vector2 worldPos = camera.ScreenToWorldPoint(screenPos);
        // A circle of radius 0 is a point test.
        Collider2D[] hits = Physics2D.OverlapCircleAll(worldPos, 0f, layerMask);
        Collider2D nearest = null;
        foreach (var hit in hits)
        {
            // The smallest z wins; on equal z the first hit found is kept.
            if (nearest == null || hit.transform.position.z < nearest.transform.position.z)
            {
                nearest = hit;
            }
        }
        return nearest != null ? nearest.gameObject : null;
    }

    /// <summary>
    /// 场景世界坐标（主相机）转为UI世界坐标（框架根相机）
    /// </summary>
    public static Vector3 WorldToUGUIPosition(Vector3 worldPos)
    {
        Camera camera = Camera.main;
        // Without a main camera the world position is used as a screen position.
        Vector3 screenPos = camera != null ? camera.WorldToScreenPoint(worldPos) : worldPos;
        return ScreenToUGUIPosition(screenPos);
    }

    /// <summary>
    /// UI世界坐标（框架根相机）转为场景世界坐标（主相机，z=0平面）
    /// </summary>
    public static Vector3 UGUIToWorldPosition(Vector3 uiPos)
    {
        Camera uiCamera = UICamera;
        // Without a UI camera the canvas is an overlay, whose world positions are screen pixels.
        Vector3 screenPos = uiCamera != null ? uiCamera.WorldToScreenPoint(uiPos) : uiPos;
        return ScreenToWorldPos(screenPos);
    }

    static Vector3 ScreenToUGUIPosition(Vector3 screenPos)
    {
        Camera uiCamera = UICamera;
        if (uiCamera == null)
        {
            // On an overlay canvas, screen pixels are the UI positions.
            return new Vector3(screenPos.x, screenPos.y, 0f);
        }
        return ScreenToZeroPlane(uiCamera, screenPos);
    }

    /// <summary>
    /// 屏幕坐标转为camera下z=0平面上的世界坐标
    /// </summary>
    static Vector3 ScreenToZeroPlane(Camera camera, Vector3 screenPos)
    {
        // The depth is the camera's distance to the z=0 plane, so a perspective camera lands on
        // that plane too.
        Vector3 worldPos = camera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, -camera.transform.position.z));
        // Clears the rounding left in z so the point lies exactly on the plane.
        worldPos.z = 0f;
        return worldPos;
    }

    /// <summary>
    /// 画布使用的相机（框架根相机）
    /// </summary>
    static Camera UICamera
    {
        get
        {
            var adaption = Visitor.Adaption;
            return adaption != null ? adaption.RootCamera : null;
        }
    }

    #endregion

    #region 文本

    /// <summary>
    /// After "&lt;" or "&lt;/" a tag must start with a letter or #, so "a &lt; b" is left alone.
    /// </summary>
    static readonly Regex RichTagRegex = new Regex(@"</?[A-Za-z#][^<>]*>");

    /// <summary>
    /// 去掉富文本标签，例如 "&lt;color=red&gt;Hi&lt;/color&gt;" 得到 "Hi"
    /// </summary>
    public static string RemoveRichTags(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        return RichTagRegex.Replace(text, "");
    }

    /// <summary>
    /// 复制到系统剪贴板
    /// </summary>
    public static void CopyToClipboard(string text)
    {
        GUIUtility.systemCopyBuffer = text;
    }

    #endregion

    #region 反射

    /// <summary>
    /// 把from的全部字段（包括父类和私有字段）浅拷贝到to，只拷贝to也有的字段
    /// </summary>
    public static void CopyFields(object to, object from)
    {
        if (to == null || from == null)
        {
            return;
        }
        Type toType = to.GetType();
        // Walks from's type up to object and takes only the levels that to's type also derives
        // from.
        for (Type type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
        {
            if (!type.IsAssignableFrom(toType))
            {
                continue;
            }
            // DeclaredOnly makes each level copy just its own fields, once.
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // The copy is shallow: reference-type fields end up shared by both objects.
                field.SetValue(to, field.GetValue(from));
            }
        }
    }

    #endregion

    #region 截图

    /// <summary>
    /// 截取屏幕指定区域，需在帧末（WaitForEndOfFrame之后）调用
    /// </summary>
    public static Texture2D CaptureScreenshot(Rect rect)
    {
        // Width and height are truncated toward zero.
        var texture = new Texture2D((int)rect.width, (int)rect.height);
        // Reads from the current render target, which is why it must run after rendering.
        texture.ReadPixels(rect, 0, 0);
        // Apply uploads the read pixels so the texture can be drawn.
        texture.Apply();
        return texture;
    }

    #endregion
}
