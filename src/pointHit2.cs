using UnityEngine;
using System.Collections;

public class pointHit2 : MonoBehaviour {

	public GameObject maze;
	public GameObject ball;
	public GUITexture loadBack;
	public GameObject bridge2;
	public GameObject CheckMission;
	public GameObject CheckEndFix;
		
	public bool Hited;
	public GameObject mainCamera;
	public GameObject startPoint;
	public GameObject loading_txt;
	
	IEnumerator OnTriggerEnter(Collider other) {
		
		if(Time.frameCount%1==0){
	if(other.gameObject.name == "bomb" && Hited==false){
		
			Hited = true;	
		float	a	= 6.4f;
		Vector3	b	= CheckMission.transform.localPosition;
			b.y = a;
			CheckMission.transform.localPosition = b;
		
			GamePlay.stopCountUp = true;
		
			yield return new WaitForSeconds(2);
			CheckEndFix.collider.isTrigger = true;
			CameraMove.checkEnd = true;
		
				for(int i=0;i<15;i++){
				
					ball.rigidbody.AddForce(0,0,500);
					yield return new WaitForSeconds(0.1f);
				}
		
			nextGame();
		 
		 		}
		
		}//frame%
	} //trigger enter
	
	public virtual void nextGame(){
		
			startPoint.SetActiveRecursively(false);
			
			ball.transform.localPosition = new Vector3(0.0f, 9.4f, -10);
		
			GamePlay.nextStage = true;
			GamePlay.gameLevel++;
			GamePlay.playIng = false;
			
			StartCoroutine(startGame());
		
		    CameraMove.checkEnd = false;
		    bridge2.transform.localPosition = new Vector3(1.58f, 0.13f, -12.9f);
		
	}//nextGame
	
	
	public virtual IEnumerator startGame(){
		
		float	a	= 0.5f;
		Color	c	= loadBack.color;
			c.a = a;
		loadBack.color = c;
		
		for(int i=0;i<10;i++){
			
			float	b	= loadBack.color.a+0.05f;
			Color	c2	= loadBack.color;
			c2.a = b;
			loadBack.color = c2;
			
			yield return new WaitForSeconds(0.05f);
			
			}
			
	GamePlay.starNum = 0;
			
	float	d	= 0.45f;
	Vector3	c3	= loading_txt.transform.localPosition;
		c3.y = d;
		loading_txt.transform.localPosition = c3;
		
	 mainCamera.audio.mute = false;
	 mainCamera.audio.Stop();
		
  	 CheckEndFix.collider.isTrigger = false;
		
	 Hited = false;
	
	 CameraMove.checkEnd = false;
	} //start
}
