/*
 * Trigger logic for a maze point. When the point is a collector, it scores powerballs and stars.
 * Otherwise it moves itself randomly away from overlapping objects and stays inside the grid.
 */
using UnityEngine;

public class pointHit : MonoBehaviour {

	public GameObject starstar;
	public GameObject waterF;
	public bool checkLastWalll;
	public bool waterEffect;
	public bool checkE;
	public bool starE;
	public bool powerball;
	/// <summary>
	/// Unless powerball is true, OnTriggerEnter does nothing at all.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		
	if(powerball==true){
		 
		if(Time.frameCount%1==0){	
			
		if(other.gameObject.name == "powerball(Clone)" && waterEffect==false && checkE==false &&
			checkLastWalll == false					){  
			
			         // The else covers only the scoreBasic line. The display and streak lines
			         // after it run for every powerball. For example, with getPointT=3, this adds
			         // 21, and countDisplayScore becomes 44.
			         if(GamePlay.getPointT>0) 
						GamePlay.getpoint += 7*GamePlay.getPointT; 
					 else
						GamePlay.getpoint += GamePlay.scoreBasic;
						// The countdown gets shorter as the streak grows, and it is clamped at 10
						// from getPointT 20 on.
						GamePlay.countDisplayScore = 50-GamePlay.getPointT*2;
						if(GamePlay.countDisplayScore<10) GamePlay.countDisplayScore = 10;
						GamePlay.getPointT++;
					 
					Instantiate(starstar,transform.localPosition,Quaternion.identity);
					  
					 Destroy(other.gameObject); //delectGameobject
					   
			}
		
		// Only points marked checkE end the count when the bomb reaches them.
		if(other.gameObject.name == "bomb" && checkE==true){ 
			CameraMove.checkEnd = true;  //finish counting
		
		}
		 
		}  //frame%
			
		// Stars add to starNum and reset the display countdown but leave getPointT unchanged.
		if(other.gameObject.name == "star(Clone)"){  
			
		     GamePlay.starNum+=1;
			GamePlay.countDisplayScore = 50-GamePlay.getPointT*2;
			if(GamePlay.countDisplayScore<10) GamePlay.countDisplayScore = 10;
			Instantiate(starstar,transform.localPosition,Quaternion.identity);
					 Destroy(other.gameObject); //delectGameobject
			 
			   }
			
		} //powerball
	}
	
	 
	
	void OnTriggerStay (Collider other) {
		
		// This runs only on every third frame while stopChecking is false.
		if(Time.frameCount%3==0 && GamePlay.stopChecking == false){
			
		// Last-wall points clear tips and walls they overlap during play.
		if(other.gameObject.name == "tip(Clone)" && waterEffect==false && GamePlay.stopChecking == false &&
			checkLastWalll == true && GamePlay.playIng == true){  
		
		 Destroy(other.gameObject); //delectGameobject
		
		}
		
		if(other.gameObject.name == "wall4(Clone)" && waterEffect==false && GamePlay.stopChecking == false){  
					
		if(checkLastWalll == true &&  
		     GamePlay.playIng == true){
		 other.gameObject.active = false; }
		
		// Other points move themselves instead. The integer Range gives -2 to 1 on each axis.
		if(checkLastWalll == false){
		
		transform.localPosition +=  new Vector3(Random.Range(-2,2),0,Random.Range(-2,2));
		
		checkOutArea();
		
		} //random
		
		}
		
		
		//random test
		
		if(other.gameObject.name == "tip(Clone)" && checkLastWalll == false){  	
		transform.localPosition +=  new Vector3(Random.Range(-2,2),0,Random.Range(-2,2));		
		checkOutArea();}
		
		if(other.gameObject.name == "powerball(Clone)" && checkLastWalll == false){  	
		// The float Range allows the full -3 to 3.
		transform.localPosition +=  new Vector3(Random.Range(-3f,3f),0,Random.Range(-3f,3f));		
		checkOutArea();}
		
		if(other.gameObject.name == "star(Clone)" && checkLastWalll == false){  	
		transform.localPosition +=  new Vector3(Random.Range(-3f,3f),0,Random.Range(-3f,3f));		
		checkOutArea();}
		
	}
		
		// This sits outside the every-third-frame block and runs on every eighth frame while the
		// bomb stays inside.
		if(Time.frameCount%8==0 && other.gameObject.name == "bomb"){ 
		
		if(waterEffect==true){	
			Instantiate(waterF,other.gameObject.transform.localPosition,Quaternion.identity); // 2F bent
			}
		
		}
		
		
	} //void triger stay
	
	/// <summary>
	/// The allowed range per axis is -tileSize/2 to size*tileSize-tileSize/2. Each out-of-range
	/// axis is pushed back by half a tile, once per call.
	/// </summary>
	public virtual void checkOutArea(){
		
		//---------------X trans
		if(transform.localPosition.x>GamePlay.width*testT.tileSize-testT.tileSize/2)
		transform.localPosition -= new Vector3(testT.tileSize/2, 0, 0);
		
		if(transform.localPosition.x<-testT.tileSize/2)
		transform.localPosition += new Vector3(testT.tileSize/2, 0, 0);
  
		//----------------Z
		if(transform.localPosition.z>GamePlay.height*testT.tileSize-testT.tileSize/2)
		transform.localPosition -= new Vector3(0, 0, testT.tileSize/2);
		
		if(transform.localPosition.z<-testT.tileSize/2)
		transform.localPosition += new Vector3(0, 0, testT.tileSize/2);



		//----------------
	}
}
