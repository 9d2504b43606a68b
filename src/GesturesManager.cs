/*
 * Turns finger-0 gestures into throws for the current Game, according to Game.operMode. In Throw
 * mode, finger down places the dart, a drag moves it, an upward swipe marks it swiped, and finger
 * up either slides it or cancels. In SightStar mode, finger down shows the star, a drag moves the
 * star and hand, and finger up projects the star onto target's depth with random spread and
 * shoots. Init must run before any gesture, and the fingerDown, draged and swiped flags carry
 * state from one event to the next.
 */
using UnityEngine;
using System;

public class GesturesManager : MonoBehaviour {
	public Camera uiCamera;
	public GameObject sightStarObject;
	DartsManager dartsManager;
	private Vector3 targetPos;
	public GameObject starF;
	Game game;
	public const float StarRadius = 0.1f;
	bool swiped = false;
    bool draged = false;



	bool fingerDown = false;

	float scaleRatio = 0.22916666f;
	
	void Awake()
	{
	}
	// Use this for initialization
	void Start () {
	}

	public void Init(Game game)
	{
		this.game = game;
		dartsManager = game.GetDartManager();
        GameObject target = game.GetTargetObject();
		targetPos = target.transform.position;
	}


	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// A press can start a throw only off the UI, when the game allows it, with finger 0, and when
	/// no dart is in flight.
	/// </summary>
	bool AllowNewLeg( int fingerIndex, Vector2 vector2)
	{
		if (game == null) {
			return false;
		}
        return !HitUI( vector2) && game.AllowNewThrow() && fingerIndex == 0 && !dartsManager.IsThrowing();
	}

	

