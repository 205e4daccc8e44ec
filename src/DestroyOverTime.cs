/*
 * Removes its GameObject a set delay after Start begins, by yielding inside the Start coroutine.
 */
using UnityEngine;

// Destroys this GameObject after waitSeconds.
[System.Serializable]
public class DestroyOverTime : MonoBehaviour {
    public float waitSeconds;
    public DestroyOverTime()
    {
        
    }
    public virtual System.Collections.IEnumerator Start () {
        // Waits in scaled game time.
        yield return new WaitForSeconds (waitSeconds);
        Object.Destroy (this.gameObject);
    }
    public virtual void Main()
    {
    }
}
