using System;
using UnityEngine;
using Xunit;

public class SampleTests : Game
{
	[Fact]
	public void PiCalculatorShowsPiToItsTerms()
	{
		Load("Samples");
		Assert.True(Host.Click("Start!"));
		Host.Frames(2);
		double shown = Find<PiCalculator>().showResult;
		Assert.InRange(Math.Abs(shown - Math.PI), 0, 2.0 / 1000000);
		Assert.True(Host.Shows("Result: " + shown));
	}
}
