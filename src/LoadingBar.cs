using UnityEngine;

public class LoadingBar : MonoBehaviour
{
    private UIAnchor uianchor;
    public float speed;
    public float startx;
    public float endx;
    // Use this for initialization
    void Start()
    {
        uianchor = gameObject.GetComponent<UIAnchor>();
    }

    // Update is called once per frame
    void Update()
    {
        // The bar only wraps if speed is positive and startx is below endx.
        uianchor.relativeOffset.x += Time.deltaTime * speed;
        if (uianchor.relativeOffset.x > endx)
        {
            uianchor.relativeOffset.x = startx;
        }
    }
}
