/*
 * Spins a prize wheel. InitLevel draws a prize by weight and has to run before StartRotate, which
 * starts Run only once. Run speeds up over 1080°, then slows so it stops at an angle set by the
 * prize ID. It then works out the reward, drawing from a gift pool for "pri" prizes, and passes it
 * to the game. Instance exposes the wheel's speed to BounceBlock.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using jalriNor.Excel;
using jalriNor.Unity;
using jalriNor.Cs;

public class BonusRotate : MonoBehaviour {
	public static BonusRotate Instance;

	public int maxSpeed = 360;		//最大速度
	public int speedUp = 135; 		//加速度
	public float speedDown = 180;	//减速度
	public float speed;				//当前速度

	private int levelIndex;
	private Vector3 vector = new Vector3();
	private PrizeBoardInfo prizeInfo;
	private StageGame game;
	private List<BoardGiftInfo> giftList;

	private bool isStart;
	// Use this for initialization
	void Awake () {
		vector = transform.localEulerAngles;
		Instance = this;
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator Run(int prizeIndex)
	{
		SingletonScript<SoundManager>.Instance.PlayEffect("fx_stage_board", false);
		//减速阶段角度 20 * prizeIndex + 5 ~ 15 + 720
		float sum = prizeIndex*20 + UnityEngine.Random.Range(5f, 15f)+720;
		float turned = 0;
		speed = 0;
		// From v² = 2ad, this deceleration stops the wheel after exactly sum degrees from
		// maxSpeed; 360² / (2 × 790) is about 82°/s². Accelerating at 135°/s² reaches 360°/s
		// within about 480°, well inside the first 1080°.
		speedDown = maxSpeed*maxSpeed/(2*sum);
		while(true)
		{
			if(turned < 1080) // 3圈内 加速
			{
				if(speed < maxSpeed)
				{
					speed += speedUp * Time.deltaTime;
				}
				else
				{
					speed = maxSpeed;
				}
				vector.z += speed * Time.deltaTime;
				turned += speed * Time.deltaTime;
				transform.localEulerAngles = vector;
			}
			else if(speed >0)
			{	//已三圈 减速转动
				speed -= speedDown * Time.deltaTime;
				vector.z += speed * Time.deltaTime;
				transform.localEulerAngles = vector;
			}
			else
			{
				string reward = prizeInfo.Content;
				if(prizeInfo.Content.StartsWith("pri"))
				{	//奖池离随机一个的物品
					float weightSum = 0;
					for(int i = 0 ; i < giftList.Count; i++)
					{
						weightSum += giftList[i].Probability;
					}
					// Subtracts weights from the total until the remainder is at most w, which
					// picks in proportion to weight: for weights 1, 2 and 3 (total 6), w = 4.5
					// leaves 5 and then 3, so it picks the second. At least one gift entry is
					// needed.
					float w = UnityEngine.Random.RandomRange(0,weightSum);
					BoardGiftInfo gift = giftList[0];
					for(int i = 0 ; i < giftList.Count; i++)
					{
						weightSum -= giftList[i].Probability;
						if(weightSum <= w)
						{
							gift = giftList[i];
							break;
						}
					}
					reward = gift.Content;
					if(Singleton<ConfigData>.Instance.HasItem(reward))
					{
						// A gift the player already owns becomes "Cash_300".
						reward = "Cash_300";
					}

				}
				
				SingletonScript<SoundManager>.Instance.StopEffect( "fx_stage_board" );
				game.ShowPrizeResult(reward);
				break;
			}
			yield return 0;
		}
	}
	//外界调用初始化奖品
	internal void InitLevel(int level, List<PrizeBoardInfo> prizeList, List<BoardGiftInfo> giftList, StageGame game)
	{
		this.game = game;
		this.giftList = giftList;
		levelIndex = level;
		float sumWeight = 0;
		for(int i = 0 ; i < prizeList.Count; i++)
		{
			sumWeight += prizeList[i].Probability;
		}
		float weight = UnityEngine.Random.RandomRange(0,sumWeight);
		prizeInfo = prizeList[0];
		for(int i = 0 ; i < prizeList.Count; i++)
		{
			sumWeight -= prizeList[i].Probability;
			if(sumWeight <= weight)
			{
				prizeInfo = prizeList[i];
				break;
			}
		}
	}

	public void StartRotate()
	{
		if(!isStart)
		{
			StartCoroutine(Run(prizeInfo.ID));
		}
		// isStart is never reset, so later calls do nothing.
		isStart = true;
	}
}
