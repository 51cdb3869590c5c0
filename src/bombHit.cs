using UnityEngine;
using System.Collections;

public class bombHit : MonoBehaviour {
	
	public AudioClip impact;
	public GameObject warning;
	public bool battleVS;
	
	IEnumerator OnCollisionEnter (Collision collision){
		
		if(Time.frameCount%1==0){	
			
		if(collision.gameObject.name == "wall4(Clone)"){
			
			audio.volume = collision.relativeVelocity.magnitude/25; // adjust the volume on impact force
		
			if(audio.pitch<0.7)audio.pitch = 1.0f;    //setup the pitch
			if(audio.pitch>1)audio.pitch = 1.0f;    //setup the pitch
			audio.pitch = audio.pitch - Random.Range(-0.05f,0.05f); //random ramge the pitch
		
			audio.PlayOneShot(impact);				//1 hit per play
			
			}
			
		if(collision.gameObject.name == "tip(Clone)"){	
			
		if(collision.relativeVelocity.magnitude>5 &&
				battleVS == false){	  
			  rigidbody.drag = 20;
			  GamePlay.countRopeLong = 0;
			 yield return new WaitForSeconds(1);
			 	 rigidbody.drag = 0.8f;
			 }	
			} //tip(Clone)	
		
				if(collision.gameObject.name == "CheckMission") warning.SetActiveRecursively(true);
		}
	}  
	
	 
	
	void Update () {
		
if(Time.frameCount%1==0){
			
		if(Input.GetMouseButtonDown(0))   warning.SetActiveRecursively(false);	//touch to close a warning
		
}
		
	}  //update
}
