using UnityEngine;

public class force : MonoBehaviour {
	
	public GameObject ball;
 	public GameObject fontT;
	public int ForceX;
	public int ForceZ;
	public Vector3 dir = Vector3.zero;
	
  public static float startDir;	
	bool released;
	
	void Update () {
		if(Input.GetMouseButtonUp(0)) released = true;  //kept for the next physics step
	}
	
	void FixedUpdate () {
		
		if(Time.frameCount%1==0){
			
		if(released && FontTFollow.ballStatic==1 && GamePlay.playIng==true){ //lunch the ball
			//pc rim
			FontTFollow.ballStatic = 0;
			ForceX = (int)(Mathf.Sin(Mathf.Deg2Rad*fontT.transform.eulerAngles.y)*(500+FontTFollow.DistanceM*40)
			                	*(1+GamePlay.speed*0.005f));	
			ForceZ = (int)(Mathf.Cos(Mathf.Deg2Rad*fontT.transform.eulerAngles.y)*(500+FontTFollow.DistanceM*40)
			                	*(1+GamePlay.speed*0.005f));
			
			ball.rigidbody.AddForce(0-ForceX,0,0-ForceZ);
			}
		released = false;
		
		dir.x = -Input.acceleration.y * 100;
		if(dir.x<5 && dir.x>-5)dir.x = 0;
		if(dir.x >70)dir.x = 70;  //max speed
		if(dir.x <-70)dir.x = -70;  //min speed
		
		
		dir.z = Input.acceleration.x * 100 - startDir;
		if(dir.z<5 && dir.z>-5)dir.z = 0;
		if(dir.z >70)dir.z = 70;  //max speed
		if(dir.z <-70)dir.z = -70;  //min speed
			
		//unity pc - + , mobilephone + +	
		
		if(GamePlay.playIng==true)  ball.rigidbody.AddForce(dir.x,0,dir.z); //start lunch

		if(ball.transform.localPosition.y>5.5f)  //prevent great power for phone (keyboard over)
		ball.transform.localPosition -= new Vector3(0, 0.8f, 0);
	
		}
	}  
 }
