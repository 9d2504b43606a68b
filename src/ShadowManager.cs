/*
 * Keeps a pool of shadow objects that follow darts in flight. ShadowADart gives the next slot,
 * round-robin, to a dart and stores offsets worked out from its goal. Update then places each
 * slot's shadow at its target plus a fixed offset and that slot's own offset, turned to face the
 * target. StopShadowDart points the slot back at defaultShadowObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShadowManager : MonoBehaviour {
	
	public List<CharacterShadow> shadowList;
	public GameObject defaultShadowObject;

	private int index=0;
	private Vector3 OffSet =new Vector3(0,0.12f,-0.5f);
	
	private float[] offx=new float[11];
	
	private float[] offy=new float[11];
	
	private Vector3 tmp=Vector3.zero;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
		//show dart shadow on board;
		for(int i=0;i<shadowList.Count;i++){
			CharacterShadow shadow=shadowList[i];
			GameObject obj=shadow.target;
			if(obj!=null){
				
				tmp=obj.transform.position;
				tmp+=OffSet;
				tmp.x+=offx[i];
				tmp.y+=offy[i];
				shadow.gameObject.transform.position=tmp;
				shadow.gameObject.transform.LookAt(obj.transform);
			}
		}
	}

	public void ShadowADart(GameObject dart,Vector3 goal){
		Vector3 point=Camera.main.transform.position;

		shadowList[index].target=dart;
		offx[index]=goal.x*-0.5f;
		// The vertical offset grows with how far the goal sits below the camera; a goal level with
		// the camera gives exactly 0.12.
		offy[index]=0.12f+(goal.y-point.y)*(-1.1f);
		index=(index+1)%shadowList.Count;
	}


	public void StopShadowDart(GameObject dart){
		for(int i=0;i<shadowList.Count;i++){
			if(shadowList[i].target==dart){
				shadowList[i].target=defaultShadowObject;
				}
		}
	}
	

}
