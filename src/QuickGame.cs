using UnityEngine;
using jalriNor.Cs;
using jalriNor.UI;

/// <summary>
/// A match in the scene Play: two sides, name1 the player and name2 the AI (a second player when
/// aiCount is 0), take turns of three darts in the mode the builder's playmode picks.
/// </summary>
public class QuickGame : Game
{
    // The quick modes, as GameBuilder's playmode.
    public const int MODE_501 = 0;
    public const int MODE_HIGHSCORE = 1;
    public const int MODE_SNOOKER = 2;

    private static GameBuilder sBuilder;

    public static void SetBuilder(GameBuilder builder)
    {
        sBuilder = builder;
    }

    private const int TURN_DARTS = 3;
    private const int SNOOKER_BALLS = 7;
    private const int HS_BULL = 50;     // the centre of the high score board's ten rings

    public CameraManger cameraManager;

    public UILabel lbScore1;
    public UILabel lbScore2;
    public UILabel lbTurn;
    public UILabel lbResult;
    public GameObject pnResult;

    // the AI's darts land up to this far from where it aims, on x and on y
    public float aiSpread = 0.03f;

    // the match: sBuilder, kept across the scene load, else 501 against the AI
    private GameBuilder builder;
    private string[] names;
    // x01: the points left; high score: the points got; snooker: the balls cleared
    private int[] points;
    private int side;       // whose turn: 0 name1, 1 name2
    private int dartCounter;
    private int turnCounter;
    private int turnPoints;
    private bool isGameOver;

    void Awake(){
        base.Awake();
        dartsManager=gameObject.GetComponent<DartsManager>();
    }

    void Start () {
        builder=sBuilder!=null?sBuilder:new GameBuilder(GameBuilder.Quick,1).PlayMode(MODE_501).ExtraNumber(501).PlayersName("Player","AI");
        names=new string[]{builder.name1,builder.name2};

        string type=builder.playmode==MODE_SNOOKER?"Board_Snooker":builder.playmode==MODE_HIGHSCORE?"BoardHS_01":"Board501_01";
        target=Instantiate(Resources.Load("Prefabs/"+type))as GameObject;
        target.name=type;

        dartsManager.Init(this);
        gesturesManager.Init(this);

        UIActionHandler.Instance.onHandleAction += this.OnHandleAction;

        Replay();
    }

    new public void OnDestroy() {
        UIActionHandler.Instance.onHandleAction -= this.OnHandleAction;
        base.OnDestroy();
    }

    bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
    {
        switch(uiEvent.name)
        {
        case "btn_replay":
            Replay();
            break;
        case "btn_menu":
            Loading.Load(Loading.GOTO_MAIN,builder);
            break;
        }
        return true;
    }

    public bool IsSnookerGame()
    {
        return builder.playmode==MODE_SNOOKER;
    }

    public override void Replay(){
        int start=builder.playmode==MODE_501?builder.extraNumber:0;
        points=new int[]{start,start};
        side=builder.order;     // 0: name1 begins, 1: name2 begins
        turnCounter=0;
        // No throws until GameON begins the first turn.
        dartCounter=TURN_DARTS;
        isGameOver=false;

        pnResult.SetActiveRecursively(false);
        ClearHighlight();
        dartsManager.RestAll();
        dartsManager.HideHand();
        UpdateUI();

        cameraManager.Init(this);
        cameraManager.OpenShow();
    }

    public override void GameON(){
        NewTurn();
    }

    private void NewTurn(){
        dartCounter=0;
        turnPoints=0;
        ClearHighlight();
        UpdateUI();
        NextDart();
    }

    private bool IsAiTurn(){
        return side==1 && builder.aiCount>0;
    }

    /// <summary>
    /// Hands the side whose turn it is its next dart (name2 throws the opponent's darts); the AI
    /// throws it at once at the part it picks.
    /// </summary>
    private void NextDart(){
        dartsManager.EquipNewDart(side==0);
        if(operMode==OperMode.SightStar){
            dartsManager.ResetHand();
        }
        if(IsAiTurn()){
            dartsManager.ShootDartWithResult(GetPart(GetAiGoal()));
        }
    }

