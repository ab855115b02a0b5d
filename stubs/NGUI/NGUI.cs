// Stand-in for the NGUI toolkit: only the members the game scripts call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width;
    public int height;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>Takes the size of the atlas sprite.</summary>
    public void MakePixelPerfect()
    {
        if (atlas != null && atlas.sprites.TryGetValue(spriteName, out Vector3 size))
        {
            width = (int)size.x;
            height = (int)size.y;
        }
    }
}

/// <summary>A blank atlas: sprite names and sizes only.</summary>
public class UIAtlas : Object
{
    public Dictionary<string, Vector3> sprites = new Dictionary<string, Vector3>();
    public List<string> GetListOfSprites() => sprites.Keys.ToList();
}

public class UIGrid : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0f;
        transform.localPosition = from;
    }

    public void PlayForward() => enabled = true;

    void Update()
    {
        factor = System.Math.Min(1f, factor + Time.deltaTime / duration);
        transform.localPosition = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
        if (factor >= 1f) enabled = false;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    /// <summary>
    /// Jumps to the target in its first enabled frame and then disables itself; NGUI's SpringPanel
    /// moves toward the target gradually over several frames.
    /// </summary>
    void Update()
    {
        transform.localPosition = target;
        enabled = false;
    }
}
