/*
 * Lets the user choose a texture for the model from three saved PNG images, or switch to an origin
 * panel or a drawing panel. SkinButtonPress opens the skin set and puts thumbnails of the saved
 * images onto the three skin buttons, as many as the "SaveTimes" player preference says exist.
 * Choosing a skin hides all three panels and shows the chosen one. For a saved image it also loads
 * the file onto loadT1, loadT2 and loadT3, then returns to the main buttons. Files are read from
 * /sdcard/DCIM/RegionCapture, named SaveImageName followed by the slot number.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

[System.Serializable]
public class Skin : MonoBehaviour{

	public GameObject SkinButton;
	public GameObject SkinSet;
	public GameObject SaveButton;
	
	public Button Skin1Button;
    public Button Skin2Button;
    public Button Skin3Button;
	
	//Choose
	public int skinSlot;
	public GameObject originPanel;
	public GameObject loadT;
	
	public GameObject loadT1;
	public GameObject loadT2;
	public GameObject loadT3;
	
	
	public GameObject Draw;
	
	//Save texture
	public int savetimes;
	
	public string SaveImageName;
    string screensPath;
    public string imagePath;
	
	
	public virtual void LoadButtonSkin(){
		// Any count above 2 loads all three slots; 0, or a missing key (which GetInt reads as 0),
		// loads none.
		savetimes=PlayerPrefs.GetInt("SaveTimes");
		if(savetimes==0)
			return;
		else if(savetimes==1){
			LoadDrawTextureToButton(1);
		
		}else if(savetimes==2){
			LoadDrawTextureToButton(1);
			LoadDrawTextureToButton(2);
		}
		
		else{
			LoadDrawTextureToButton(1);
			LoadDrawTextureToButton(2);
			LoadDrawTextureToButton(3);
		}
		
	}
	
	
	public virtual void SkinButtonPress(){
	
		SaveButton.SetActive(false);
		SkinButton.SetActive(false);
		SkinSet.SetActive(true);
		
		LoadButtonSkin();
		
	}
	
	public virtual void CanButtonPress(){
		SaveButton.SetActive(true);
		SkinButton.SetActive(true);
		SkinSet.SetActive(false);
	}
	
	public virtual void OriginButtonPress(){
		// Clearing all three panels first leaves only the selected one visible.
		AllActiveSetFalse();
		originPanel.SetActive(true);
		CanButtonPress();
		
	}
	
	public virtual void DrawButtonPress(){
		AllActiveSetFalse();
		Draw.SetActive(true);
		CanButtonPress();
	
	}
	
	public virtual void Skin1ButtonPress(){
		AllActiveSetFalse();
		loadT.SetActive(true);
		LoadDrawTexture(1);
		CanButtonPress();
	
	
	}
	
	public virtual void Skin2ButtonPress(){
		AllActiveSetFalse();
		loadT.SetActive(true);
		LoadDrawTexture(2);
		CanButtonPress();
	}
	
	public virtual void Skin3ButtonPress(){
		AllActiveSetFalse();
		loadT.SetActive(true);
		LoadDrawTexture(3);
		CanButtonPress();
	}
	
	
	public virtual void AllActiveSetFalse(){
		originPanel.SetActive(false);
		loadT.SetActive(false);
		Draw.SetActive(false);
	}
	
					

	public virtual int LoadDrawTexture(int number)
    {
		print(number);
		
        // The path is set on first use and reused afterwards; CreateDirectory does nothing if the
        // folder already exists.
        if(screensPath == null)
			{
            screensPath = "/sdcard/DCIM/RegionCapture";
			Directory.CreateDirectory(screensPath);
			}
		
		
		
        // Example: SaveImageName "img" and number 2 give /sdcard/DCIM/RegionCapture/img2.png.
        imagePath = screensPath + "/" + SaveImageName + number.ToString() + ".png";
		
		
		Texture2D tex = null;
		
		
        byte[] fileData = null;
        
		
		if (File.Exists(imagePath))
        {
			print(File.ReadAllBytes(imagePath));
            fileData = File.ReadAllBytes(imagePath);
            // LoadImage replaces the 2x2 size with the decoded image's dimensions.
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); 
            // The same texture goes onto all three objects' materials, whichever slot was chosen.
            loadT1.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
			loadT2.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
			loadT3.GetComponent<Renderer>().material.SetTexture("_MainTex", tex);
	
          
        }
		
		else
			print("funck");
		

        return 0;

    }
	
		

	public virtual int LoadDrawTextureToButton(int number)
    {
		if(screensPath == null)
			{
            screensPath = "/sdcard/DCIM/RegionCapture";
			Directory.CreateDirectory(screensPath);
			}
		
		
		
        imagePath = screensPath + "/" + SaveImageName + number.ToString() + ".png";
		
		
		Texture2D tex = null;
		
		
        byte[] fileData = null;
		
		  fileData = File.ReadAllBytes(imagePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData); 
        
		
		
		
        
		if (tex != null)
        {
			
			// The slot number picks which button receives the sprite; numbers other than 1 to 3
			// assign nothing.
			if(number == 1){
				Sprite sprite  = Sprite.Create(tex, new Rect(0,0,511,512), new Vector2(50,50));
				Skin1Button.image.sprite=sprite;
				print("load button texture 1 sucess");
			}
				
			else if(number == 2){
				Sprite sprite = Sprite.Create(tex, new Rect(0,0,511,512), new Vector2(50,50));
				Skin2Button.image.sprite=sprite;
				print("load button texture 2 sucess");
			}
			else if(number == 3){
				Sprite sprite = Sprite.Create(tex, new Rect(0,0,511,512), new Vector2(50,50));
				Skin3Button.image.sprite=sprite;
				print("load button texture 3 sucess");
			}
          
        }
		
		else
			print("funck");
		

        return 0;

    }
	

}
