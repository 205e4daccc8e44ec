/*
 * Shows a full-screen GUI texture overlay for one second while Load runs and keeps the static
 * loadingOn flag true for that time. Start hides it at first.
 */
using System;
					
[Serializable]
public class Loading : UnityEngine.MonoBehaviour {
	[NonSerialized]
	public static bool loadingOn;
	public virtual void Start() {
		this.guiTexture.enabled = false;
	}
	public virtual System.Collections.IEnumerator Load() {
		// The inset is centred: on an 800x600 screen the rect is (-400, -300, 800, 600).
		this.guiTexture.pixelInset = new UnityEngine.Rect((- UnityEngine.Screen.width) / 2, (- UnityEngine.Screen.height) / 2, UnityEngine.Screen.width, UnityEngine.Screen.height);
		Loading.loadingOn = true;
		this.guiTexture.enabled = true;
		yield return new UnityEngine.WaitForSeconds(1f);
		Loading.loadingOn = false;
		this.guiTexture.enabled = false;
		yield break;
	}
	public virtual void Main() {
	}
}
