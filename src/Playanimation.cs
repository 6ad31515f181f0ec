/*
 * Restarts the Animator's "Move" state from its beginning, or freezes playback by setting speed to
 * zero.
 */
using UnityEngine;

[System.Serializable]
public class Playanimation : MonoBehaviour{
	public Animator anim;
	
	public virtual void Start(){
		
		anim=GetComponent<Animator>();
	}
	
	public virtual void PlayAnimation(){
		anim=GetComponent<Animator>();
		print("playanimation");
		// Speed must be restored here because StopAnimation leaves it at zero.
		anim.speed = 1;
		anim.Play("Move",-1,0);
	}
	
	public virtual void StopAnimation(){
		anim=GetComponent<Animator>();
		print("Stopanimation");
		anim.speed = 0;
	}
}