    private HitPoint GetAiGoal(){
        switch(builder.playmode){
        case MODE_HIGHSCORE:
            return new HitPoint(HS_BULL,1);   // the ring that scores most
        case MODE_SNOOKER:
            return new HitPoint(points[side]+1,1);
        default:
            return AIThrow.Get501AiPoint(points[side]);
        }
    }

    /// <summary>
    /// The board's part that a hit point names, as GetHitPoint reads the part's name.
    /// </summary>
    private GameObject GetPart(HitPoint hp){
        for(int i=0;i<target.transform.childCount;i++){
            GameObject part=target.transform.GetChild(i).gameObject;
            if(GetHitPoint(part).Equals(hp)){
                return part;
            }
        }
        return null;
    }

    public override void HitSomething(GameObject thing,GameObject dart){

        HitPoint thisPoint=GetHitPoint(thing);
        int pointValue=thisPoint.GetScore();

        dartCounter++;
        HighLightBoard(thisPoint);

        switch(builder.playmode){
        case MODE_501:
            int current=points[side]-pointValue;
            // StageGame's bust: a dart that would leave below 0, exactly 1, or 0 off no double
            // scores nothing.
            if(!(current==1 || current<0 || (current==0 && thisPoint.mul!=2))){
                points[side]=current;
                if(current==0){
                    GameOver(side);
                }
            }else{
                pointValue=0;
            }
            break;
        case MODE_HIGHSCORE:
            points[side]+=pointValue;
            if(side==0 && thisPoint.area==HS_BULL){
                Singleton<GameContext>.Instance.hs_bulls++;
            }
            break;
        case MODE_SNOOKER:
            // Only the next ball in order counts.
            if(thisPoint.area==points[side]+1){
                points[side]++;
                if(points[side]==SNOOKER_BALLS){
                    dart.GetComponent<Dart>().SnookLastHit();
                    GameOver(side);
                }
            }
            break;
        }

        // Only what the darts scored counts toward 180.
        turnPoints+=pointValue;
        if(side==0){
            if(thisPoint.area==20 && thisPoint.mul==3){
                Singleton<GameContext>.Instance.tirple60_hit++;
            }
            if(dartCounter==TURN_DARTS && turnPoints==180){
                Singleton<GameContext>.Instance.get_180++;
            }
        }

        UpdateUI();

        if(isGameOver){
            return;
        }
        if(dartCounter<TURN_DARTS){
            NextDart();
        }else{
            cameraManager.LookBoard();
        }
    }

    public override void CameraMoveOver(){
        dartsManager.ClearDartsOnBoard();
        turnCounter++;

        // High score ends when both sides have thrown extraNumber rounds.
        if(builder.playmode==MODE_HIGHSCORE && turnCounter==builder.extraNumber*2){
            GameOver(points[0]==points[1]?-1:(points[0]>points[1]?0:1));
            return;
        }
        side=1-side;
        NewTurn();
    }

    /// <summary>
    /// A winner of -1 is a draw.
    /// </summary>
    private void GameOver(int winner){
        isGameOver=true;
        dartsManager.HideHand();

        if(winner==0){
            Singleton<GameContext>.Instance.quickplay_win++;
        }
        lbResult.text=winner<0?"Draw":names[winner]+" wins";
        pnResult.SetActiveRecursively(true);
    }

    private void UpdateUI(){
        string total=builder.playmode==MODE_SNOOKER?"/"+SNOOKER_BALLS:string.Empty;
        lbScore1.text=names[0]+": "+points[0]+total;
        lbScore2.text=names[1]+": "+points[1]+total;
        lbTurn.text=names[side]+"'s turn, Darts: "+(TURN_DARTS-dartCounter);
    }

    public override bool AllowNewThrow()
    {
        return !isGameOver && !IsAiTurn() && dartCounter<TURN_DARTS;
    }
}
