// Stand-in for NGUI: the widgets the scripts use, holding their values as public fields.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text = ""; }

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = Color.white;
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 relativeOffset;
    public GameObject container;
}

public class UIStretch : MonoBehaviour
{
    public Vector2 relativeSize = new Vector2(1, 1);
    public GameObject container;
}
