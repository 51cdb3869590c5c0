/*
 * Ends a stage when the bomb reaches the goal, then sets up the next level behind a fading loading
 * screen.
 */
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
	
	/// <summary>
	/// Hited blocks repeat hits until startGame clears it.
	/// </summary>
	IEnumerator OnTriggerEnter(Collider other) {
		
		if(Time.frameCount%1==0){
	if(other.gameObject.name == "bomb" && Hited==false){
		
			Hited = true;	
		Vector3 missionPos = CheckMission.transform.localPosition;
			missionPos.y = 6.4f;
			CheckMission.transform.localPosition = missionPos;
		
			GamePlay.stopCountUp = true;
		
			yield return new WaitForSeconds(2);
			CheckEndFix.collider.isTrigger = true;
			CameraMove.checkEnd = true;
		
				// Fifteen pushes 0.1 s apart carry the ball on for about 1.5 s before nextGame
				// runs.
				for(int i=0;i<15;i++){
				
					ball.rigidbody.AddForce(0,0,500);
					yield return new WaitForSeconds(0.1f);
				}
		
			nextGame();
		 
		 		}
		
		}//frame%
	} //trigger enter
	
	/// <summary>
	/// This advances gameLevel and stops play. startGame runs up to its first wait before checkEnd
	/// is cleared here.
	/// </summary>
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
		
		Color fadeColor = loadBack.color;
			fadeColor.a = 0.5f;
		loadBack.color = fadeColor;
		
		// Alpha goes from 0.5 up to 1.0 in ten 0.05 steps, over about half a second. After that,
		// the stage state is reset.
		for(int i=0;i<10;i++){
			
			fadeColor = loadBack.color;
			fadeColor.a += 0.05f;
			loadBack.color = fadeColor;
			
			yield return new WaitForSeconds(0.05f);
			
			}
			
	GamePlay.starNum = 0;
			
	Vector3 loadingPos = loading_txt.transform.localPosition;
		loadingPos.y = 0.45f;
		loading_txt.transform.localPosition = loadingPos;
		
	 mainCamera.audio.mute = false;
	 mainCamera.audio.Stop();
		
  	 CheckEndFix.collider.isTrigger = false;
		
	 Hited = false;
	
	 CameraMove.checkEnd = false;
	} //start
}
