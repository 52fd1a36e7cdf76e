/*
 * Each frame the object turns toward `other`, takes its local z from iGUICode_Game.TargetBarDay
 * plus 3.1, and drifts sideways inside local x ±0.3. RandomOnF rerolls the drift side every two
 * seconds, and the RandomOn flag allows only one such coroutine at a time.
 */
using UnityEngine;
using System.Collections; 

[System.Serializable]
public class _Zombie3 : MonoBehaviour 
{
   
	public GameObject Player;
	
	
	public float speed = 1.0f;
	public float distance;
	
	
	public bool RandomOn;
	public int MoveSideRamdom;
	
	public float SpeedRandomNum;
	public bool SpeedRandom;
	public int RunAniRandomNum;
	
	public int BarScale;
	public float SmokePosition;
	public Transform other;
	
	
	
	
	

	
	
	void Start()
	{
		RunAniRandomNum = Random.Range(0,2);
	}
	

	
	void Update ()
	{	if(!RandomOn){
		// Raised before StartCoroutine so Update waits the two seconds instead of starting a
		// coroutine every frame.
		RandomOn = true;
		StartCoroutine(RandomOnF());
		}
			transform.LookAt(other.transform.position);
			BarScale = iGUICode_Game.TargetBarDay;
			// Example: TargetBarDay 10 gives 0.31, placing local z at 3.41.
			SmokePosition = BarScale* 0.031f;
			transform.localPosition=new Vector3(transform.localPosition.x,-0.2f,SmokePosition + 3.1f);
				
				// Random.Range(0,3) yields 0, 1 or 2: only 0 drifts left, at 0.2 units per second
				// in the object's own axes.
				if(MoveSideRamdom==0){
					if(transform.localPosition.x>0.3f){}
					else if(transform.localPosition.x<-0.3f){}
					else{transform.Translate(Vector3.left*Time.deltaTime*0.2f);
						}
				}
				else{
					if(transform.localPosition.x>0.3f){}
					else if(transform.localPosition.x<-0.3f){}
					else{transform.Translate(Vector3.right*Time.deltaTime*0.2f);
						}
				}
					
					// Snaps x to ±0.2999 after overshooting, keeping it inside the band the drift
					// checks need.
					if(transform.localPosition.x<0.3f){}
					else{transform.localPosition = new Vector3(0.2999f,transform.localPosition.y,transform.localPosition.z);}
					
					if(transform.localPosition.x>-0.3f){}
					else{transform.localPosition = new Vector3(-0.2999f,transform.localPosition.y,transform.localPosition.z);}
			
			

		

	}
	
	IEnumerator RandomOnF () {
  		MoveSideRamdom = Random.Range(0,3);
        yield return new WaitForSeconds(2);
        RandomOn = false;
    	}
	
	
}
