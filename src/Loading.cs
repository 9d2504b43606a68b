/*
 * Moves between scenes through an intermediate loading scene that shows a progress bar. Static
 * Load records the destination in a static field, passes the builder on for the quick-game and
 * main-menu targets, and opens the Loading scene. On Awake, that scene picks the real target,
 * sending players to the tutorial first if it is unfinished, and starts a delayed asynchronous
 * load. LateUpdate fills the bar from elapsed time, then from the load's own progress.
 */
using UnityEngine;
using System.Collections;
using jalriNor.Cs;

public class Loading : MonoBehaviour {
	public const int GOTO_QUICK = 2;
	public const int GOTO_MAIN = 3;
	public const int GOTO_Stage = 4;
	public const int GOTO_ACHV = 5;
	
	//读条总共加（可能提前）装多久
	//这个值不要太短，显卡一定要预热，不然后面可能会卡死
	private const float First_Load_Time=2;//loading两秒
	//这个值要适中，这个是第一次读条后，每次读条延续时间
	private const float Defaut_Load_Time=0.5f;//读条之后加载0.5s
	
	/// <summary>
	/// Static so the value chosen before the scene change is still there when Awake runs in the new
	/// scene.
	/// </summary>
	public static int type=GOTO_MAIN;
	public UIStretch bar;
	private AsyncOperation operation;
	/// <summary>
	/// Static so only the first load in a session gets the long delay.
	/// </summary>
	public static bool isFirstLoading=true;
	float fakeTime;
	float time;


	public static void Load(int whereToGo, GameBuilder builder)
	{
		type=whereToGo;
		switch (whereToGo) {
		case Loading.GOTO_QUICK:
			QuickGame.SetBuilder (builder);//传递关卡
			break;
		case Loading.GOTO_MAIN:
			MainUi.BackFromGame(builder);//传递关卡
			break;
		default:
			break;
		}
		Application.LoadLevelAsync("Loading");
	}
	
	void Awake () {
		fakeTime=0;
		time=0;
		bar.relativeSize.x=0;
		Time.timeScale=1;

		ConfigData.Instance.DoNothing();
		ConfigData.Instance.GetSpecialOfferIndex();
		DoodlePlatform.HideFeatureview();

		//新手教程未完成时先进入教程
		if(!GameContext.Instance.tutorial_over)
		{
			Load("Tutorial");
		}
		else
		{
			switch (type) {
			//根据之前的界面跳转（传递参数）
				case Loading.GOTO_QUICK:// 快速模式
					Load("Play");
					break;
				case Loading.GOTO_MAIN://进入主视图场景
					DoodlePlatform.GetTime();
					Load("UI");
					break;
				case Loading.GOTO_Stage://关卡场景
					Load("Stage");
					break;
				case Loading.GOTO_ACHV:
					Load("Fuck");
					 break;
			}
		}
	}
	
	void Start()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		// 停止所有musci
		SoundManager.Instance.StopAllMusic();
	}

	void Update()
	{
		//判断是否是返回快捷键
		if (Input.GetKeyUp (KeyCode.Escape))
		{
			// 全屏广告
			if (DoodlePlatform.IsFullScreenShowing() || DoodlePlatform.IsFullScreenSmallIsShowing())
			{
				DoodlePlatform.HideAds();
			}
		}
	}
	
	public void LateUpdate()
	{
		//一直没有调用，直接返回
		if (fakeTime==0)
			return;
			
		//如果目标场景没有准备好，增加上返回的时间  operation==null条件满足 time+= 设置的时间
		if (operation==null)
			time+=Time.deltaTime;
		
		//根据返回的时间 设置读条的大小
		float process=time/fakeTime;
		if (process>1)
			process=1;
		//如果operation为空，返回process，否则返回后面的值，取值介于process==1
		bar.relativeSize.x=operation==null?process:Mathf.Max(process,Mathf.Min(1, operation.progress/0.9f));
		if (bar.relativeSize.x>1)
			bar.relativeSize.x=1;
	}
	
	/// <summary>
	/// 按时间分块读条
	/// </summary>
	private void Load(string name)
	{
		StartCoroutine(DelayedLoad(name));
	}
	
	/// <summary>
	/// fakeTime is 0.3s longer than the wait, so on the first load the timed bar is at about 2/2.3,
	/// or 0.87, when the real load starts.
	/// </summary>
	IEnumerator DelayedLoad(string name)
	{
		//如果是第一次启动手机游戏就设置为2.3s  不是话 为0.5s
		fakeTime=isFirstLoading?First_Load_Time+0.3f:Defaut_Load_Time;
		
        //如果是第一次就等待2s 否认等待0.5f
		yield return new WaitForSeconds(isFirstLoading?First_Load_Time:Defaut_Load_Time);
		
        //将第一次加载置为false 设置延迟后加载设置场景
		isFirstLoading=false;
		operation=Application.LoadLevelAsync(name);
	}
}
