/*
 * Starts an asynchronous load of one of four named scenes, or quits the application. Once a load
 * has begun, each frame shows a loading panel and updates a progress bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class Select : MonoBehaviour{
	
	public Text loadingLabel;
    public GameObject loadT;

    public Image progressBar;
    AsyncOperation async;

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        if (async != null)
        {
            loadT.SetActive(true);
            // Progress is a fraction from 0 to 1, the same range fillAmount takes.
            progressBar.fillAmount = async.progress;

        }
    }

    public virtual void Animal()
    {
        async = Application.LoadLevelAsync("Animal");
    }

    public virtual void Food()
    {
        async = Application.LoadLevelAsync("Food");
    }

    public virtual void Traffic()
    {
        async = Application.LoadLevelAsync("Traffic");
    }

    public virtual void Life()
    {
        async = Application.LoadLevelAsync("Life");
    }

    public virtual void Cancel()
    {
        Application.Quit();
    }
}
