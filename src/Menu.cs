/*
 * Spawns one particle-effect prefab at the position and rotation of the object tagged "Emi", after
 * destroying an existing object tagged "Partical", and toggles a bottom bar of buttons. Each
 * Create method also hides the bar and clears openbar, so the next OpenMenu call shows the bar
 * again.
 */
using UnityEngine;


[System.Serializable]
public class Menu : MonoBehaviour{
	public GameObject LowBar;
	public bool openbar;
	public GameObject MainModel;
	
	//Particle effects
	public GameObject heart;
	public GameObject snow;
	public GameObject star;
	public GameObject leaf;
	
	
	
	
	
	
    public virtual void OpenMenu()
    {
		 // Flips openbar so the bar's visibility alternates with each call; this relies on openbar
		 // matching LowBar's current active state.
		 if(openbar)
			openbar=false;
			else
			openbar=true;
		
		
		LowBar.SetActive(openbar);
		
    }
	
	
	public virtual void CreateHeart()
	{
	     DestoryPartical();
		MainModel=GameObject.FindGameObjectWithTag("Emi");
		// With no "Emi" object in the scene, nothing is spawned but the bar still closes.
		if(MainModel != null)
		  Instantiate(heart,MainModel.transform.position,MainModel.transform.rotation);
		
		LowBar.SetActive(false);
		
		openbar=false;
		
	}
	
	public virtual void CreateSnow()
	{
	    DestoryPartical();
		MainModel=GameObject.FindGameObjectWithTag("Emi");
		if(MainModel != null)
		  Instantiate(snow,MainModel.transform.position,MainModel.transform.rotation);
		
		LowBar.SetActive(false);
		
		openbar=false;
	}
	
	
	public virtual void CreateStar()
	{
		DestoryPartical();
		MainModel=GameObject.FindGameObjectWithTag("Emi");
		
		if(MainModel != null)
		  Instantiate(star,MainModel.transform.position,MainModel.transform.rotation);
		
		LowBar.SetActive(false);
		
		openbar=false;
	}
	
	public virtual void CreateLeaf()
	{
	    DestoryPartical();
		MainModel=GameObject.FindGameObjectWithTag("Emi");
		
		if(MainModel != null)
		  Instantiate(leaf,MainModel.transform.position,MainModel.transform.rotation);
		
		LowBar.SetActive(false);
		
		openbar=false;
	}
	
	
	public virtual void DestoryPartical()
	{
		GameObject particle;
		// Only the one object this lookup returns is removed; if several carry the tag, the others
		// remain.
		particle=GameObject.FindGameObjectWithTag("Partical");
		
		if(particle != null)
		    Destroy(particle);
	}
	
	
	
}
