/*
 * Destroys its own GameObject five seconds after it starts.
 */
using UnityEngine;

[System.Serializable]
public class PS : MonoBehaviour{
   public virtual void Start()
    {
        Destroy(gameObject, 5);
    }
}
