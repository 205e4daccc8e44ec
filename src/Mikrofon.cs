/*
 * Asks the user for webcam and microphone permission, then draws one button per microphone.
 * Pressing a button records five seconds from that device and plays the result through the
 * attached audio source. The started flag ignores further presses until playback's five-second
 * wait ends.
 */
using System;
using System.Collections;

[Serializable]
public class Mikrofon : UnityEngine.MonoBehaviour {
	public	bool             mikkOn;
	public	string           mikkName;
	public	UnityEngine.AudioClip mikkClip;
	public	bool             started;
	public virtual IEnumerator Start() {
		yield return UnityEngine.Application.RequestUserAuthorization(UnityEngine.UserAuthorization.WebCam | UnityEngine.UserAuthorization.Microphone);
		if (UnityEngine.Application.HasUserAuthorization(UnityEngine.UserAuthorization.WebCam | UnityEngine.UserAuthorization.Microphone)) {
			this.mikkOn = true;
		}
		else {
			UnityEngine.Debug.Log("DERP!");
		}
		yield break;
	}
	public virtual void OnGUI() {
		if (this.mikkOn) {
			var firstDevice = 0;
			for (var i = firstDevice; i < UnityScript.Lang.Extensions.get_length((Array)(UnityEngine.Microphone.devices)); ++i) {
				// Buttons stack 50 pixels apart from y 300, so the third device (i = 2) sits at y
				// 400.
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(((UnityEngine.Screen.width / 2) - 150), (300 + (i * 50)), 300, 30), (UnityEngine.Microphone.devices)[i]) && !(this.started)) {
					this.started = true;
					this.StartCoroutine_Auto(this.StartMikk(i));
				}
			}
		}
	}
	public virtual IEnumerator StartMikk(int i) {
		this.mikkName = (UnityEngine.Microphone.devices)[i];
		// This is a non-looping five-second clip at 30000 Hz, and the wait below lets it fill
		// before playback.
		this.mikkClip = UnityEngine.Microphone.Start(this.mikkName, false, 5, 30000);
		yield return new UnityEngine.WaitForSeconds(5f);
		this.audio.clip = this.mikkClip;
		this.audio.Play();
		yield return new UnityEngine.WaitForSeconds(5f);
		this.started = false;
		yield break;
	}
	public virtual void Main() {
	}
}
