using UnityEngine;

// The scenes that the scripts load by name, built as Unity's editor would have saved them.
public static partial class Scenes
{
	public static void Register()
	{
		Host.Scene("Samples", Samples);
	}

	// The three sample scripts sit in a scene of their own.
	static void Samples()
	{
		Make.Obj("Pi").Add<PiCalculator>(p => p.numVal = 1000000);
		GameObject low = Make.Obj("Low image");
		Texture2D image = new Texture2D(4, 4) { name = "Low image" };
		for (int i = 0; i < 16; i++) image.SetPixel(i % 4, i / 4, new Color(i / 16f, 1 - i / 16f, 0.5f));
		low.Add<Renderer>(r => r.material.mainTexture = image);
		GameObject high = Make.Obj("High image");
		high.Add<Renderer>();
		high.Add<HighQualityImage>(h => { h.lowObject = low; h.multiplier = 2; });
		GameObject mic = Make.Obj("Microphone");
		mic.Add<AudioSource>();
		mic.Add<Mikrofon>();
	}
}
