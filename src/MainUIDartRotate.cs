using UnityEngine;

public class MainUIDartRotate : MonoBehaviour {
    /// <summary>
    /// 每秒钟转动的角度
    /// </summary>
    public float degreePerSecond = 90f;
    Vector3 vector;
	// Use this for initialization
	void Start () {
        // The angle is kept in a field rather than read back each frame, because Unity may
        // normalize the Euler angles it returns.
        vector = transform.localEulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
        vector.z += Time.deltaTime * degreePerSecond;
        transform.localEulerAngles = vector;
	}
}
