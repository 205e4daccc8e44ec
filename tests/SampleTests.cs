/*
 * Loads the Samples scene and exercises three sample behaviours through the test host: a pi
 * calculator, a microphone recorder and an image upscaler. Each test drives input through Play or
 * Host.Frames, then reads the components' public fields, the host's GUI text and its log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SampleTests : Game
{
	[Fact]
	public void PiCalculatorShowsPiToItsTerms()
	{
		Load("Samples");
		// A second press while it still counts starts it again.
		Play("click Start!\nclick Start!\nframes 5");
		double shown = Find<PiCalculator>().showResult;
		// The tolerance is 2/5000000, about 4e-7, so the shown result must agree with Math.PI to
		// roughly six decimal places.
		Assert.InRange(Math.Abs(shown - Math.PI), 0, 2.0 / 5000000);
		Assert.True(Host.Shows("Result: " + shown));
	}

	[Fact]
	public void TheMicrophoneRecordsFiveSecondsFromTheChosenDeviceAndPlaysThemBack()
	{
		Play("microphones deny Headset\nload Samples\nframes 2");
		Assert.False(Host.Shows("Headset"));
		Assert.Contains("DERP!", Host.Log);
		Play("microphones allow Built-in Headset\nload Samples");
		Mikrofon mic = Find<Mikrofon>();
		// A second press while it records is ignored.
		Assert.Equal("", Play("frames 2\nclick Headset\nclick Built-in"));
		// The clip is 5 s long at 30000 Hz and named after the first device clicked, Headset, not
		// the later Built-in.
		Assert.Equal(("Headset", 5f, 30000), (mic.mikkName, mic.mikkClip.length, mic.mikkClip.frequency));
		// Playback begins only once the 5 s recording is over: not yet at 4.8 s, but by 5.1 s it
		// plays the recorded clip.
		Play("wait 4.8");
		Assert.False(mic.audio.isPlaying);
		Play("wait 0.3");
		Assert.True(mic.audio.isPlaying && mic.audio.clip == mic.mikkClip && mic.started);
		Assert.Contains("AudioSource Microphone: Headset", Play("show"));
		Play("wait 5");
		Assert.False(mic.started);
	}

	static Color Mean(Color a, Color b) => new Color((a.r + b.r) / 2, (a.g + b.g) / 2, (a.b + b.b) / 2);

	[Fact]
	public void TheUpscalerBuildsAnImageTwiceAsLargeARowAFrameAndStartsAgainOnAClick()
	{
		Load("Samples");
		Texture2D low = (Texture2D)GameObject.Find("Low image").renderer.material.mainTexture;
		Texture2D high = (Texture2D)GameObject.Find("High image").renderer.material.mainTexture;
		Assert.Equal((8, 8), (high.width, high.height));
		// Six frames after the load are not enough to log Ferdig!, and the seventh is.
		Host.Frames(6);
		Assert.DoesNotContain("Ferdig!", Host.Log);
		Host.Frames(1);
		Assert.Contains("Ferdig!", Host.Log);
		// Low pixels at even places, between them the mean of their neighbours along the row, the column and the diagonal.
		Color[] expected = { low.GetPixel(1, 1), Mean(low.GetPixel(1, 1), low.GetPixel(1, 2)), Mean(low.GetPixel(1, 1), low.GetPixel(2, 1)), Mean(low.GetPixel(1, 1), low.GetPixel(2, 2)) };
		Color[] made = { high.GetPixel(2, 2), high.GetPixel(2, 3), high.GetPixel(3, 2), high.GetPixel(3, 3) };
		Assert.All(expected.Zip(made), p => Assert.InRange(Math.Abs(p.First.r - p.Second.r) + Math.Abs(p.First.g - p.Second.g) + Math.Abs(p.First.b - p.Second.b), 0, 1e-5));
		// A left click rebuilds the high image as a new texture object, so the one held in high is
		// no longer the one shown.
		Play("tap mouse 0");
		Assert.NotSame(high, GameObject.Find("High image").renderer.material.mainTexture);
	}
}
