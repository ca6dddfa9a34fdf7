// Stand-in for NGUI: sprites, labels and panels hold what they show; UIEventListener turns the
// OnClick message that the host sends to a tapped object into its onClick callback.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName { get; set; }
}

public class UILabel : MonoBehaviour
{
    public string text { get; set; }
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion { get; set; }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    private void OnClick()
    {
        onClick?.Invoke(gameObject);
    }
}
