/*
 * Base class for a dart-board game scene. It reads the input mode from saved settings and sets up
 * a flashing highlight, which is a camera effect when IsSmallScreen is false or, otherwise, the
 * "Projectors" object switched off. GetHitPoint turns the name of a struck part into an area and
 * multiplier, using the scheme chosen by the name of target. HighLightBoard maps a HitPoint back
 * to part names, and HighLight swaps their materials, keeping the originals in two parallel lists
 * so ClearHighlight can put them back. Subclasses set target and dartsManager and implement
 * HitSomething, AllowNewThrow and Replay.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System;


public abstract class Game : MonoBehaviour
{

	public GesturesManager gesturesManager;

	/// <summary>
	/// Board root whose children are looked up by name in HighLight and whose name picks the
	/// parsing and highlight scheme; OnDestroy destroys it with this game.
	/// </summary>
	protected GameObject target;
	protected DartsManager dartsManager;
	private int boardLayer;

    public enum OperMode
    {
		Throw,
		SightStar
    }
    /// <summary>
    /// Static, so it is shared by every Game and read directly by GesturesManager; each Awake
    /// overwrites it.
    /// </summary>
    public static OperMode operMode = OperMode.SightStar;
    
	public Color flashingColorMin = new Color(1.0f, 0, 0, 0.0f);
	public Color flashingColorMax = new Color(1.0f, 0, 0, 1.0f);
	public float flashingFreq = 2.0f;
	
	/// <summary>
	/// The two lists are parallel: index i holds a highlighted object and the material it had
	/// before highlighting, so they must always be added to and cleared together.
	/// </summary>
	Material highlightMateral;
	List<GameObject> lastHighOList;
	List<Material> lastHighMList;

	public void Awake()
	{
		// The player's saved choice (GameContext.opermode: 1 click, 0 slide) applies as a game starts.
		operMode = GameContext.Instance.opermode == 1 ? OperMode.SightStar : OperMode.Throw;
		highlightMateral = Resources.Load("Materials/golfHighlight") as Material;
		lastHighOList = new List<GameObject>();
		lastHighMList = new List<Material>();
		
		// The flash speed of the shared highlight material comes from flashingFreq.
		highlightMateral.SetFloat("_Speed", flashingFreq);
		if (!IsSmallScreen()) {
			Camera.main.gameObject.AddComponent<HighlightingEffect>();
			Camera.main.gameObject.GetComponent<HighlightingEffect>()._blurIntensity = 0.4f;
		} else {
			//低配机把高亮项目关了 
			GameObject projectors = GameObject.Find("Projectors");
			if (projectors != null) {
				projectors.SetActiveRecursively(false);
			}
			
		}
	}

	/// <summary>
	/// With clearOld false the lists are only forgotten, so the listed parts keep the highlight
	/// material.
	/// </summary>
	public void ClearHighlight( bool clearOld = true)
	{
		if (clearOld) {
			for (int i = 0; i < lastHighMList.Count; i++) {
				lastHighOList[i].renderer.material = lastHighMList[i];
				
				if (!IsSmallScreen()) {
					if (lastHighOList[i].GetComponent<HighlightableObject>() != null) {
						lastHighOList[i].GetComponent<HighlightableObject>().FlashingOff();
					}
				}
			}
		}
		
		lastHighOList.Clear();
		lastHighMList.Clear();
	}



	public void HighLightBoard( HitPoint hp)
	{
		// Each call first undoes the previous highlight, so only the latest hit is ever lit.
		ClearHighlight(true);

		if (target == null) {
			return;
		}

		// For area 20 and mul 3, baseName is "Board_20" and detailName is "Board_20_3".
		string baseName = "Board_" + hp.area;
		string detailName = baseName + "_" + hp.mul;
		switch( target.name)
		{
		case "BoardSell_01":
		case "BoardSell_03":
		case "BoardSell_02":
		case "BoardSell_04":
		case "Board501_01":
		case "BoardStage_02":
			// Area 25 has its own part layout on some boards, so it is handled in the else branch.
			if (hp.area != 25) {
                // A single (mul 1) area is split into parts _1 and _0. For area 20 this lights
                // Board_20_1_1 and Board_20_1_0, and in a StageGame it also lights Board_20_2 and
                // Board_20_3.
                if (hp.mul == 1) {
                    this.HighLight(detailName + "_1");
                    this.HighLight(detailName + "_0");
                    if (this is StageGame) {
                        this.HighLight(baseName + "_2");
                        this.HighLight(baseName + "_3");
                    }
                } else {
                    this.HighLight(detailName);
                }
            } else {
                if (hp.mul == 1) {
                    switch (target.name) {
                        case "BoardSell_02":
                            this.HighLight(detailName + "_0");
                            this.HighLight(detailName + "_1");
                            this.HighLight(detailName + "_2");
                            this.HighLight(detailName + "_3");
                            break;
                        case "BoardSell_03":
                            this.HighLight(detailName + "_0");
                            this.HighLight(detailName + "_1");
                            this.HighLight(baseName + "_2_0");
                            this.HighLight(baseName + "_2_1");
                            break;
                        default:
                            this.HighLight(detailName);
                            this.HighLight(baseName + "_2");
                            break;
                    }
                } else {
                    switch (target.name) {
                        case "BoardSell_03":
                            this.HighLight(detailName + "_0");
                            this.HighLight(detailName + "_1");
                            break;
                        default:
                            this.HighLight(detailName);
                            break;
                    }
                }
            }
			break;
		// On this board each part is split into sub-parts. Mul 1 outside area 25 lights twelve
		// parts across multipliers 1, 2 and 3, and any other mul lights detailName_0 to
		// detailName_2.
		case "BoardStage_01":
            if (hp.mul == 1) {
                if (hp.area == 25) {
                    this.HighLight(detailName);
                } else {
                    this.HighLight(detailName + "_0_0");
                    this.HighLight(detailName + "_0_1");
                    this.HighLight(detailName + "_1_0");
                    this.HighLight(detailName + "_1_1");
                    this.HighLight(detailName + "_0_2");
                    this.HighLight(detailName + "_1_2");

                    this.HighLight(baseName + "_2_0");
                    this.HighLight(baseName + "_3_0");
                    this.HighLight(baseName + "_2_1");
                    this.HighLight(baseName + "_3_1");
                    this.HighLight(baseName + "_2_2");
                    this.HighLight(baseName + "_3_2");



                }
            } else {
                for (int i = 0; i < 3; i++) {
                    this.HighLight(detailName + "_" + i);
                }
            }
			break;

		// This board ignores mul, which matches GetHitPoint always setting mul 1 for it.
		case "BoardHS_01":
			this.HighLight(baseName);
			break;

		// Other boards, such as golf and snooker, are only cleared and get no highlight.
		default:

			break;
		}
	}

	/// <summary>
	/// A name with no matching child is skipped silently, which is why HighLightBoard can list
	/// parts that a given board lacks. target must be set before this is called.
	/// </summary>
	public void HighLight(string name)
	{
		Transform part = target.transform.FindChild(name);
        if (part == null) 
            return;
		GameObject go = part.gameObject;
		lastHighOList.Add(go);
		// The current material is stored before the swap so that ClearHighlight can restore it.
		lastHighMList.Add(go.renderer.material);
		go.renderer.material = highlightMateral;
		
		if (!IsSmallScreen()) {
			// The component is added once per part and reused; ReinitMaterials runs on every call
			// so that it picks up the newly swapped material.
			if (go.GetComponent<HighlightableObject>() == null) {
				go.AddComponent<HighlightableObject>();
				go.GetComponent<HighlightableObject>().FlashingParams(flashingColorMin, flashingColorMax, flashingFreq);
			}
            go.GetComponent<HighlightableObject>().ReinitMaterials();
            go.GetComponent<HighlightableObject>().FlashingOn();
		}
	}

    public void Start()
    {
        
    }
    /// <summary>
    /// After 0.5 s the dart is hidden and, if the hit object is still active, its parent is
    /// deactivated with all of that parent's children.
    /// </summary>
    private IEnumerator DelayRemoveBall(GameObject obj, GameObject dart)
    {
        yield return new WaitForSeconds(0.5f);
        dart.GetComponent<Dart>().Hide();
        
        if (obj != null && obj.active == true) 
        {
            Transform trans = obj.transform.parent;
            if (trans.gameObject != null)
            {
                trans.gameObject.SetActiveRecursively(false);
            }
        }
  
        
    }

    /// <summary>
    /// Returns at once; WaitForSeconds uses scaled time, so a Pause (timeScale 0) holds back the
    /// removal.
    /// </summary>
    protected void RemoveBall( GameObject obj, GameObject dart)
    {
        StartCoroutine(DelayRemoveBall(obj, dart));
    }

	void Update()
	{
	}

	//Android低配机上不支持高亮插件
	internal static bool IsSmallScreen()
	{
        // Awake, ClearHighlight and HighLight use this to skip the HighlightingEffect components.
        return !AndroidManager.Instance.IsHigherThan23();
    }

    
    public DartsManager GetDartManager()
    {
        return dartsManager;
    }

    public virtual void GameON()
    {

    }

     
    public abstract void HitSomething(GameObject thing,GameObject dart);


    public virtual void Pressed()
    {
    }
    
    public virtual void PressUp(bool removeFinger = true)
    {


    }

     


    public virtual void CameraMoveOver()
    {

    }


    /// <summary>
    /// timeScale is global, so this also freezes deltaTime-driven motion such as GamePath's
    /// coroutines; Continue sets it back to 1.
    /// </summary>
    public virtual void Pause()
    {
        Time.timeScale = 0.0f;
    }
    public virtual void Continue()
    {
        Time.timeScale = 1.0f;
    }

    public GameObject GetTargetObject()
    {
        return target;
    }


	/// <summary>
	/// Null objects and objects outside the Board layer give a default HitPoint. Otherwise the name
	/// is split on '_', so "Board_5_2" gives area 5 and mul 2. int.Parse throws if a needed field
	/// is missing or not a number.
	/// </summary>
	public  HitPoint GetHitPoint( GameObject obj)
	{
        HitPoint hp = new HitPoint();
        
        boardLayer = LayerMask.NameToLayer("Board");
        if (obj == null || obj.layer != boardLayer)
            return hp;
        string name = obj.name;
        String[] splits = name.Split('_');

		
		// Instantiated prefabs carry "(Clone)", which is stripped so that the case labels match.
		string targetName = target.name.Replace("(Clone)", string.Empty);

		
		switch( targetName)
		{
		case "Board501_01":
		case "BoardSell_01":
		case "BoardSell_02":
		case "BoardSell_03":
		case "BoardSell_04":
		case "BoardStage_01":
		case "BoardStage_02":
			int area = int.Parse(splits[1]);
			int mul = int.Parse(splits[2]);
			hp.Set(area, mul);
			break;
		case "BoardHS_01":
            area = int.Parse(splits[1]);
			hp.Set(area, 1);
			break;
		case "Board_Snooker":

            if (splits.Length > 1)
            {
                area = int.Parse(splits[1]);
                hp.Set(area, 1);
            }
			break;
		// An optional fourth field of "1" marks water: "Golf_3_1_1" gives area 3, mul 1 and
		// isWater true.
		case "Board_Golf":
			area = int.Parse(splits[1]);
			mul = int.Parse(splits[2]);
			hp.Set(area, mul);
            if( splits.Length==4)
            {
                hp.isWater = splits[3].Equals("1");
            }
			break;
		case "BonusDartBoard":
			 area = int.Parse(splits[1]);
            hp.Set(area, 1);
			break;
		default:

            // Balloon targets: when target's name starts with "Group_", the number comes from the
            // hit object's parent, so "balloon_7(Clone)" gives area 7 and mul 1.
            if (targetName.StartsWith("Group_") && obj.transform.parent != null )
            {
                string subName = obj.transform.parent.gameObject.name;
                if (subName.StartsWith("balloon"))
                {

                    subName = subName.Replace("(Clone)", string.Empty);
                    splits = subName.Split('_');
                    if (splits.Length > 1)
                    {
                        hp.Set(int.Parse(splits[1]), 1);
                    }
                }
            }
			break;
		}
        return hp;
	}
    public void OnDestroy()
    {
        UnityEngine.Object.Destroy(target);
    }

    public abstract bool AllowNewThrow();
    public abstract void Replay();
}
