/*
 * Starts loading the "select" scene asynchronously and, every frame while it loads, shows loadT
 * and fills progressBar with the load progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class SceneLoader : MonoBehaviour{
	
		public Text loadingLabel;
    public GameObject loadT;

    public Image progressBar;
    AsyncOperation async;

    public virtual void Update()
    {
        if (async != null)
        {
            loadT.SetActive(true);
            progressBar.fillAmount = async.progress;

        }
    }
   public virtual void Back()
    {
        async = Application.LoadLevelAsync("select");
    }
}
