/*
 * Owns two pools of six darts, one built from the player's current dart prefab and one from the
 * opponent's, plus the optional hand that carries throws in hand-based modes. Awake builds the
 * pools and picks a first dart; Init binds a Game, hides and deactivates every dart, then
 * reactivates them one frame later. The single dart field is the dart the next drag, slide or
 * throw acts on, and EquipNewDart rotates it through a pool, skipping darts still stuck in
 * something. Throws go straight to Dart.Fly in Throw mode and through the Hand otherwise. A dart
 * counts as free by having no parent, the same rule Dart.IsIdle uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor;
using jalriNor.Unity;
using jalriNor.Cs;
using jalriNor.Excel;

public class DartMessage
{
    
}
public class DartsManager : MonoBehaviour
{
    private const int MAX_DARTS = 6;

    private Game game;
    private GameObject hand;//maybe move somewhere else
    private GameObject handPosFather;
    private GameObject dartBox;
    public GameObject starF;
    public float aiTimeGap = 0.5f;
    public float handFrontOfCam = 0.3f;

    private int throwCounter = 0;
    private Vector3 targetPos;
    private int handLayer;

    /// <summary>
    /// Player pool (list 0) and opponent pool (list 1), filled once in Awake and reused through
    /// Hide.
    /// </summary>
    private List<GameObject> dartList0;
    private List<GameObject> dartList1;
    /// <summary>
    /// The dart that the next drag, slide or shot applies to, set by EquipNewDart for either side.
    /// </summary>
    private GameObject dart;
    public static DartsManager Instance;
    private int boardLayer;
    /// <summary>
    /// Round-robin cursors into each pool, kept between EquipNewDart calls.
    /// </summary>
    private int index0 = 0;
    private int index1 = 0;
    public static string oppDartId = "Dart_01";
    void Awake()
    {
        Instance = this;

        DartsShop dartCfg0 = null, dartCfg1 = null;
        string itemId = GameContext.Instance.currentdart;

        dartList0 = new List<GameObject>();
        dartList1 = new List<GameObject>();

        ConfigData.Instance.GetDartShopMap().TryGetValue(itemId, out dartCfg0);
        ConfigData.Instance.GetDartShopMap().TryGetValue(oppDartId, out dartCfg1);

        handLayer = LayerMask.NameToLayer("Hand");
        // The hand exists only in SightStar mode or while the tutorial is unfinished; elsewhere
        // hand stays null, and HideHand, ResetHand, RestAll and IsThrowing skip it.
        if (Game.operMode == Game.OperMode.SightStar || !GameContext.Instance.tutorial_over)
        {

            handPosFather = Resources.Load("Prefabs/Hand") as GameObject;
            handPosFather = Instantiate(handPosFather) as GameObject;

            hand = GameObject.Find("hand");
            dartBox = hand.GetComponent<Hand>().box;
            hand.SetActiveRecursively(false);
        }

        var initDart = Resources.Load("Prefabs/" + itemId) as GameObject;
        var aiInitDart = Resources.Load("Prefabs/" + oppDartId) as GameObject;
        var mobileShader = Shader.Find("Mobile/Diffuse");
        // j 0 builds the player pool from the current dart and j 1 the opponent pool; names read
        // Dart_pool_slot, such as Dart_1_3.
        for (int j = 0; j < 2; j++)
        {
            for (int i = 0; i < MAX_DARTS; i++)
            {
                var tmp = Instantiate(j == 0 ? initDart : aiInitDart) as GameObject;
                var bodyTrans = tmp.transform.FindChild("body");

                if (Game.IsSmallScreen() && bodyTrans != null)
                {
                    var bodyObj = bodyTrans.gameObject;
                    bodyObj.renderer.material.shader = mobileShader;
                }
                tmp.name = "Dart_" + j + "_" + i;
                if (j == 0)
                {
                    tmp.GetComponent<Dart>().InitConifg(dartCfg0);
                    dartList0.Add(tmp);
                }
                else
                {
                    tmp.GetComponent<Dart>().InitConifg(dartCfg1);
                    dartList1.Add(tmp);
                }

            }
        }
        EquipNewDart(true);
    }

    void Start()
    {
        boardLayer = LayerMask.NameToLayer("Board");
    }

    public void Init(Game game)
    {
        this.game = game;
        // && binds tighter, so this means StageGame, or a QuickGame that is a snooker game; only
        // player darts get auto-hide.
        if (game is StageGame || game is QuickGame && ((QuickGame)game).IsSnookerGame())
        {
            for (int i = 0; i < dartList0.Count; i++)
            {
                dartList0[i].GetComponent<Dart>().isAutoHide = true;
            }
        }
       
        targetPos = game.GetTargetObject().transform.position;
        // Stops a pending AiShoot or next-frame activation left from an earlier round.
        StopAllCoroutines();//for stage game

        if (hand != null)
            hand.SetActiveRecursively(false);

        // Hide reactivates a dart, so deactivation follows it; ActivateDartsNextFrame turns all
        // darts back on one frame later.
        for (int i = 0; i < dartList0.Count; i++)
        {
            dartList0[i].GetComponent<Dart>().Hide();
            dartList0[i].SetActiveRecursively(false);
        }
        //敌方darts
        for (int j = 0; j < dartList1.Count; j++)
        {
            dartList1[j].GetComponent<Dart>().Hide();
            dartList1[j].SetActiveRecursively(false);
        }

        StartCoroutine(ActivateDartsNextFrame());
        // Restarts selection from the player pool's cursor.
        EquipNewDart(true);
    }

    IEnumerator ActivateDartsNextFrame()
    {
        yield return 0;

        for (int i = 0; i < dartList0.Count; i++)
        {
            dartList0[i].SetActiveRecursively(true);
        }

        for (int i = 0; i < dartList1.Count; i++)
        {
            dartList1[i].SetActiveRecursively(true);
        }
        if (hand != null)
        {
            hand.SetActiveRecursively(true);
            // The hand is shown with its dart box hidden, and its holder parked at (100,0,0) until
            // MoveHand places it.
            dartBox.active = false;
            hand.GetComponent<Hand>().Reset();

            handPosFather.transform.position = new Vector3(100, 0, 0);
        }
    }

    public void HideHand()
    {
        if (hand != null)
        {
            hand.GetComponent<Hand>().Reset();
            handPosFather.transform.position = new Vector3(100, 0, 0);
        }
    }

    public void ResetHand()
    {
        if (hand == null)
        {
            return;
        }
        else if (!hand.active)
        {
            hand.SetActiveRecursively(true);
            dartBox.active = false;
        }
        hand.GetComponent<Hand>().Reset();
    }

    public void MoveHand(Vector3 goalPos)
    {
        // Goals above the target keep only half of their excess height, capped at 0.15: with
        // target y 0, a goal at 0.2 becomes 0.1 and one at 0.4 becomes 0.15.
        if (goalPos.y > targetPos.y)
        {
            goalPos.y = targetPos.y + (goalPos.y - targetPos.y) / 2;//that height wont top 0.25f or could be too high
            if (goalPos.y > targetPos.y + 0.15f)
                goalPos.y = targetPos.y + 0.15f;
        }
        hand.GetComponent<Hand>().Aim();

        // The holder goes handFrontOfCam of the way from camera to goal (at 0.3 it sits 30%
        // along), then faces the goal.
        var goalV = goalPos - Camera.main.transform.position;
        goalV *= handFrontOfCam;  //value test by trial account
        var posV = (Camera.main.transform.position + goalV);

        handPosFather.transform.position = posV;
        handPosFather.transform.LookAt(goalPos);//this a trick to avoid movement of hand
        return;

    }

    void Update()
    {

    }

    public void RestAll()
    {
        // Returns every dart, stuck or not, to the free state.
        if (hand != null)
        {
            hand.GetComponent<Hand>().Reset();
        }
        for (int i = 0; i < dartList0.Count; i++)
        {
            dartList0[i].GetComponent<Dart>().Hide();
        }
        for (int i = 0; i < dartList1.Count; i++)
        {
            dartList1[i].GetComponent<Dart>().Hide();
        }
    }

    public void ClearDartsOnBoard()//story mode only
    {
        for (int i = 0; i < dartList0.Count; i++)
        {
            // Darts whose parent is on the Hand layer are still held and are kept; all others,
            // free or stuck, are hidden.
            if (dartList0[i].transform.parent == null ||
                dartList0[i].transform.parent.gameObject.layer != handLayer)
                dartList0[i].GetComponent<Dart>().Hide();

        }
        for (int i = 0; i < dartList1.Count; i++)
        {
            if (dartList1[i].transform.parent == null ||
                dartList1[i].transform.parent.gameObject.layer != handLayer)
                dartList1[i].GetComponent<Dart>().Hide();

        }
    }

    public void UpdateDartPos(Vector2 vector2, bool isFisrtDrag)
    {
        if (dart != null)
            dart.GetComponent<Dart>().Dragging(vector2, isFisrtDrag);
    }

    public void CancelThorw()//No Use any more
    {
        if (dart != null)
            dart.GetComponent<Dart>().Hide();
    }

    public GameObject GetNextDart()
    {
        return dart;
    }

    public bool IsThrowing()
    {
        // True while any dart in either pool is flying, or while an active hand reports a throw.
        for (int i = 0; i < dartList0.Count; i++)
        {
            var script = dartList0[i].GetComponent<Dart>();
            if (script.isThrowing)
                return true;
        }

        for (int i = 0; i < dartList1.Count; i++)
        {
            var script = dartList1[i].GetComponent<Dart>();
            if (script.isThrowing)
                return true;
        }

        return hand != null && hand.active ? hand.GetComponent<Hand>().IsThrowing() : false;
    }

    public void ShootDartWithResult(GameObject obj, bool isfirst = false)
    {
        StartCoroutine(AiShoot(obj, isfirst));
    }

    IEnumerator AiShoot(GameObject obj, bool isfirst)
    {
        // The first story shot waits 2.5 seconds, later ones aiTimeGap.
        yield return new WaitForSeconds(isfirst ? 2.5f : aiTimeGap);//for first dart of story mode

        // Aims at the centre of the collider's bounds moved onto the target's z plane, then
        // deviates it. The cast needs game to be a QuickGame, or it throws InvalidCastException.
        Vector3 goal = obj.collider.bounds.center;
        goal.z = targetPos.z;

        ShootADart(AIThrow.GetdeviatedPoint((QuickGame)game, goal), true);
    }

    public void PlayerSlideDart()
    {
        dart.GetComponent<Dart>().PlayerSlide();
    }

    public void ShootADart(Vector3 goalPos, bool isAi)
    {
        // Throw mode has no hand and launches the dart directly. Every other mode goes through the
        // hand, which must exist. The aim is lowered by half the star's width.
        if (Game.operMode == Game.OperMode.Throw)
        {
            dart.GetComponent<Dart>().Fly(goalPos, true, isAi);
        }
        else
        {
            float starSize = starF.renderer.bounds.size.x * 0.5f;
            MoveHand(goalPos - new Vector3(0, starSize, 0));
            hand.GetComponent<Hand>().ThrowDart(goalPos, isAi);
        }
    }

    public void EquipNewDart(bool isMy) // I think we unify them. 
    {
        // Examines at most one full lap of the pool, starting at the cursor, and takes the first
        // dart with no parent. The cursor moves past each examined dart, so the next call begins
        // after the chosen one. Example with 6 darts, cursor 4, and darts 4 and 5 stuck: it checks
        // 4, 5, 0, equips 0, and the cursor becomes 1.
        int times = (isMy) ? dartList0.Count : dartList1.Count;
        bool hasGet = false;
        if (isMy)
        {
            while (times-- > 0)
            {
                var nxtDart = dartList0[index0];
                index0 = (index0 + 1) % dartList0.Count;
                if (nxtDart.transform.parent == null)
                {
                    dart = nxtDart;
                    hasGet = true;
                    break;
                }
            }
        }
        else
        {
            while (times-- > 0)
            {
                var nxtDart = dartList1[index1];
                index1 = (index1 + 1) % dartList1.Count;
                if (nxtDart.transform.parent == null)
                {
                    dart = nxtDart;
                    hasGet = true;
                    break;
                }
            }
        }
        if (!hasGet)//没找到，就取第一个
        {
            // The reused dart stays parented until Dragging or Fly detaches it.
            dart = isMy ? dartList0[0] : dartList1[0];
        }
    }

    /**
     * FOR SLIDE DART TO get AIM ! YOU NEED TO CALCULATE BETWEEN THESE NODES
     */
    internal Vector3 GetDartCenter() //for slide
    {
        // Averages the positions of darts from both pools whose direct parent is on the Board
        // layer; returns the zero vector when there are none.
        Vector3 sum = Vector3.zero;
        int boardnum = 0;
        for (int i = 0; i < dartList0.Count; i++)
        {
            var parent = dartList0[i].transform.parent;
            if (parent != null &&
                parent.gameObject.layer == boardLayer)
            {
                sum += dartList0[i].transform.position;
                boardnum++;
            }
        }
        for (int i = 0; i < dartList1.Count; i++)
        {
            var parent = dartList1[i].transform.parent;
            if (parent != null &&
                parent.gameObject.layer == boardLayer)
            {
                sum += dartList1[i].transform.position;
                boardnum++;
            }
        }
        if (boardnum != 0)
            sum /= boardnum;
        return sum;
    }
}
