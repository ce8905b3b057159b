using UnityEngine;

/// <summary>
/// Helpers shared by the game: the delegates of its loads and windows, finding and copying nodes,
/// time stamps, the cat's age and random names, and small easing functions.
/// </summary>
public static class Utility
{
    public delegate void ObjectDelegate(UnityEngine.Object obj);
    public delegate void MultiObjectsDelegate(UnityEngine.Object[] objs);
    public delegate void WindowDelegate(WindowBase win);
    public delegate void UnitDelegate(MaoMiObjectInfo unit);
    public delegate void VoidDelegate();

    /// <summary>
    /// The mask an icon texture is drawn with.
    /// </summary>
    public enum MaskType
    {
        MASK_4CON,
    }

    private static readonly System.DateTime ms_unixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

    /// <summary>
    /// The first descendant of go with that name, depth first, inactive ones included; null when
    /// there is none. go itself is not compared.
    /// </summary>
    public static GameObject FindNode(this GameObject go, string name)
    {
        if (go == null)
        {
            return null;
        }
        Transform trans = go.transform;
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform child = trans.GetChild(i);
            if (child.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindNode(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static T FindNode<T>(this GameObject go, string name) where T : Component
    {
        GameObject node = FindNode(go, name);
        if (node == null)
        {
            return null;
        }
        return node.GetComponent<T>();
    }

    /// <summary>
    /// A copy of go beside it: the same parent, local position, rotation, scale and name.
    /// </summary>
    public static GameObject Clone(GameObject go)
    {
        GameObject clone = UnityEngine.Object.Instantiate(go) as GameObject;
        Transform trans = clone.transform;
        trans.parent = go.transform.parent;
        trans.localPosition = go.transform.localPosition;
        trans.localRotation = go.transform.localRotation;
        trans.localScale = go.transform.localScale;
        clone.name = go.name;
        return clone;
    }

    public static UnityEngine.Object Instantiate(UnityEngine.Object obj)
    {
        return UnityEngine.Object.Instantiate(obj);
    }

    public static void Destroy(UnityEngine.Object obj)
    {
        UnityEngine.Object.Destroy(obj);
    }

    public static void SetIdentityPosition(GameObject go)
    {
        Transform trans = go.transform;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }

    /// <summary>
    /// The component T of go, added when go has none.
    /// </summary>
    public static T RegisterScript<T>(GameObject go) where T : Component
    {
        T script = go.GetComponent<T>();
        if (script == null)
        {
            script = go.AddComponent<T>();
        }
        return script;
    }

    /// <summary>
    /// Makes cam the UI camera of that layer: it sits on the layer, sees only it, projects
    /// orthographically as NGUI's cameras do, and carries the UICamera that sends the UI events.
    /// </summary>
    public static void SetUICamera(Camera cam, int layer)
    {
        cam.gameObject.layer = layer;
        cam.cullingMask = 1 << layer;
        cam.orthographic = true;
        cam.orthographicSize = 1f;
        cam.nearClipPlane = -10f;
        cam.farClipPlane = 10f;
        RegisterScript<UICamera>(cam.gameObject);
    }

    /// <summary>
    /// Points each material of the loaded object at the shader of the same name found here, as a
    /// material read from a bundle may carry a shader that is not the running one.
    /// </summary>
    public static void ResetShader(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        Renderer[] renderers = go.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; ++i)
        {
            Material[] materials = renderers[i].sharedMaterials;
            for (int j = 0; j < materials.Length; ++j)
            {
                Material mat = materials[j];
                if (mat == null || mat.shader == null)
                {
                    continue;
                }
                Shader shader = Shader.Find(mat.shader.name);
                if (shader != null)
                {
                    mat.shader = shader;
                }
            }
        }
    }

    /// <summary>
    /// Now, in whole seconds since 1970-01-01 UTC.
    /// </summary>
    public static long GetCurTimeStamp()
    {
        return (long)(System.DateTime.UtcNow - ms_unixEpoch).TotalSeconds;
    }

    /// <summary>
    /// The seconds from the stamp until now.
    /// </summary>
    public static long GetPassSecondByStamp(long stamp)
    {
        return GetCurTimeStamp() - stamp;
    }

    /// <summary>
    /// The age label's text. The cat ages one month per age step (MaoMiUnitInfo.leftMonthSec), so
    /// 5 reads "5个月", 12 "1岁" and 14 "1岁2个月".
    /// </summary>
    public static string GetAgeSring(int age)
    {
        int year = age / 12;
        int month = age % 12;
        if (year == 0)
        {
            return string.Format("{0}个月", month);
        }
        if (month == 0)
        {
            return string.Format("{0}岁", year);
        }
        return string.Format("{0}岁{1}个月", year, month);
    }

    /// <summary>
    /// A nickname from the randname table: the first part of one random row and the second part
    /// of another.
    /// </summary>
    public static string RandomName()
    {
        int size = RandomNameProtoManager.instance.Size;
        if (size == 0)
        {
            return string.Empty;
        }
        RandomNameProto first = RandomNameProtoManager.instance.Get(UnityEngine.Random.Range(0, size));
        RandomNameProto second = RandomNameProtoManager.instance.Get(UnityEngine.Random.Range(0, size));
        return first.namepart1 + second.namepart2;
    }

    /// <summary>
    /// One step of from toward to: the part dt * speed of the way, all of it once that reaches 1.
    /// </summary>
    public static float SmoothSlerp(ref float from, ref float to, float dt, float speed)
    {
        float t = dt * speed;
        if (t > 1f)
        {
            t = 1f;
        }
        return from + (to - from) * t;
    }

    /// <summary>
    /// Penner's ease out back from start to end at value 0..1: it overshoots end a little before
    /// it settles there.
    /// </summary>
    public static float easeOutBack(float start, float end, float value)
    {
        float s = 1.70158f;
        end -= start;
        value = value - 1;
        return end * (value * value * ((s + 1) * value + s) + 1) + start;
    }

    /// <summary>
    /// The ground under pos: where a ray cast down from high above pos meets the Default layer;
    /// pos itself when the ray meets nothing.
    /// </summary>
    public static Vector3 GetGroundPosition(Vector3 pos)
    {
        RaycastHit hit;
        Vector3 origin = new Vector3(pos.x, pos.y + 100f, pos.z);
        if (Physics.Raycast(origin, new Vector3(0f, -1f, 0f), out hit, 1000f, 1 << LayerMask.NameToLayer("Default")))
        {
            return hit.point;
        }
        return pos;
    }

    /// <summary>
    /// Loads the image through ResourceCenter and puts it on the texture, grey when asked, then
    /// calls handle. MASK_4CON, the only mask, draws the image as it is.
    /// </summary>
    public static void SetUITexture(UITexture texture, string name, VoidDelegate handle, bool grey, MaskType mask)
    {
        Singleton<ResourceCenter>.instance.LoadTexture(name, delegate(UnityEngine.Object obj)
        {
            if (texture != null)
            {
                texture.mainTexture = obj as Texture2D;
                texture.color = grey ? new Color(0.5f, 0.5f, 0.5f, 1f) : new Color(1f, 1f, 1f, 1f);
            }
            if (handle != null)
            {
                handle();
            }
        });
    }
}
