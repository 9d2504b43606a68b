/*
 * Pulses the object's x and y scale between minRadius and just above 0.99, and sets the material's
 * alpha to 1 minus the scale, never below 0.2. Start takes the length of each sweep from the
 * current dart's shop entry.
 */
using UnityEngine;
using System.Collections.Generic;
using jalriNor.Cs;
using jalriNor.Excel;

public class SightStar : MonoBehaviour {

	private Vector3 tmp;
	private float time=0.5f; // loop time

	private float minRadius=0.02f;//final radius;

	private Material material;

	private Color tmpColor=new Color();

	private bool scaleBig=false;

	private Dictionary<string,DartsShop> map; 


	// Use this for initialization
	void Start () {
		tmp=transform.localScale;
		map = Singleton<ConfigData>.Instance.GetDartShopMap();
		DartsShop shop;
		
		map.TryGetValue(Singleton<GameContext>.Instance.currentdart, out shop);
		if(shop!=null){
			// Example: accracy 0.6 and stable 0.4 give 1-0.5+0.38 = 0.88, so each frame moves the
			// scale by deltaTime/0.88 and one sweep takes about 0.88 seconds.
			time=1-(shop.accracy+shop.stable)/2+0.38f;	
		}
		

		
		material=gameObject.renderer.material;
		tmpColor=material.color;
	}
	
	// Update is called once per frame
	void Update () {

		//frame update time
		float value=Time.deltaTime/time;

		if(scaleBig){
			tmp.x+=value;
			tmp.y+=value;
		
			if(tmp.x>0.99f){
				scaleBig=false;	
			}

				
		}else{
			tmp.x-=value;
			tmp.y-=value;

			if(tmp.x<minRadius){
				scaleBig=true;
			}

		}

		transform.localScale=tmp;

		tmpColor.a=1-tmp.x;

		if(tmpColor.a<0.2f){
			tmpColor.a=0.2f;
		}

		material.color=tmpColor;
	}

	
	
}
