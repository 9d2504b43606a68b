/*
 * Runs one stage. GoToStage reads the stage's StageInfo, removes the previous board, track and
 * obstacle, loads new ones with their paths, and sets the rules from GameType. HitSomething scores
 * each landed dart under those rules and ends play with a win or a loss. AllowNewThrow allows a
 * throw only while play is open, darts remain and the half-second delay that DisableTouch restarts
 * on each stage change has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using jalriNor.Cs;
using jalriNor.Datas.Sqlites.Orm;
using jalriNor.Excel;
using jalriNor.Unity;

public class StageGame : Game {

	/// <summary>
	/// A negative value means no stage was chosen, so Start uses testLevel instead.
	/// </summary>
	public static int LevelIndex=-1;
	
	private static Generator sGenerator;  
	

	private Board board;

	private StageUIManager uiManager;

	public Texture texture;
	public Texture texture2;

	private List<HitPoint> scores;
	private string gameType;

	private int dartSum;
	private int dartCounter=0;
	private int index=0;

	private int x01sum=0;
	private int hsSum=0;

	private bool isGameOver=false;

	private GameObject trackObj=null;
	private GameObject obstacleObj=null;

	private List<StageInfo> configList;
	private List<PrizeBoardInfo> prizeList;
	private List<BoardGiftInfo> giftList;
	public GameObject moveBg;
	public GameObject stageBg; //stage's background
	
	//test
	public int testLevel=3;

	private bool gameReady=false;

	// Use this for initialization

	void Awake(){
		base.Awake();
		scores=new List<HitPoint>();
		uiManager=this.gameObject.GetComponent<StageUIManager>();
		dartsManager=gameObject.GetComponent<DartsManager>();

		
		DOTween.defaultEaseType = Ease.Linear;

	}
	
	void Start () {
		 configList=Singleton<ConfigData>.Instance.GetStageList();
		 prizeList=Singleton<ConfigData>.Instance.GetPrizeBoardList();
		 giftList=Singleton<ConfigData>.Instance.GetBoardGiftList();
		 
		 // Every fifth stage (index 4, 9, 14, ...) is a bonus stage with its own music.
		 if(LevelIndex%5==4){ //is bonus stage
			 SoundManager.Instance.PlayMusic("m_price");
		 }else{
		 
		 	SoundManager.Instance.PlayMusic("m_stage");
		 }
		
		if(LevelIndex>=0){
			GoToStage(LevelIndex);
			}else{
				GoToStage(testLevel-1);	
			}
		
		dartsManager.Init(this);
		gesturesManager.Init(this);

	}
		
	// Update is called once per frame
	void Update () {
				
		if (Input.GetKeyUp(KeyCode.A)) {
			NextLevel();
			}


	}

	private void GoToStage(int lindex){	

		// Music switches only when moving into or out of a bonus stage; replaying the same stage
		// leaves it playing.
		if(LevelIndex!=lindex){
    		if(lindex%5==4){//current is bonus
				SoundManager.Instance.StopAllMusic();
				SoundManager.Instance.PlayMusic("m_price");
			}
			
		else if(LevelIndex%5==4){//last is bonus
				SoundManager.Instance.StopAllMusic();
				SoundManager.Instance.PlayMusic("m_stage");
			}
			
			
			
		}

		StopCoroutine("DisableTouch");
		// Restarting the coroutine clears gameReady for half a second, which blocks throws while
		// the new stage appears.
		StartCoroutine("DisableTouch");

		StopCoroutine("DelayReplay");

		LevelIndex=lindex;

		// Past the last stage the scene returns to the main menu through the Loading scene, and
		// nothing else is set up.
		if(lindex > StageChooseUIManager.MAX_STAGE-1){

			Loading.type=Loading.GOTO_MAIN;
			Application.LoadLevelAsync("Loading");

			return;

		}

		//set a pass flag
		if(lindex%10==9 && Singleton<GameContext>.Instance.stage_pass<lindex+1){
			// LevelIndex already equals lindex here, so entering index 9 sets stage_pass to 10 if
			// it was lower; it never goes down.
			Singleton<GameContext>.Instance.stage_pass=LevelIndex+1;
			}

		//clear last
		ClearHighlight(false);

		// obstacleObj is a child of target, so destroying target also removes it; only the
		// reference needs clearing.
		if(target!=null){
			Destroy(target);
			target=null;
			obstacleObj=null;
		}
		if(trackObj!=null){
			Destroy(trackObj);
			trackObj=null;
		}

		StageInfo info=configList[lindex];
		
		//set today played to true
		info.TodayPlayed=true;

		//Set Opened Flag;
		if(!info.Opened){
			//for flurry
			Singleton<FlurryLogger>.Instance.Level_Play_First(""+(LevelIndex+1));

			info.Opened=true;
			}
		Singleton<ConfigData>.Instance.GetDataModel().Update(info);
		//init common

		scores.Clear();
		dartCounter=0;
		index=0;
		isGameOver=false;

		dartsManager.RestAll();

		// The board must be loaded before the score map, because target-mode entries come from
		// board.GetConfigPoint.
		LoadBoard(info.BoardType,info.BoardPath,info.BoardSpeed);
		LoadObstacle(info.ObstacleType,info.ObstaclePath,info.ObstacleSpeed);

		//init the hit score
		gameType=info.GameType; 
		dartSum=info.DartNumber;

		//init the score map
		if(gameType.Equals("snooker")){
			//score 
			// Comma-separated area codes, each with multiplier 1. int.Parse throws on a
			// non-numeric entry.
			string[] strs = info.TargetArea.Split(new char[]{','});
			for (int i=0; i<strs.Length; i++)
			{
				int code=int.Parse(strs[i]);
				scores.Add(new HitPoint(code,1));
			}
		}else if(gameType.Equals("target")){
			string[] strs=info.TargetArea.Split(new char[]{','});
			
			for(int i=0;i<strs.Length;i++){
			
			scores.Add(board.GetConfigPoint(strs[i]));
			

			}

		    
		}else if(gameType.Equals("x01")){
			// TargetArea holds the starting total, parsed as a float and then truncated, so
			// "501.0" gives 501.
			x01sum=(int)(float.Parse(info.TargetArea));
			
			uiManager.ShowRule("Rule:x01");
			HighLightBoard( AIThrow.Get501AiPoint(x01sum)); //ai
		}else if(gameType.Equals("HS")){
			hsSum=(int)(float.Parse(info.TargetArea));
			uiManager.ShowRule("Rule:Get Enough Points");
			
		}else if(gameType.Equals("balloon")){
			
			uiManager.ShowRule("Rule:Hit the ballon");
			
		}else if(gameType.Equals("bonus")){
			uiManager.ShowRule("Rule:Shoot a dart");
		}else{
			
			uiManager.ShowRule(string.Empty);
		}
		
		uiManager.InitShow (LevelIndex+1,gameType.Equals("target") || gameType.Equals("snooker")?scores.Count:0,info.GameType);
		
		
		
		if(gameType.Equals("target") || gameType.Equals("snooker")){
			uiManager.UpdateScoreDarts(scores,index,dartSum,dartSum-dartCounter,gameType.Equals("snooker"));
		
			uiManager.ShowRule("Rule:Hit the Number");
		
		}
		UpdateUI();
		
		if(scores.Count>0){
			
			HighLightBoard(scores[0]);
			}
			
			
		if(operMode==OperMode.SightStar){
			dartsManager.ResetHand();
		}
		
		
		if(LevelIndex%5==4){
			stageBg.SetActiveRecursively(false);
		}else{
			// Outside bonus stages the static background is shown only when neither path is longer
			// than four characters.
			bool hasPath=info.BoardPath.Length>4 || info.ObstaclePath.Length>4;

			stageBg.SetActiveRecursively(!hasPath);
			}
			
	}

	private void LoadBoard(string type,string path,float speed){

		// The prefab is found in Resources by its BoardType name and then replaced by its
		// instance.
		target= Resources.Load("Prefabs/"+type)as GameObject;

		target= Instantiate(target)as GameObject;
		target.name=type;

		Vector3 point=Camera.main.transform.position;

		// Group prefabs keep their own position and the camera moves back to z -1.2; other boards
		// go to z -0.06 with the camera at -1.1.
		if(type.StartsWith("Group")){

			point.z=-1.2f;
			
			
		}else{
			target.transform.position=new Vector3(0,0,-0.06f);
			
			point.z=-1.1f;
		}

		Camera.main.transform.position=point;

		// Picks the scoring board by prefab name, and unknown names get X01Board. The bonus board
		// assigns none; instead it starts its Run child's BonusRotate with the prize and gift
		// lists.
		switch(type){
			
		case "BoardStage_01": //Area Hit
			board=new StageBoard01();
			break;
		case "BoardStage_02": //Snooker
			board=new StageBoard02();
			break;
		case "BoardHS_01": //Hight Score
			board=new TenRingBoard();
			break;
		case "BonusDartBoard":
			Transform tf=target.transform.FindChild("Run");
			if(tf!=null){
					tf.gameObject.GetComponent<BonusRotate>().InitLevel(LevelIndex,prizeList,giftList,this);
			}
			break;
			default:
			board=new X01Board();
			break;
		}

		LoadPath(path,target,speed);

		// A path longer than three characters also loads a track prefab of the same name, which is
		// destroyed on the next stage change.
		if(path.Length>3){
			
			trackObj=Resources.Load("Prefabs/"+path)as GameObject;
			trackObj=(GameObject)Instantiate(trackObj);
		}



	}

	private void LoadPath(string path,GameObject obj,float speed){

		// Reuses an existing GamePath after resetting it, or adds a new one, so the same object
		// can be loaded again.
		GamePath op=obj.GetComponent<GamePath>();

		if(op!=null){
			op.Reset();
			op.InitShow(path,speed);
		}else{

			obj.AddComponent<GamePath>();
			obj.GetComponent<GamePath>().InitShow(path,speed);
		}
	}

	private void LoadObstacle(string type,string path,float speed){

		// A type shorter than four characters means the stage has no obstacle.
		if(type.Length<4){
			return;
		}

		obstacleObj=Resources.Load("Prefabs/"+type)as GameObject;

		obstacleObj=(GameObject)Instantiate(obstacleObj);

		if(obstacleObj==null){
			return;
		}
		
		if(!IsSmallScreen()){
			
			obstacleObj.AddComponent<HighlightableObject>();
			obstacleObj.AddComponent<StaticOccluderController>();
		}
		
		
		LoadPath(path,obstacleObj,speed);

		// Parented to the board so it moves with it, offset by 0.01 along -y for BoardStage
		// prefabs and along -z for others.
		obstacleObj.transform.parent=target.transform;

		if(target.name.StartsWith("BoardStage")){
			obstacleObj.transform.localPosition= new Vector3(0,-0.01f,0);
		}else{
			obstacleObj.transform.localPosition= new Vector3(0,0,-0.01f);
		}

	}

	public override void HitSomething(GameObject thing,GameObject dart){
		
		HitPoint thisPoint= GetHitPoint(thing);

		int pointValue=thisPoint.GetScore();

		// The dart is counted for every game type, so dartSum-dartCounter gives the darts left.
		dartCounter++;
		HitPoint scorePoint;


		if(gameType.Equals("snooker")){

		}else if(gameType.Equals("target")){

		}else if(gameType.Equals("x01")){
			uiManager.ShowHitWord(pointValue==0?"Miss":pointValue+string.Empty);
			int current=x01sum-pointValue;

			// A throw busts when it would leave 1, go below zero, or reach zero without a double,
			// and x01sum then stays as it was. Example: with 40 left, a single 20 leaves 20, while
			// a double 20 (score 40, mul 2) wins.
			if(current==1 || current<0 || (current==0 && thisPoint.mul!=2)){ //count*2　

				
				if(current<0){
					uiManager.ShowTips("Make your score exactly zero to win the game.");
				}else if(current==1){

					uiManager.ShowTips("You can not leave 1 point with double out.");
				}
				else if(current==0 && thisPoint.mul!=2){

					uiManager.ShowTips("The last dart must be shot in the double zone");
				}
				

				uiManager.ShowHitWord("Burst");
				
				if(dartCounter==dartSum){
				
						uiManager.ShowResult(0);
						
						isGameOver=true;
					}
				
			
				}else{
			
					if(current>1){
						HighLightBoard( AIThrow.Get501AiPoint(current));

						}
						x01sum=current;

					if(current==0 ){
						uiManager.ShowResult(1);
						isGameOver=true;
					}else if(dartCounter==dartSum){
							uiManager.ShowResult(0);
							isGameOver=true;
					}
					
			}
	
		}else if(gameType.Equals("HS")){

			uiManager.ShowHitWord(pointValue==0?"Miss":pointValue+string.Empty);
			// HS counts down from the target total: reaching zero or below wins, and running out
			// of darts first loses.
			hsSum-=pointValue;
			
			if(hsSum<=0){
				hsSum=0;
				uiManager.ShowResult(1);
				isGameOver=true;
				
			} else  if(dartCounter==dartSum){
					uiManager.ShowResult(0);
					isGameOver=true;
				}
		
		}else if(gameType.Equals("bonus")){
			// Any hit in bonus mode starts the Run child's rotation and ends play; ShowPrizeResult
			// reports the prize afterwards.
			Transform tf=target.transform.FindChild("Run");
			if(tf!=null){
			BonusRotate rotate= tf.gameObject.GetComponent<BonusRotate>();
				if(rotate!=null){
					rotate.StartRotate();
					}
			isGameOver=true;
		}
		
		}else if(gameType.Equals("balloon")){
			
			// Only mul 1 counts as a balloon hit, and the balloon's parent is hidden, or the
			// balloon itself if it has no parent.
			if(thisPoint.mul==1){ //命中
			
			Transform parent=thing.transform.parent;
			
			if(parent!=null){
					parent.gameObject.SetActiveRecursively(false);
				}else{
					thing.SetActiveRecursively(false);
				}

				SoundManager.Instance.PlayEffect("fx_stage_ballon");
				
				uiManager.ShowBalloon(thisPoint.area);
			

			}
			
			int leftDarts=dartSum-dartCounter;
			 
			uiManager.ShowTips(leftDarts+" Dart"+(leftDarts==1?string.Empty:"s")+" left");
			
			// When no darts remain, result 1 is shown however many balloons were hit.
			if(leftDarts<1){
				uiManager.ShowResult(1);
				isGameOver=true;
				}
			
		}


		if(gameType.Equals("snooker") || gameType.Equals("target")){
		
			scorePoint=scores[index];
			if(!thisPoint.IsZero()){

				// A hit counts when it equals the current target exactly, or when the target's mul
				// is 1 and the areas match. Example: a target of area 20 with mul 1 accepts a hit
				// on area 20 with mul 3.
				if(thisPoint.Equals(scorePoint) || (scorePoint.mul==1 && scorePoint.area==thisPoint.area) ){

					index++;

					uiManager.ShowHitWord("Hit");
				}else{

					uiManager.ShowHitWord("Miss");
				}
			}else{
				uiManager.ShowHitWord("Miss");
			}

			// Clearing every target wins, even on the last dart. Otherwise the last dart loses,
			// and the board still highlights the next target.
			if(index==scores.Count){
				uiManager.ShowResult(1);
				isGameOver=true;
			}else{
			
			if(dartCounter==dartSum){
				uiManager.ShowResult(0);
				isGameOver=true;
			}
			
			HighLightBoard(scores[index]);
			}
		}


		//update the panel display
		UpdateUI();

		dartsManager.EquipNewDart(true);
		
		// In SightStar mode the aiming hand comes back only while play goes on.
		if (operMode== OperMode.SightStar) {
			if(!isGameOver){
				//not game over, show hand again
				dartsManager.ResetHand();
			}else{
				dartsManager.HideHand();
			}
		}

	}


	public override void Pressed() {
		uiManager.HitOnce();
	}

	private void UpdateUI(){
		
		
		// x01 and HS show the remaining total and darts as tips; balloon and bonus get no panel
		// update here.
		switch(gameType){
			
		case "target":
		case "snooker":
			uiManager.UpdateScoreDarts(scores,index,dartSum,dartSum-dartCounter,gameType.Equals("snooker"));
			break;
		case "x01":
			uiManager.ShowTips(x01sum+" LEFT,Darts: "+(dartSum-dartCounter));
			break;
		case "HS":
			uiManager.ShowTips(hsSum+"LEFT,Darts: "+(dartSum-dartCounter));
			break;
			
	}
	}

	public override bool AllowNewThrow(){
		return !isGameOver && dartCounter<dartSum && gameReady;
	}

	public override void Replay(){
		GoToStage(LevelIndex);
	}
	
	/// <summary>
	/// Gives three extra darts, reopens play and restores the highlight for the current aim.
	/// </summary>
	public void OneMoreDart(){
		
		dartSum+=3;
		isGameOver=false;

		if(gameType.Equals("x01")){
			HighLightBoard( AIThrow.Get501AiPoint(x01sum));
			}else if(index<scores.Count){
				HighLightBoard(scores[index]);
			}
		UpdateUI();
	}
	
	
	public void NextLevel(int gap=1){
		
		GoToStage(LevelIndex+gap);
		
	}
	
	IEnumerator DisableTouch(){
		float timer=0;

		gameReady=false;

		while(timer<0.5f){
			timer+=Time.deltaTime;
			yield return 1;
		}

		gameReady=true;

	}

	internal void ShowPrizeResult(string gift) {
		uiManager.ShowResult(2,gift);
		isGameOver=true;
	}
	IEnumerator DelayReplay()
	{
		// Waits two seconds and then reloads the same stage; GoToStage cancels a pending run.
		yield return new WaitForSeconds(2f);
		
			Replay();
	}

	internal void ShowTest(string p) {
		uiManager.ShowTips(p);
	}

}
