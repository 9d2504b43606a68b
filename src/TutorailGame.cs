/*
 * Drives a tutorial in steps. GotoStep shows only the current entry of stepList and sets the dart
 * mode for that step. A press on step 0 moves to step 1; each hit shows its score for a second and
 * turns the camera to the board. Once CameraMoveOver reports the move done, a zero score sends the
 * player back and any other score advances. Step 3 marks the tutorial over and stops further
 * throws, and the two buttons save a control mode and return to the main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Cs;
using jalriNor.UI;
using jalriNor.Unity;

public class TutorailGame : Game {

	public static TutorailGame Instance;

	public List<GameObject> stepList;
	
	public GameObject pnScore;
	public GameObject pnRetry;
	
	public UILabel lbScore;
	public GameObject pnSlide;
	public GameObject pnRelease;
	public GameObject board;

	public CameraManger cameraManager;

	private int step=0;
	private int lastScore=0;

	private bool lookingBoard=false;


	public UISprite btnClick;
	public UISprite btnSlide;



	void Awake(){
		Instance=this;
		base.Awake();
		
		Singleton<GameContext>.Instance.opermode=1;
		// opermode 1 goes with SightStar, the same pairing UpdateBtn uses.
		operMode=OperMode.SightStar;
		
		if(!AndroidManager.Instance.Is30()){

			StaticBatchingUtility.Combine(board);
		}

	}

	// Use this for initialization
	void Start () {
		//set target
		target=board;
		
		dartsManager=this.gameObject.GetComponent<DartsManager>();
		dartsManager.Init(this);

		dartsManager.EquipNewDart(true);

		gesturesManager.Init(this);

		cameraManager.Init(this);

		//first step
		GotoStep(0);

		// Removed again in OnDestroy so the handler does not outlive this object.
		UIActionHandler.Instance.onHandleAction += this.OnHandleAction;

		DoodlePlatform.ShowAds ();
		MainUi.IsAdShowed = true;

		if(!AndroidManager.Instance.Is30()){
			
			StaticBatchingUtility.Combine(target);
		}

	}
	public void OnDestroy() {
		UIActionHandler.Instance.onHandleAction -= this.OnHandleAction;

	}
	
	
	bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
	{
		switch(uiEvent.name)
		{
		case "btn_click":
			Singleton<GameContext>.Instance.opermode=1;
			
			Loading.type=Loading.GOTO_MAIN;
			Application.LoadLevelAsync("Loading");
			
			// UpdateBtn reads the opermode just set, with 0 meaning Throw and anything else
			// SightStar.
			UpdateBtn();
			
			Singleton<FlurryLogger>.Instance.Tutorial_Clicking(1);
			break;
		case "btn_slide":
			
			Singleton<GameContext>.Instance.opermode=0;
			
			Loading.type=Loading.GOTO_MAIN;
			Application.LoadLevelAsync("Loading");
			UpdateBtn();
			
			Singleton<FlurryLogger>.Instance.Tutorial_Sliding(1);
			
			break;
			
		}
		
		return true;
	}
	
	private void UpdateBtn(){
		
		if(Singleton<GameContext>.Instance.opermode==0){
			operMode=OperMode.Throw;
		}else{
			operMode=OperMode.SightStar;
			
		}
		
		// The button for the chosen mode gets block_green and the other gets block_blue.
		btnSlide.spriteName= operMode==OperMode.SightStar? "block_blue":"block_green";
		btnClick.spriteName= operMode==OperMode.SightStar? "block_green":"block_blue";
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {
			DoodlePlatform.HideAds();
		}
	}

	private void GotoStep(int step){
		
		// A step start is logged only when the step changes, using a one-based step number.
		if(this.step!=step){
			Singleton<FlurryLogger>.Instance.Tutorial_Start(""+(step+1));	
		}
		
		
		this.step=step;
		for(int i=0;i<stepList.Count;i++){
			if(i!=step){
				stepList[i].SetActiveRecursively(false);
			}else{
				stepList[i].SetActiveRecursively(true);
			}
		}
		//clear some
		switch(step){
		case 0:
			dartsManager.ResetHand();
			pnScore.SetActiveRecursively(false);
			break;
		case 1:

			break;
		case 2:
			// Step 2 switches to Throw mode, hides the hand and equips a dart.
			operMode=OperMode.Throw;
			
			dartsManager.HideHand();
			
			dartsManager.EquipNewDart(true);
			
			break;

		case 3:

			Singleton<GameContext>.Instance.tutorial_over=true;

			Singleton<FlurryLogger>.Instance.Tutorial_Complete("5");
			break;

		}
		
	}

	public override void HitSomething(GameObject thing,GameObject dart){
		

		
		HitPoint point= GetHitPoint(thing);
		
		lastScore=point.GetScore();
		
		cameraManager.LookBoard();
		
		lookingBoard=true;
		
		pnScore.SetActiveRecursively(true);
		
		// Scores of zero or one read "point"; larger scores read "points".
		lbScore.text =lastScore+" point"+(lastScore>1?"s":string.Empty);
	
		StartCoroutine(HideScore());
		
		
	}
	
	IEnumerator HideScore()
	{
		yield return new WaitForSeconds(1f);
		
		pnScore.SetActiveRecursively(false);
	
	}
	
	IEnumerator HideRetry()
	{
		yield return new WaitForSeconds(1f);
		
		pnRetry.SetActiveRecursively(false);
		
	}
	
	
	
	
	
	/// <summary>
	/// Darts on the board are cleared before the step changes.
	/// </summary>
	public override void CameraMoveOver(){
		
		
		dartsManager.ClearDartsOnBoard();
		
		lookingBoard=false;
		
		if(lastScore==0){
			
			// Example: a miss on step 1 goes back to step 0, and a miss on step 2 repeats step 2.
			GotoStep(step==1?0:2);
			pnRetry.SetActiveRecursively(true);
			StartCoroutine(HideRetry());
		}else{
			GotoStep(step+1);
		}
	}
	
	public override bool AllowNewThrow(){
		// lookingBoard stays true from a hit until CameraMoveOver, so no throw can start while the
		// camera is moving.
		return step<3 && !lookingBoard ;
	}
	
	
	
	public override void Replay(){
		
	}
	
	public override void PressUp(bool removeFinger=true) {
		
		if(step==1){
			stepList[1].SetActiveRecursively(false);
		}
		
		// On step 2, a release with removeFinger false shows the slide hint again, and Pressed
		// hides it.
		if(step ==2 && !removeFinger){
			pnSlide.SetActiveRecursively(true);
		}
		
	}
	
	public override void Pressed() {
		if(step==0){
			GotoStep(1);
		}
		
		if(step==2){
			pnSlide.SetActiveRecursively(false);
		}
	}
}