	bool HitUI( Vector2 vetor2 )
	{
		Ray ray = uiCamera.ScreenPointToRay(vetor2);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit)) {
			// A collider on layer 8 counts as a UI hit.
			if (hit.collider.gameObject.layer == 8) {
				return true;
			}
		}
		return false;
	}

	void OnFingerDown(FingerDownEvent e)
	{
		if (e.Finger.Index != 0)
			return;
        // The flags are cleared on each press, so a press that is rejected leaves fingerDown false
        // and the drag, swipe and release that follow are ignored.
        fingerDown = draged = swiped = false;

        if (!this.AllowNewLeg(e.Finger.Index, e.Position))
            return;

		
		if (Game.operMode == Game.OperMode.Throw) {
            dartsManager.UpdateDartPos(e.Position, true);
            game.Pressed();
        } else if (!dartsManager.IsThrowing()) {
			
			starF.SetActiveRecursively(true) ;
			UpdateStarPos(e.Position);
			game.Pressed();
		}

		fingerDown = true;
	}

 


    void OnDrag(DragGesture gesture)
    {
        FingerGestures.Finger finger = gesture.Fingers[0];
        if (finger.Index != 0)
        {
            return;
        }
        if (!fingerDown)
        {
            return;
        }

        ContinuousGesturePhase phase = gesture.Phase;

        if (phase == ContinuousGesturePhase.Started && finger.Index == 0)
        {
            draged = true;
        }
        else if (finger.Index == 0 && phase == ContinuousGesturePhase.Updated)
        {


            if (Game.operMode == Game.OperMode.Throw)
            {
                dartsManager.UpdateDartPos(gesture.Position, false);
            }
            else
            {
                UpdateStarPos(gesture.Position);
            }
        }
        else
        {
        }
    }

	void OnSwipe(SwipeGesture gesture)
    {

        FingerGestures.Finger finger = gesture.Fingers[0];
        if (finger.Index != 0)
        {
            return;
        }


        // A swipe counts only after a drag has started.
        if (!draged)
            return;
		if (Game.operMode == Game.OperMode.Throw) {
			// Any swipe direction other than Up, UpperLeft or UpperRight cancels the throw.
			if (gesture.Direction == FingerGestures.SwipeDirection.Up  
			    ||gesture.Direction == FingerGestures.SwipeDirection.UpperRight
			    ||gesture.Direction == FingerGestures.SwipeDirection.UpperLeft){
				//ok
			}else{
				dartsManager.CancelThorw();
				draged = false;
				return;
			}
		}

		if (Game.operMode == Game.OperMode.Throw) {
			swiped = true;
		}
    }

     
    void OnFingerUp(FingerUpEvent e)
    {
        
		if (e.Finger.Index != 0)
		{
			return;
		}
		// A rejected press ends here: the flags are cleared and nothing is thrown.
		if (!fingerDown)
		{
			fingerDown = false;
            draged = false;
            swiped = false;
			return;
		}
		
		if (Game.operMode == Game.OperMode.Throw) { 
			// In Throw mode, releasing without an upward swipe cancels the throw.
			if (!swiped) {
				dartsManager.CancelThorw();
                if (TutorailGame.Instance != null)
                  TutorailGame.Instance.PressUp(false);
            } else {
				dartsManager.PlayerSlideDart();
                game.PressUp(true);
            }
		} else if( Game.operMode == Game.OperMode.SightStar) {
			starF.SetActiveRecursively(false);
			Vector3 screenPos = Camera.main.transform.position;
			Vector3 starPos = starF.transform.position ;

			// Similar triangles: ratio = (target z - camera z)/(star z - camera z). With the
			// camera at z 0, the star at z 0.5 and the target at z 2, the ratio is 4, so a star at
			// x 0.1 lands at x 0.4 before the random spread of up to half the sight width.
			float LenghtOfTargetZ =  targetPos.z - screenPos.z ;
			float ratio = LenghtOfTargetZ/(starPos.z - screenPos.z) ;
			Vector3 finalPos =  screenPos + new Vector3(ratio*(starPos.x - screenPos.x),ratio *(starPos.y - screenPos.y),LenghtOfTargetZ);
			float offset  = 0.5f* sightStarObject.renderer.bounds.size.x;
			finalPos.x += UnityEngine.Random.Range(-offset, offset);
			finalPos.y += UnityEngine.Random.Range(-offset, offset);
            dartsManager.ShootADart(finalPos, false);

            if (TutorailGame.Instance != null)
                TutorailGame.Instance.PressUp(true);
        }
    }


	
	void UpdateStarPos( Vector2 vector2)
	{

		float offset = 0.03f;
		// Stage levels whose LevelIndex%10 is 4 (4, 14, 24 and so on) pull the point back by 0.06
		// instead of 0.03.
		if (game is StageGame) {
			if (StageGame.LevelIndex%10 == 4) {
				offset = 0.06f;
			}
		}
		Vector3 vector3 = GetPosFromRay(vector2, offset);
		dartsManager.MoveHand(vector3);

		// The hand goes to the ray point and the star sits StarRadius above it; the release
		// projection uses this raised star position.
		vector3.y += StarRadius;
		starF.transform.position = vector3;
	}

	/// <summary>
	/// Intersects the screen ray with the plane z = targetPos.z, then pulls the point back by
	/// offset along the ray. If the camera is already at that z, rayLength stays 0 and the point is
	/// only offset from the camera.
	/// </summary>
	public Vector3 GetPosFromRay( Vector2 vector2, float offset=0)
	{

		Vector3 screenPos = Camera.main.transform.position;
		Ray ray = Camera.main.ScreenPointToRay(vector2);

		Vector3 direction = ray.direction;
		float rayLength = targetPos.z - screenPos.z;
		if (rayLength != 0) {
			// With the camera at z -2, the target at z 0 and direction.z 0.5, the ray length is 4.
			rayLength /= direction.z;
		}
		Vector3 vector3 ;
		vector3.z = targetPos.z- direction.z*offset;
        vector3.x = rayLength * direction.x + screenPos.x - direction.x * offset;
        vector3.y = rayLength * direction.y + screenPos.y - direction.y * offset;
		return vector3;
	}
}
