/*
 * Moves the main camera between three poses taken in Awake from itself and two disabled reference
 * cameras, each pose a position plus a field of view. Init binds the game and its board and
 * cancels any move. OpenShow arcs from the start pose to the throw pose and then calls GameON.
 * LookBoard waits 0.5 s, moves to the look pose aimed at the darts, holds, and returns before
 * calling CameraMoveOver. Update drives both moves with one shared timer.
 */
using UnityEngine;
using System.Collections;

public class CameraManger : MonoBehaviour {
	private Game game;
	private GameObject board;

	private Camera camMain;
	public Camera camThrow;
	public Camera camLook;

	public float showAroundTime;
	public float showBoardTime;
	public float stayTime;
	public float backTime;

	Vector3 posInit;
	Vector3 posLook;
	Vector3 posThrow;

	float viewInit;
	float viewThrow;
	float viewLook;

	private bool isOpenShowing;
	private bool isLookingBoard;

	private Vector3 tmp;
	private float timer;
	private Vector3 lookPos;
	// Use this for initialization
	void Awake () {

		camMain = Camera.main;
		posInit = camMain.transform.position;
		posLook = camLook.transform.position;
		posThrow = camThrow.transform.position;
		
		viewInit = camMain.fieldOfView;
		viewLook = camLook.fieldOfView;
		viewThrow = camThrow.fieldOfView;

		camLook.enabled = false;
		camThrow.enabled = false;
		
	}

	void Start () {
	
	}

	void Update () {
		if(isOpenShowing)
		{	//开场镜头移动
			timer +=  Time.deltaTime;
			if(timer < showAroundTime)
			{	//平滑移动
				float per = timer/showAroundTime;
				tmp = posInit + per * (posThrow - posInit);
				// The term (per−0.5)² − 0.25 is 0 at both ends and −0.25 at the midpoint, so z
				// dips by 1.875 halfway.
				tmp.z += ((per - 0.5f)*(per - 0.5f)-0.25f)*7.5f;
				camMain.transform.position = tmp;
				camMain.fieldOfView = viewInit + per * (viewThrow - viewInit);
				camMain.transform.LookAt(board.transform.position);
			}
			else
			{
				camMain.fieldOfView = viewThrow;
				isOpenShowing = false;
				game.GameON();
			}
		}

		if(isLookingBoard)
		{
			timer +=  Time.deltaTime;
			if(timer < showBoardTime)
			{	//显示飞镖
				float per = timer/showBoardTime;
				camMain.transform.position = posThrow + per * (posLook - posThrow);
				camMain.fieldOfView = viewThrow + per * (viewLook - viewThrow);
				camMain.transform.LookAt(per*lookPos +(1-per)*board.transform.position);
			}
			else
			{
				// After the move, nothing changes for stayTime seconds, and then the return takes
				// backTime seconds.
				float stayTimer = timer - showBoardTime;
				if(stayTimer > stayTime)
				{
					float backTimer = timer - showBoardTime - stayTime;
					float per = backTimer/backTime;
					if(per < 1)
					{
						camMain.transform.position = posLook + per * (posThrow - posLook);
						camMain.fieldOfView = viewLook + per * (viewThrow - viewLook);
						camMain.transform.LookAt(per*board.transform.position +(1-per)*lookPos);
					}
					else
					{
						camMain.fieldOfView = viewThrow;
						isLookingBoard = false;
						game.CameraMoveOver();
					}
				}
			}
		}
	}

	public void OpenShow()
	{
		isOpenShowing = true;
		timer = 0;
		camMain.fieldOfView = viewInit;
		camMain.transform.position = posInit;
		camMain.transform.LookAt(board.transform.position);
		isLookingBoard = false;
	}

	public void LookBoard()
	{	//看到飞镖与靶子的中间
		// The timer is reset here but only advances once DelayLook sets the flag.
		timer = 0;
		Vector3 dartPos = DartsManager.Instance.GetDartCenter();
		// A zero vector from GetDartCenter is treated as no dart, and the board's position is used
		// instead.
		if(dartPos != Vector3.zero)
		{
			lookPos = dartPos;
		}
		else
		{
			lookPos = board.transform.position;
		}
		StartCoroutine(DelayLook());
	}
	IEnumerator DelayLook()
	{  //相当于等一下中镖飞镖更新
		yield return new WaitForSeconds(0.5f);
		isLookingBoard = true;
	}
	//一局游戏
	public void Init(Game game)
	{
		this.game = game;
		board = game.GetTargetObject();
		camMain.transform.LookAt(board.transform.position);
		isLookingBoard = false;
		isOpenShowing = false;
		// Also cancels a pending DelayLook left over from a previous game.
		StopAllCoroutines();
	}

	public bool IsMoving()
	{
		return isOpenShowing || isLookingBoard;
	}

}
