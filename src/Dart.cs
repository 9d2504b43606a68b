/*
 * Moves one dart through its life: held in front of the camera while aiming, flown along an arc to
 * a goal, stuck to whatever a camera ray finds there, then recycled. Dragging places and tilts the
 * dart from a screen point. Fly starts the FlyAction coroutine, which animates the arc, raycasts
 * from the camera through the landing point, reports the hit to the Game and may schedule a
 * delayed Hide. Hide parks the dart behind the camera and clears its parent, which is how IsIdle
 * and the pool tell a free dart from one stuck in something. InitConifg must run before Fly or
 * Dragging, since both read the config it sets.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using jalriNor.Excel;
using jalriNor.Unity;

public class Dart : MonoBehaviour
{
    private Game game;

    private GameObject projectors;	//the shadowmanger
    /// <summary>
    /// Single-layer bit masks built in Start; FlyAction raycasts against them one at a time in a
    /// fixed priority.
    /// </summary>
    private int obstLayerMask = 0;
    private int boardLayerMask = 0;
    private int boardOtherLayerMask = 0;
    private int defaultLayerMask = 0;

    public float UpAngle = 30f;				// Up angle by default(without drag)
    private Vector3 initRotation;//do recover after reusing
    private Vector3 initScale;
    public float flyDuration = 0.4f;			// move time total.
    /// <summary>
    /// Spin over one flight: degrees of roll for self-rotating darts (Awake sets 150 to 209 with
    /// totalRatation 180), or radians turned by the center child otherwise (InitConifg sets 2π).
    /// </summary>
    private float flyRotation;
    public bool isThrowing = false;
    public bool isAutoHide = false;             //for story mode, after dart hit or fail, it will hidden automatcally
    public float dartFrontOfCamera = 0.1f;       // distance between camera and dart ,while dragging
    public float peekXPercent = 0.5f;			// the percent of x-axis move when dart peek the highest point
    public float overHead = 0.05f;				// distance between the dart and his highest point
    public GameObject trialObj;

    public float aiTimeGap = 0.8f;				// while player is dragging 

    public int totalRatation = 180;				// how much time dart spins 
    public float autoHideDelay = 1f;			// wait x seconds to recycle dart automatically
    public float shakeDuration = 0.1f;			// Darts shook while hit the board
    public float shakeStrenth = 5f;
    public int shakeTimes = 2;
    public GameObject hitParticle;

    private DartsShop config;
    /// <summary>
    /// True when character 5 of the config id is '0'; such darts roll the whole transform, the
    /// others spin the "center" child.
    /// </summary>
    private bool isSelfRotateZ = false;
    private GameObject center;

    private static float DartFrontOfCamera;
    private static float DartUpFinger;
    private float dartUpFinger = 0.010f;
    /// <summary>
    /// Set by SnookLastHit to skip the automatic hide after the next hit; Hide clears it.
    /// </summary>
    private bool isSnookLast = false;
    void Awake()
    {
        // The first of QuickGame, StageGame or TutorailGame found on GlobalControl becomes the
        // game that receives hit reports.
        var game_obj = GameObject.Find("GlobalControl");
        game = game_obj.GetComponent<QuickGame>();
        if (game == null)
            game = game_obj.GetComponent<StageGame>();
		if (game == null)
			game = game_obj.GetComponent<TutorailGame>();

        // Captured before any drag or flight so Hide, Fly and Dragging can restore them.
        initRotation = transform.localEulerAngles;
        initScale = transform.localScale;
		flyRotation = totalRatation + Random.Range(-30, 30);  // let dart random about it spin
		if(!Game.IsSmallScreen() && Game.operMode != Game.OperMode.SightStar)
		    gameObject.AddComponent<StaticOccluderController>();
    }

    public void InitConifg(DartsShop config)
    {
        this.config = config;

        // Needs an id of at least six characters. For the id "Dart_01", index 5 is '0', so that
        // dart rolls itself.
        isSelfRotateZ = config.id.ToCharArray()[5] == '0';
        if (!isSelfRotateZ)
        {
            var cTrans = transform.FindChild("center");
            if (cTrans != null)
                center = cTrans.gameObject;
            // RotateAroundLocal takes radians, so the center child turns about one full circle per
            // flight.
            flyRotation = Mathf.PI * 2;
        }

        if (trialObj != null)
            trialObj.SetActiveRecursively(false);

        if (hitParticle != null)
            hitParticle.SetActiveRecursively(false);
    }

    void Start()
    {
        DartFrontOfCamera = dartFrontOfCamera;
        DartUpFinger = dartUpFinger;

        obstLayerMask = 1 << LayerMask.NameToLayer("Obstacle");
        boardLayerMask = 1 << LayerMask.NameToLayer("Board");
        boardOtherLayerMask = 1 << LayerMask.NameToLayer("BoardOther");
		defaultLayerMask = 1 << LayerMask.NameToLayer ("Default");

		if (projectors == null && !Game.IsSmallScreen()) {
			projectors = GameObject.Find ("Projectors");
		}
    }

    void Update()
    {

    }

    public void Hide()
    {
        //Hide behind, and reset rotation. must do reseting ,or gameObject wont be found
        var cam = Camera.main.transform.position;
        var pos = transform.position;
        pos.z = cam.z - 10f;
        transform.position = pos;
        transform.localEulerAngles = initRotation;
        // Clearing the parent is what marks the dart as free for IsIdle and
        // DartsManager.EquipNewDart.
        transform.parent = null;
        if (!gameObject.active)
            gameObject.SetActiveRecursively(true);

        if (hitParticle != null)
            hitParticle.SetActiveRecursively(false);

        if (trialObj != null)
            trialObj.SetActiveRecursively(false);

        isThrowing = false;
        isSnookLast = false;
        // Cancels a running FlyAction or a pending AutoHide or HitObstacleHide, so a recycled dart
        // is not moved or hidden again later.
        StopAllCoroutines();

	    if (projectors != null) {
		    projectors.GetComponent<ShadowManager> ().StopShadowDart (gameObject);
	    }
    }

    /// <summary>
    /// isDragging means the dart is already posed by Dragging, so its rotation is kept. An AI throw
    /// with isDragging is first posed from the goal and then waits aiTimeGap before leaving.
    /// </summary>
    public void Fly(Vector3 goalPos, bool isDragging, bool isAi)	// do this after all initialization are done
    {
	    if (projectors != null) {
		    projectors.GetComponent<ShadowManager> ().ShadowADart (gameObject, goalPos);
	    }

        isThrowing = true;
        transform.parent = null;

        //recover to default during aim process
        transform.localScale = initScale;
        if (!isDragging)
        {
            transform.localEulerAngles = initRotation;
            if (!isSelfRotateZ)
                center.transform.localEulerAngles = Vector3.zero;
        }
       
        if (isDragging && isAi)
        {
            if (!gameObject.active)
                gameObject.SetActiveRecursively(true);
            SetDartPosFromGoal(goalPos);
        }

        // Restarting replaces any flight still running on this dart.
        StopAllCoroutines();
        StartCoroutine(FlyAction(goalPos, isAi && isDragging));
    }

    IEnumerator FlyAction(Vector3 goalPos, bool isWait)
    {
        if (isWait)
            yield return new WaitForSeconds(aiTimeGap);

        if (trialObj != null)
			trialObj.SetActiveRecursively(true);
        SoundManager.Instance.PlayEffect("fx_shoot", false);

        Vector3 startPos = transform.position;
        Vector3 lastPos = startPos;
        Vector3 camPos = Camera.main.transform.position;

        float H = overHead;  // Use H to denote the length of the highest point Y from start Z.
        float timer = 0f;
        Vector3 tmp = Vector3.zero;
        bool high = false;
        Vector3 dis = goalPos - startPos;
        // Each frame, x, y and z move linearly along dis and an extra height is added. Before
        // peekXPercent the height rises as H·r·(2−r), reaching H with zero slope at the peak;
        // after it, it falls linearly to 0 at the end. With H 0.05 and peak 0.5: percent 0.25
        // gives r 0.5 and y 0.0375; percent 0.75 gives 0.05·0.25/0.5 = 0.025.
        while (timer <= flyDuration)
        {
            float percent = timer / flyDuration; // a lerp
            tmp = dis * percent;  // caculate the different on X and Z

            float y;
            if (percent < peekXPercent)
            {  // caculate y value when Y is between start point and the highest point. the |-2-x-| func
                float ratio = percent / peekXPercent;
                y = H * ratio * (2 - ratio);
            }
            else
            {  // caculate y on another peek
                if (!high) { high = true; }
                y = H * (1 - percent) / (1 - peekXPercent);
            }
            tmp.y += y;
            transform.position = startPos + tmp;

            // rotate around Z
            if (isSelfRotateZ)
            {
                // Points the dart along this frame's motion, from lastPos through the new
                // position, then sets the roll to the share of flyRotation done so far.
                transform.LookAt(transform.position + transform.position - lastPos);
                tmp = transform.localEulerAngles;
                tmp.z = flyRotation * percent;
                transform.localEulerAngles = tmp;
            }
            else
            {
                // Per-frame slice, so the slices add up to about flyRotation over flyDuration.
                float angle = Time.deltaTime * flyRotation / flyDuration;
                center.transform.RotateAroundLocal(Vector3.right, angle);
            }
            lastPos = transform.position;

            yield return null;
            // The timer advances after the yield, so the last animated frame may stop short of
            // percent 1; the snap below lands the dart exactly.
            timer += Time.deltaTime;
        }
        
        Vector3 deeper = startPos + dis;
        // Pushing 0.005 further along z seats the tip into the surface it lands on.
        deeper.z += 0.005f;
        transform.position = deeper;

        if (!isSelfRotateZ)
        {
            // Integer Random.Range, so the dart ends pitched 10 to 24 degrees nose-up.
            float offset = Random.Range(10, 25);
            transform.localEulerAngles = new Vector3(-offset, initRotation.y, initRotation.z);
            center.transform.localEulerAngles = Vector3.zero;
        }

        isThrowing = false;
        //find trans
        var direction = transform.position - camPos;
        float distance = 100;
        Transform trans = null;

        bool hitObstacle = false;
        bool hitBoard = false;
        bool hitDefault = false;

        RaycastHit hit;          
        if (Physics.Raycast(camPos, direction, out hit, distance, obstLayerMask))
        {
            hitObstacle = true;
            trans = hit.transform;
        }
        else if (Physics.Raycast(camPos, direction, out hit, distance, boardLayerMask))
        {
            hitBoard = true;
            trans = hit.transform;
        }
        else if (Physics.Raycast(camPos, direction, out hit, distance, boardOtherLayerMask))
            trans = hit.transform;
        else if (Physics.Raycast(camPos, direction, out hit, distance, defaultLayerMask))
        {
            hitDefault = true;
            trans = hit.transform;
        }

        if (trans == null)
        {
			// A miss is reported with a null target; the code below still lights the particle and
			// may schedule a hide.
			game.HitSomething(null, gameObject);
        }
        else
        {
            //if hit on balloon
            if (trans.gameObject.tag != "Balloon")
                transform.parent = trans;
            else
            {
                //play burst effect and dart will be reused
                SoundManager.Instance.PlayEffect("fx_balloon", false);
                Hide();
            }

            game.HitSomething(trans.gameObject, gameObject);
            // A burst balloon has recycled the dart through Hide: no particle, hide timer or shake.
            if (trans.gameObject.tag == "Balloon")
                yield break;
        }

        if (trialObj != null)
            trialObj.SetActiveRecursively(false);

        if (hitParticle != null)
            hitParticle.SetActiveRecursively(true);

        //F4, hp is negtive, dart will be recycild immediatly
        if (!hitBoard && game is StageGame)
            StartCoroutine("HitObstacleHide");
        else if (isAutoHide && !isSnookLast)
            StartCoroutine("AutoHide");

        //shaking
        tmp = transform.localEulerAngles.normalized;
        // The shake axis follows the normalized Euler angles, scaled by shakeStrenth degrees.
        transform.DOShakeRotation(shakeDuration, tmp * shakeStrenth, shakeTimes, 0f, false);

        SoundManager.Instance.PlayEffect("fx_darts", false);

		// A default-layer hit is slid along the camera ray onto the z plane of the hit object.
		// Example: camera z −10, dart z 0, object z 1 gives k = 11/10, so the x and y offsets from
		// the camera grow by 1.1.
		if (hitDefault)
		{
			var wPos = gameObject.transform.position;
			float k = (trans.position.z - camPos.z) / (wPos.z - camPos.z);
			tmp.z = trans.position.z;
			tmp.x = camPos.x + k * (wPos.x - camPos.x);
			tmp.y = camPos.y + k * (wPos.y - camPos.y);
			gameObject.transform.position = tmp;
		}
    }

    public void SnookLastHit()
    {
        // Lasts until the next Hide.
        isSnookLast = true;
    }

    IEnumerator HitObstacleHide()
    {
        // Quarter delay used for StageGame results that are not on the board.
        yield return new WaitForSeconds(autoHideDelay / 4);
        Hide();

    }

    IEnumerator AutoHide()
    {
        yield return new WaitForSeconds(autoHideDelay);
        Hide();
    }

    void SetDartPosFromGoal(Vector3 goalPos)
    {
        // Lowers the goal by 0.1 and poses the dart as a first drag at that goal's screen point,
        // in the same held pose Dragging gives.
        goalPos.y -= 0.1f;
        Dragging(Camera.main.WorldToScreenPoint(goalPos), true);
    }

    //after many tests, i stop trying unify them. this will do the trick
    public void Dragging(Vector2 vector2, bool isFisrtDrag)
    {
        Ray ray = Camera.main.ScreenPointToRay(vector2);
        // The aim point is 5 units down the pick ray; the dart sits dartFrontOfCamera units down
        // it, raised by dartUpFinger.
        Vector3 aim = ray.GetPoint(5);

        float depth = dartFrontOfCamera;
        Vector3 point = ray.GetPoint(depth);

        point.y += dartUpFinger;
        if (!gameObject.active)
            gameObject.SetActiveRecursively(true);
        transform.parent = null;
        transform.position = point;

        if (isFisrtDrag)
        {
            transform.localScale = initScale;   //now ,cause AI to flyckering because of this
            transform.localEulerAngles = initRotation;

            //set child layer to willbe board or dartWall
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                gameObject.transform.GetChild(i).gameObject.layer = gameObject.layer;
            }
        }
        // Points at the aim, then pitches the nose up: ids with '1' at index 5 use a fixed 20
        // degrees up and 10 degrees of yaw instead of UpAngle.
        transform.LookAt(aim);

        var eularAngle = transform.localEulerAngles;
        if (config.id.ToCharArray()[5] == '1')
        {
            eularAngle.y -= 10;
            eularAngle.x -= 20;
        }
        else
        {
            eularAngle.x -= UpAngle;
        }

        transform.localEulerAngles = eularAngle;
    }

    internal DartsShop GetConfig()
    {
        return config;
    }

    internal void StopHide()
    {
        StopAllCoroutines();
    }

    internal bool IsIdle()
    {
        // Free only when not flying and not stuck to anything; Hide clears the parent.
        return !isThrowing && transform.parent == null;
    }

    internal void PlayerSlide()
    {
        var cPos = transform.position;
        var camPos = Camera.main.transform.position;

        var targetPos = game.GetTargetObject().transform.position;

        // Projects the held dart along the camera ray onto the target's z plane; x is the ratio of
        // depths, as in the default-layer correction in FlyAction.
        var x = (targetPos.z - camPos.z) / (cPos.z - camPos.z);

        var goalPos = new Vector3();
        goalPos.z = targetPos.z;
        goalPos.x = camPos.x + x * (cPos.x - camPos.x);
        goalPos.y = camPos.y + x * (cPos.y - camPos.y);

		// Spread grows with the config: stable 5 gives ±0.05 in x, and accracy does the same in y.
		// Fly with isDragging true keeps the held pose and, as isAi is false, starts at once.
		goalPos.x += Random.RandomRange(-config.stable * 0.01f, config.stable * 0.01f);
		goalPos.y += Random.RandomRange(-config.accracy * 0.01f, config.accracy * 0.01f);

        Fly(goalPos, true, false);
    }
}
