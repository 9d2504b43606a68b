/*
 * Animates the throwing hand and gives it a dart. Reset takes the next dart from the DartsManager
 * on "GlobalControl", parents it under box with a pose that depends on the dart model, and returns
 * to idle. ThrowDart stores the goal and plays the throw, and DartOutHand then makes the dart fly
 * toward that goal. IsThrowing is true from ThrowDart until DartOutHand, Reset or a switch to
 * Idle.
 */
using UnityEngine;

public class Hand : MonoBehaviour {

	
	enum HandState{
		Idle,
		Aim,
		Throw
	}


 
    public GameObject box;

	GameObject globalControl;
	GameObject dart;
	Vector3 goalPos;
	DartsManager dartManager;
	HandState state;
	Vector3 initPos;

	GameObject grandparent;
	bool throwing = false;

	void Awake()
	{
		// An object named "GlobalControl" with a DartsManager must exist before Awake runs.
		globalControl = GameObject.Find("GlobalControl");
		dartManager = globalControl.GetComponent<DartsManager>();
		state = HandState.Idle;
		initPos = transform.position;
		// It may stay null when the hand has no grandparent; the highlight refresh in Reset is
		// then skipped.
		if (transform.parent != null && transform.parent.parent != null) {
			grandparent = transform.parent.parent.gameObject;
			}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void  Reset()
	{
		StopAllCoroutines();
		throwing = false;
		SetState(HandState.Idle);
		GameObject dart = dartManager.GetNextDart();
        Dart dt = dart.GetComponent<Dart>();
        
		// The dart may have been deactivated earlier, so it is switched back on before being
		// posed.
		if(!dart.active )
			dart.SetActiveRecursively(true);
        dt.StopAllCoroutines();

        jalriNor.Excel.DartsShop ds = dt.GetConfig();
		dart.transform.parent = box.transform;
		// Scale and offsets are in box's local space; Dart_10 to Dart_12 have their own poses and
		// every other id uses the default pose.
		dart.transform.localScale = new Vector3(160,160,160);
		// The grandparent's HighlightableObject rebuilds its material list after the dart is
		// re-parented under box.
		if (grandparent != null) {
			if (grandparent.GetComponent<HighlightableObject>() != null) {
				grandparent.GetComponent<HighlightableObject>().ReinitMaterials();
			}
		}

        switch (ds.id)
        {
            case "Dart_10":
                dart.transform.localPosition = new Vector3(0, -3.17f, 0);
                dart.transform.localEulerAngles =new Vector3(90,300,0);
                break;
            case "Dart_11":
                dart.transform.localPosition = new Vector3(1.454369f,-3.759732f,-1.345553f);
                dart.transform.localEulerAngles = new Vector3(90, 303, 0);
                break;

            case "Dart_12":
                dart.transform.localPosition = new Vector3(0.2794514f, -3.433065f, -0.1613312f);
                dart.transform.localEulerAngles = new Vector3(90, 300, 0);
                break;
            default:
                dart.transform.localPosition = new Vector3(0, -8, 0);
                dart.transform.localEulerAngles = new Vector3(90, 325, 0);
                break;
        }
		this.dart = dart;
	}

	/// <summary>
	/// The aim animation starts only on entering the Aim state, so calling this again does not
	/// restart it.
	/// </summary>
	public void Aim()
	{
		if(state != HandState.Aim)
			SetState(HandState.Aim);
	}

	public void ThrowDart( Vector3 goalPos, bool isAi)
	{
		throwing = true;
		SetState(HandState.Throw);
		this.goalPos = goalPos;
	
	}


	/// <summary>
	/// Uses the goal from the last ThrowDart and the dart from the last Reset.
	/// </summary>
	public void DartOutHand()
	{
        
		throwing = false;
        if (!dart.active)
            dart.SetActiveRecursively(true);
        if (dart != null)
        {
            dart.GetComponent<Dart>().Fly(goalPos, false, false);
        }
    }

	/// <summary>
	/// Idle cross-fades and also clears throwing; Aim and Throw start their clips at once.
	/// </summary>
	void SetState(HandState state)
	{
		this.state = state;
		switch( state)
		{
			case HandState.Idle:
				animation.CrossFade("idle");
				throwing = false;
				break;
			case HandState.Aim:
				animation.Play("aim");
				break;
			case HandState.Throw:
				animation.Play("throw");
				break;
		}
	}

	public bool IsThrowing()
	{
		return throwing;
	
	}

    public void ShakeHand()
    {
    }
}
