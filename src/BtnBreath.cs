/*
 * Grows an object's x and y scale by s each frame until x passes max, then shrinks it until x
 * passes min, and repeats.
 */
using UnityEngine;

public class BtnBreath : MonoBehaviour
{
    private bool up;
    public float max =1.1f;
    public float min =0.9f;
    public float s = 0.0025000002F;

    private void Start()
    {
    }

    private void Update()
    {
        Vector3 scale = transform.localScale;
        if (up)
        {
            scale.x += s;
            scale.y += s;
            // The step comes before the check, so scale can pass max or min by up to s before
            // turning.
            if (scale.x > max)
            {
                up = false;
            }
        }
        else
        {
            scale.x -= s;
            scale.y -= s;
            if (scale.x < min)
            {
                up = true;
            }
        }
        transform.localScale = scale;
    }
}
