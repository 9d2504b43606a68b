using UnityEngine;
using System.Collections;

public class AcvBar : MonoBehaviour {
	public static int count = 0;
	private UIAnchor anchor;
	
	void Start () {
		anchor = gameObject.GetComponent<UIAnchor>();
		// Each live bar pushes the next 0.13 lower. Count is read before the wait, so the third
		// bar waits 1.5 s.
		anchor.relativeOffset.y -= count * 0.13f;
		anchor.relativeOffset.x = 0;
		count++;
		StartCoroutine(SlideInAndOut());
	}

	IEnumerator SlideInAndOut()
	{
		yield return new WaitForSeconds(0.5f*count);
		// At one unit a second: slides in for 0.5 s, holds 1 s, slides out, then goes.
		while(anchor.relativeOffset.x < 0.5f)
		{
			anchor.relativeOffset.x += Time.deltaTime;
			yield return 1;
		}
		yield return new WaitForSeconds(1);
		while(anchor.relativeOffset.x > 0)
		{
			anchor.relativeOffset.x -= Time.deltaTime;
			yield return 1;
		}
		Destroy(gameObject);
	}

	// The slot is freed however the bar goes, with its scene too; a bar that never started took none.
	void OnDestroy()
	{
		if (anchor != null)
			count--;
	}
	
	void Update ()
	{
		
	}
}
