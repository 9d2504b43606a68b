/*
 * Shows a room of achievement objects whose names match achievement keys, and handles achievements
 * that are reached elsewhere in the game. Start greys or colours each object by its completion
 * state, moves it to one of two layers, and indexes every achievement by key. A click on a medal
 * or trophy that does not land on the UI flies the main camera to that object, then slides the
 * title and detail panels in. Back or Escape first returns the camera to its starting view and
 * leaves the scene only if it is already there. The static members build "counter/goal" strings
 * and pop a bar into the current scene when an achievement completes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jalriNor.Excel;
using jalriNor.Unity;
using jalriNor.UI;
using jalriNor.Cs;

public class AchvCamera : MonoBehaviour {

	public GameObject pnUI;
	public Camera uiCamera;
	public Vector3 lookPos = new Vector3(0,-2,0);
	public Vector3 lookAtUpOffset = new Vector3(0,0.15f,0);
	public float speed = 0.05f;

	public UIAnchor pnTitle;
	public UIAnchor pnDetail;
	public UILabel lbTitle;
	public UILabel lbDetail;
	public UISprite imLink;
	public GameObject cube;
	public float detailx;
	public float titlex;
	public float detailOffx;
	public float titleOffx;

	/// <summary>
	/// Keys of achievements that were already complete at Start; GetProgress shows "GOT" for these
	/// instead of a counter.
	/// </summary>
	public HashSet<string> gotSet = new HashSet<string>();
	/// <summary>
	/// Maps each achievement's pricemodel key to its info, filled in Start, so a clicked object's
	/// name can find its achievement; a duplicate key in the list makes Add throw.
	/// </summary>
	private Dictionary<string,AchievementInfo> map = new Dictionary<string, AchievementInfo>();

	public Vector3 resetPos;
	public Vector3 cubePos;
	/// <summary>
	/// World point the camera was last aimed at; both camera coroutines blend their aim away from
	/// it and then store their final target here.
	/// </summary>
	private Vector3 lastLookPos;

	/// <summary>
	/// Static and set in Awake, so Start can use them when it swaps materials.
	/// </summary>
	public static Shader greyShader;
	public static Shader diffuseShader; 


	private void Awake()
	{
		diffuseShader = Shader.Find("Diffuse");
		greyShader = Shader.Find("Custom/Gray");
	}

	//页面之外弹出成就  
	public static void ShowAchv( AchievementInfo info)
	{
		// Needs an active object named "TopPanal" in the loaded scene; the new bar is anchored,
		// parented and stretched to it before AcvBar is added, so AcvBar's Start sees the final
		// anchor.
		GameObject bar = Resources.Load( "Prefabs/acv_bar_bg") as GameObject; 
		bar = GameObject.Instantiate(bar) as GameObject;
		GameObject text = bar.transform.FindChild("ac_bar_text").gameObject;
		GameObject nowPage = GameObject.Find("TopPanal");
		text.GetComponent<UILabel>().text = info.name;
		bar.GetComponent<UIAnchor>().container = nowPage;
		bar.transform.parent = nowPage.transform;
		bar.GetComponent<UIStretch>().container = nowPage;
		bar.AddComponent<AcvBar>();
	}

	/// <summary>
	/// Each achievement whose counter has reached its goal is got once: marked complete, saved and
	/// its bar shown in the scene where that happens. GameContext calls it as a value is set.
	/// </summary>
	public static void CheckAchv()
	{
		foreach(AchievementInfo info in Singleton<ConfigData>.Instance.GetAcvList())
		{
			// A progress string without exactly one '/' fails the Length check and is skipped; for
			// example "7/7" for medal_004 passes because 7 >= 7.
			string[] progress = Progress(info.pricemodel).Split('/');
			if(!info.complete && progress.Length == 2 && int.Parse(progress[0]) >= int.Parse(progress[1]))
			{
				// Setting complete before saving and showing means the next call skips this entry,
				// so each bar appears once.
				info.complete = true;
				Singleton<ConfigData>.Instance.GetDataModel().Update(info);
				ShowAchv(info);
			}
		}
	}

	// Use this for initialization
	void Start () {
		// Layer and shader follow completion: complete objects get the diffuse shader and the
		// Board layer, others get grey and Obstacle; achievements with no active object still go
		// into map.
		int layerObstacle = LayerMask.NameToLayer("Obstacle");
		int layerBoard = LayerMask.NameToLayer("Board");
		List<AchievementInfo> infoList = Singleton<ConfigData>.Instance.GetAcvList();
		for(int i = 0;i < infoList.Count; i++)
		{
			AchievementInfo info = infoList[i];
			string key = info.pricemodel;
			GameObject go = GameObject.Find(key);
			if(go != null)
			{
				go.renderer.material.shader = info.complete ? diffuseShader : greyShader;
				go.layer = info.complete ? layerBoard : layerObstacle;
			}
			map.Add(key,info);
			if(info.complete)
			{
				gotSet.Add(key);
			}
		}

		HideText();
		//注册点击事件
		SingletonScript<UIActionHandler>.Instance.onHandleAction += OnHandleAction;

		// The view aimed at the cube becomes home: resetPos and cubePos are where ResetCamera
		// returns, and the first focus blends its aim from the cube.
		Vector3 lookat = cube.transform.position;
		Camera.main.transform.LookAt(lookat);
		resetPos = Camera.main.transform.position;
		cubePos = cube.transform.position;
		lastLookPos = cubePos;
		SingletonScript<SoundManager>.Instance.PlayMusic("m_ingame");

		DoodlePlatform.ShowFeatureview();
	}

	public void OnDestroy()
	{
		SingletonScript<UIActionHandler>.Instance.onHandleAction -= OnHandleAction;
	}

	private bool HitUI(Vector2 vetor2)
	{
		// Counts as a UI hit only when the first collider the UI camera's ray meets is on layer 8;
		// Update then ignores the click for the 3D room.
		Ray ray = uiCamera.ScreenPointToRay(vetor2);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit) && hit.collider.gameObject.layer == 8)
		{
			return true;
		}
		return false;
	}

	private void HideText()
	{
		// Puts both panels back at their off-screen offsets, which TitleMove and DetailMove start
		// from, and hides the link sprite until DetailMove finishes.
		pnTitle.relativeOffset.x = titleOffx;
		pnDetail.relativeOffset.x = detailOffx;
		imLink.enabled = false;
	}
	
	//部分UI响应方法放在这里
	public virtual bool OnHandleAction(UIAction uiAction, string actionValue, UIEvent uiEvent)
	{
		// "acv_close" only hides the panels and leaves the camera where it is; true is returned
		// for every event.
		if(uiEvent.name.Equals("acv_close"))
		{
			pnTitle.relativeOffset.x = titleOffx;
			pnDetail.relativeOffset.x = detailOffx;
		}
		else if(uiEvent.name.Equals("exit"))
		{
			Back();
		}
		return true;
	}

	void OnSwipe(SwipeGesture gesture)
	{
		if(gesture.Direction == FingerGestures.SwipeDirection.Left)
		{
			MoveNext(true);
		}
		else if(gesture.Direction == FingerGestures.SwipeDirection.Right)
		{
			MoveNext(false);
		}
	}


	private void MoveNext( bool isleft)
	{
	}

	private void Back()
	{
		// The 0.1 tolerance splits Back into two steps: while focused it only flies home, and a
		// second Back at home loads the Loading scene.
		if(Mathf.Abs(Vector3.Distance(Camera.main.transform.position, resetPos) )> 0.1f)
		{
			ResetCamera();
		}
		else
		{
			Loading.type = Loading.GOTO_MAIN;
			Application.LoadLevel ("Loading");
		}
	}

	void Update()
	{
		if( Input.GetKeyUp ( KeyCode.Escape ) ) {
			Back();
		}
		if(Input.GetMouseButtonUp(0))
		{
			if(HitUI(Input.mousePosition))
			{
				return ;
			}

			RaycastHit hit ;
			Ray ray ;
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(ray,out hit))
			{
				if(hit.transform != null)
				{
					GameObject go = hit.transform.gameObject;
					// Only objects whose names start with "medal" or "trophy" are considered, and
					// a name with no entry in map is ignored.
					if(!go.name.StartsWith("medal") && !go.name.StartsWith("trophy") )
					{
						return ;
					}
					AchievementInfo info = null;
					map.TryGetValue(go.name, out info);
					if(info != null)
					{
						// Running camera or panel coroutines are stopped before the new focus
						// starts, so two moves never act on the same transform.
						HideText();
						StopAllCoroutines();
						StartCoroutine(CameraFocus(go,info));
					}
				}
			}
		}
	}

	public string GetProgress(string name)
	{
		if(gotSet.Contains(name))
		{
			return "GOT";
		}
		return Progress(name);
	}

	// Each achievement's counter and goal ("counter/goal"), read by the room and by CheckAchv.
	public static string Progress(string name)
	{
		switch(name)
		{
		case "medal_004":return Singleton<GameContext>.Instance.continuous_log +"/7";
		case "medal_003":return Singleton<GameContext>.Instance.hs_bulls +"/100";
		case "medal_002":return Singleton<GameContext>.Instance.quickplay_win+"/25";
		case "medal_001":return Singleton<GameContext>.Instance.stage_pass+"/20";
		case "medal_007":return Singleton<GameContext>.Instance.tirple60_hit+"/50";
		case "medal_005":return Singleton<GameContext>.Instance.darts_number+"/4";
		case "medal_006":return Singleton<GameContext>.Instance.board_number+"/2";
		// These two always give "0/1", so CheckAchv never completes them.
		case "trophy_001":
		case "trophy_003":return "0/1";
		case "trophy_004":return Singleton<GameContext>.Instance.darts_number+"/8";
		case "trophy_006":return Singleton<GameContext>.Instance.board_number+"/4";
		case "trophy_008":return Singleton<GameContext>.Instance.stage_pass+"/60";
		case "trophy_005":return Singleton<GameContext>.Instance.get_180+"/30";
		case "trophy_007":return Singleton<GameContext>.Instance.stage_pass+"/"+StageChooseUIManager.MAX_STAGE;
		default:return "todo "+name;
		}
	}
	//标题移动
	IEnumerator TitleMove()
	{
		// The step is fixed at the start as speed times the initial gap, so the panel moves at a
		// constant rate; a gap of 1 at 0.05 takes about 20 frames and can end up to one step past
		// titlex.
		float diff = (titlex - pnTitle.relativeOffset.x)*speed;
		while(pnTitle.relativeOffset.x < titlex)
		{
			pnTitle.relativeOffset.x += diff;
			yield return 0;
		}
	}
	//详情移动
	IEnumerator DetailMove()
	{
		// Moves toward a smaller x; the link sprite appears only after the detail panel has
		// arrived.
		float diff = (detailx - pnDetail.relativeOffset.x)*speed;
		while(pnDetail.relativeOffset.x > detailx)
		{
			pnDetail.relativeOffset.x += diff;
			yield return 0;
		}
		imLink.enabled = true;
	}

	//摄像机远焦
	IEnumerator CameraFocus(GameObject obj,AchievementInfo info)
	{
		lbDetail.text = info.description + "\n[ff0000]" + GetProgress(info.pricemodel);
		lbTitle.text = info.name;
		Camera cam = Camera.main;
		// While the camera is parented to the object, lookPos acts as an offset from it; each
		// frame covers speed times the remaining distance, and the loop stops within 0.01.
		cam.transform.parent = obj.transform;
		Vector3 targetPos = lookPos;
		float percent = 0;
		float len = Vector3.Distance(cam.transform.localPosition, targetPos);
		Vector3 lastLocalPos = cam.transform.localPosition;
		Vector3 newLookAtPos = obj.transform.position + lookAtUpOffset;
		while(Mathf.Abs(Vector3.Distance(cam.transform.localPosition, targetPos)) > 0.01f) 
		{
			cam.transform.localPosition += (targetPos - cam.transform.localPosition) * speed;
			// percent is the share of the starting distance covered so far, and it moves the aim
			// from lastLookPos toward the object plus lookAtUpOffset; with len 10 and speed 0.05,
			// the first frame gives 0.05.
			percent = Vector3.Distance(cam.transform.localPosition,lastLocalPos)/len;
			cam.transform.LookAt(percent*newLookAtPos + (1-percent) * lastLookPos);
			yield return 0;
		}
		// Stored without the up offset, so the next blend starts from the object's own position.
		lastLookPos = obj.transform.position;
		StartCoroutine(TitleMove());
		StartCoroutine(DetailMove());

	}

	//摄像机返回位置
	private void ResetCamera()
	{
		StopAllCoroutines();
		HideText();
		Camera cam = Camera.main;
		// Unparenting lets MoveCamera work in world positions toward resetPos.
		cam.transform.parent = null;
		StartCoroutine(MoveCamera(resetPos,cubePos));
	}

	//镜头移动
	IEnumerator MoveCamera(Vector3 targetPos,Vector3 targetLookPos)
	{
		Camera cam = Camera.main;
		float percent = 0;
		Vector3 lastCameraPos = cam.transform.position;
		float len = Vector3.Distance(lastCameraPos, targetPos);
		while(Mathf.Abs(Vector3.Distance(cam.transform.position, targetPos)) > 0.01f) 
		{
			// Same easing as CameraFocus, but in world space, blending the aim from lastLookPos to
			// targetLookPos.
			cam.transform.position += (targetPos - cam.transform.position) * speed;
			percent = Vector3.Distance(lastCameraPos,cam.transform.position)/len;
			cam.transform.LookAt((1-percent)*lastLookPos + percent*targetLookPos);
			yield return 0;
		}
		lastLookPos = targetLookPos;
	}

}
