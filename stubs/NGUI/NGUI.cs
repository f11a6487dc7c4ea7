// Stand-in for the NGUI widgets that the AutoBook scripts and scene call (global namespace, as NGUI).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width, height;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIInput : MonoBehaviour
{
    public string value;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f, cellHeight = 200f;
    public bool repositionNow;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Lays the children out one cell apart, in order.</summary>
    public void Reposition()
    {
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).localPosition = new Vector3(0f, -i * cellHeight, 0f);
    }
}

/// <summary>On a tap, calls the method it is wired to on a behaviour.</summary>
public class UIButton : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;

    void OnClick() => Engine.Call(target, method);
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var child = Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        return child;
    }
}
