/*
 * Keeps a fire effect in front of camera1 and makes bombFire pulse.
 */
using UnityEngine;

public class particleFollow : MonoBehaviour {
	
	public Transform camera1;
	private float yVelocity;
	Vector3 velocity = Vector3.zero;
	
	//--------
	public GUITexture bombFire;
	public bool fireR;
	public float firePosX;
	public float width ;
	public float height ;
	
	
	void Start(){
	 width = Screen.width;
	 height = Screen.height ;
		
	 // For example, at 1920x1080, firePosX is 1.5-1.778=-0.278, which moves the effect about 1.4
	 // units left.
	 firePosX = 1.5f-width/height;
	
	}
	
	
	
	
	void FixedUpdate () {
		
		// The height follows GamePlay.particleFire, with 0.0014 units per step.
		Vector3 movePosM = camera1.TransformPoint(new Vector3(-7.8f+firePosX*5,-2.4f+GamePlay.particleFire*0.0014f, 10.0f));
		
		if(CameraMove.LookP!=0)  transform.position = movePosM;
		
		transform.LookAt(camera1);
		
	}
	//------
	
	void Update () {
		
		// Random.Range(1,5) gives 1 to 4, so each pulse step runs on an irregular frame.
		if(Time.frameCount%Random.Range(1,5)==0){
		
		// fireR flips direction: alpha falls by 0.1 down to about 0.35 while the colour brightens,
		// then rises back to 1 while it darkens.
		if(bombFire.color.a>0.35f && fireR==false){
			Color fadeColor = bombFire.color;
			fadeColor.a -= 0.1f;
			fadeColor.r +=0.015f;
			fadeColor.g +=0.015f;
			fadeColor.b +=0.015f;
			bombFire.color = fadeColor;}
		else
		fireR = true;
			
			if(bombFire.color.a<1 && fireR==true){
			Color glowColor = bombFire.color;
			glowColor.a += 0.1f;
			glowColor.r -=0.015f;
			glowColor.g -=0.015f;
			glowColor.b -=0.015f;
			bombFire.color = glowColor;}
		else
		fireR = false;
			
		}
		
		
		
	}
	
}
