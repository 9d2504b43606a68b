/*
 * Reacts to being hit by the wheel: it turns back by an amount tied to the wheel's current speed.
 * While its z angle reads above 270 it turns forward at 180°/s until the angle wraps past 360. It
 * needs BonusRotate.Instance to exist.
 */
using UnityEngine;

public class BounceBlock : MonoBehaviour {

	private bool triger;
	private Vector3 tmp;
	private float sum;
	private float offset;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		tmp = transform.localEulerAngles;
		offset = Time.deltaTime*Mathf.Max(BonusRotate.Instance.speed,90f);
		if(triger){	
			 tmp.z -= offset;
			sum += offset;
			// Deflection stops after speed/20 degrees: 18° at 360°/s, and at least 4.5°.
			if(sum > Mathf.Max(BonusRotate.Instance.speed,90) / 20f){
				sum = 0;
				triger = false;
			}
		}
		else if(tmp.z > 270)
		{
			tmp.z += Time.deltaTime*180;
		}
		transform.localEulerAngles = tmp;
	}

	public void OnTriggerEnter(Collider other)
	{
		triger = true;
	}
	public void OnCollisionEnter(Collision collision)
	{
		triger = true;
	}

}
