/*
 * Scales the object with a two-finger pinch and resets it on a double tap. Each frame with exactly
 * two touches, the change in distance between the fingers, times perspectiveZoomSpeed, is
 * subtracted from every scale axis. Each axis is then clamped between half and three times
 * ModelSize. A second mouse-button press within delay seconds of the first restores a uniform
 * ModelSize scale and a Y rotation of ModelRotateY.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class Zoom : MonoBehaviour{
	
	public float perspectiveZoomSpeed = 0.5f;
	public float ModelSize;
	public float ModelRotateY;
	public bool one_click;
	public bool timer_run;
	public float timer;
	public float delay = 0.3f;
	public float time2;
	
    public virtual void Update()
    {
		
	
	if(Input.touchCount == 2)
	{
	  print(Input.touchCount);
		
	  Touch touchZero = Input.GetTouch(0);
      Touch touchOne = Input.GetTouch(1);
	  
	  Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
	  Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
	  
	  float prevTouchDeltaMag = (touchZeroPrevPos-touchOnePrevPos).magnitude;
	  float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
	  
	  // Positive when the fingers move together, so the scale shrinks; negative when they spread
	  // apart. Example: the distance falls from 200 to 190 pixels, the difference is 10, and at
	  // speed 0.5 each axis shrinks by 5.
	  float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
		
		////zoom function-xScale
		  float scalex = transform.localScale.x - deltaMagnitudeDiff * perspectiveZoomSpeed;
                    Vector3 sx = transform.localScale;
                    sx.x = scalex;
            transform.localScale = sx;

                      // Clamping after each axis update keeps scale between ModelSize/2 and
                      // ModelSize*3; with ModelSize 1, that is between 0.5 and 3.
                      float clampedX = Mathf.Clamp(transform.localScale.x, ModelSize/2,
                        ModelSize*3);
                    Vector3 ex = transform.localScale;
                    ex.x = clampedX;
               transform.localScale = ex;
			    
		
		
		////zoom function-yScale
		  float scaley = transform.localScale.y - deltaMagnitudeDiff * perspectiveZoomSpeed;
                    Vector3 ey = transform.localScale;
                    ey.y= scaley;
            transform.localScale = ey;

                      float clampedY = Mathf.Clamp(transform.localScale.y, ModelSize/2,
                        ModelSize*3);
                    Vector3 eyy = transform.localScale;
                    eyy.y= clampedY;
               transform.localScale = eyy;
			   
			   
		////zoom function-zScale
		  float scalez = transform.localScale.z - deltaMagnitudeDiff * perspectiveZoomSpeed;
                    Vector3 ez = transform.localScale;
                    ez.z= scalez;
            transform.localScale = ez;

                      float clampedZ = Mathf.Clamp(transform.localScale.z, ModelSize/2,
                        ModelSize*3);
                    Vector3 ezz = transform.localScale;
                    ezz.z= clampedZ;
               transform.localScale = ezz;
	}
		
		
		
		
		
		
		if(Input.GetMouseButtonDown(0)) {
        if(!one_click) {
           // first click no previous clicks
           one_click = true;
            timer = Time.time;
            time2 = 0;
				
        }
		
        else {
             // found a double click, now reset
			 if( Time.time - timer > delay )
                one_click = false;
			 else{
            transform.localScale = new Vector3(ModelSize, ModelSize, ModelSize);
			Quaternion target = Quaternion.identity;
			target.eulerAngles = new Vector3(0,ModelRotateY,0);
			
		    transform.localRotation =target; 
			
			one_click=false;
			 }
		 		 
        }
		
		
			
				
		
    }
	
	// A pending first tap expires after 0.5 s of accumulated frame time. time2 restarts with each
	// first tap.
	if(one_click){
		time2+= Time.deltaTime;
		if(time2>=0.5f){
			one_click = false;
			time2=0;
	
		    
		}
	}
	
	}	
}
