using UnityEngine;

public class ShowRotate : MonoBehaviour {

	public float angle=60; //rotate 1 second
	private Vector3 tmp;
	private bool isDart;
	private bool is11;
	private bool is12;
	private bool left=true;
	private float sum=0;
	// Use this for initialization
	void Start () {
		isDart=name.StartsWith("Dart");
		is11=name.EndsWith("_11");
		is12=name.EndsWith("_12");
		
	}
	
	// Update is called once per frame
	void Update () {
	// Darts (except "_11") spin on z at angle degrees a second; everything else swings on y.
	if(isDart && ! is11){
		tmp=transform.localEulerAngles;
		tmp.z+=Time.deltaTime*angle;
		transform.localEulerAngles=tmp;
	}else{
		tmp=transform.localEulerAngles;
		float value=Time.deltaTime*10;
		if(left){
			tmp.y+=value;
		}else{
			tmp.y-=value;
		}
		sum+=value;
		// At 10 degrees a second the swing reverses every 6 seconds, sweeping 0 to 60 and back.
		if(sum>=60){
			sum=0;
			left=!left;
		}
		transform.localEulerAngles=tmp;
		}
	}
}
