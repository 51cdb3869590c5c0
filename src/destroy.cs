/*
 * Handles a maze wall piece once the shared level counters in GamePlay change.
 */
using UnityEngine;

public class destroy : MonoBehaviour {
	
	public bool wallUse;
	public bool wallTip;
	public GameObject tip;
	public Quaternion rotateB = Quaternion.identity;
	 
	public int appearNum;
	
	void Start(){
	  // The integer Range gives 0 to 99.
	  appearNum = Random.Range(0,100);
	}
	
	void Update () {

		
		if(Time.frameCount%1==0){
			if(GamePlay.doneV<GamePlay.gameLevel && wallUse==true && GamePlay.clearAllDone == true){  //all done
				
				Destroy(gameObject); //delete
			
				}
			
		// Tips spawn only when appearNum exceeds 100-(gameLevel-1)*3. At level 1 the threshold is
		// 100, so no tip spawns. At level 5 it is 88, so values 89 to 99 spawn, about 11%.
		if(GamePlay.doneV==GamePlay.gameLevel && wallTip==true && transform.active==true && appearNum>100-(GamePlay.gameLevel-1)*3){  //all done 2
			 
				rotateB.eulerAngles = new Vector3(0,transform.rotation.eulerAngles.y+180,0);
			
				// The first tip is skipped on the far grid edges, and the second, turned 180
				// degrees, is skipped on the near edges.
				if(transform.localPosition.z!=GamePlay.height*testT.tileSize-testT.tileSize/2)
				if(transform.localPosition.x!=GamePlay.width*testT.tileSize-testT.tileSize/2)  //inner
				Instantiate(tip,new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z),
						                transform.rotation);
			
				if(transform.localPosition.z!=-testT.tileSize/2)
				if(transform.localPosition.x!=-testT.tileSize/2)   //outter
				Instantiate(tip,new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z),
						                rotateB);
			
				// Clearing wallTip limits spawning to once.
				wallTip = false;
			  }
		}
		// Pieces without wallUse are deactivated instead of destroyed.
		if(GamePlay.doneV==GamePlay.gameLevel && GamePlay.playIng==true && wallUse==false){  //all done
			 
			gameObject.active = false;
				
		}
		
	}  //update
}
