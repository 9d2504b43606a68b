/*
 * After a random delay, drifts the object around a small diamond: to one side and up, up by twice
 * the gap, to the other side, then back to the start. Each leg uses sine easing and the sequence
 * loops.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Balloon : MonoBehaviour {

	/// <summary>
	/// World-space size of each step of the drift.
	/// </summary>
	private float gap = 0.02f;

	private float upTime = 5;
	private float downTime = 5;

	// Use this for initialization
	void Start () {
		StartCoroutine(DelayFloat());	
	}

	IEnumerator DelayFloat()
	{
		// A random 0–3 s start means balloons created together do not move in step.
		yield return new WaitForSeconds(Random.Range(0f, 3f));
		DG.Tweening.Sequence seq = DOTween.Sequence();
		Vector3 initPos = transform.position;
		Vector3 left = transform.position + new Vector3(-gap, gap, 0);
		Vector3 right = transform.position + new Vector3(gap, gap, 0);
		Vector3 up = transform.position + new Vector3(0, 2 * gap, 0);

		// A coin flip picks whether the loop goes left or right first.
		if(Random.Range(0f, 1f) < 0.5f) {
			seq.Append(transform.DOMove(left, downTime).SetEase(Ease.InOutSine));
			seq.Append(transform.DOMove(up, downTime).SetEase(Ease.InOutSine));
			seq.Append(transform.DOMove(right, downTime).SetEase(Ease.InOutSine));
		} else {
			seq.Append(transform.DOMove(right, downTime).SetEase(Ease.InOutSine));
			seq.Append(transform.DOMove(up, downTime).SetEase(Ease.InOutSine));
			seq.Append(transform.DOMove(left, downTime).SetEase(Ease.InOutSine));
		}
		seq.Append(transform.DOMove(initPos, downTime).SetEase(Ease.InOutSine));
		// Each of the four legs takes downTime, so one loop lasts 20 s at the defaults.
		seq.SetLoops(int.MaxValue);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
