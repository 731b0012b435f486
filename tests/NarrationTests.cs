/*
 * Checks the timed narration. Each entry fires once at its time and again after the intro is
 * stopped and restarted, and the narration drives sprites, sounds and animator triggers. Panels
 * fade in, hold and fade out.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

public class NarrationTests : Play
{
	[Fact]
	public void EachEntryFiresOnceAtItsTimeAndAgainAfterStop()
	{
		Load(Scenes.Cover);
		var cube = Get<Animation>("TestCube");
		// Over the first 4 seconds, the cube's animation plays once and PolloTest is printed
		// exactly once.
		string printed = Printed(() => Do("wait 4"));
		Assert.Equal(1, cube.plays);
		Assert.Single(Regex.Matches(printed, "PolloTest"));
		Do("MissionButton.OnClick");
		Assert.False(Playing("IntroSync"));
		// Stopping the intro clears eventproc on every actor. After key A and 3.2 seconds, the
		// intro plays again and the cube's second play shows that its entry fired anew.
		Assert.All(Get<InitAudioSync>("IntroSync").actors, a => Assert.False(a.eventproc));
		Assert.False(Find("Title").activeSelf);
		Do("key A", "wait 3.2");
		Assert.True(Playing("IntroSync"));
		Assert.Equal(2, cube.plays);
	}

	[Fact]
	public void NarrationDrivesTheActors()
	{
		Load(Scenes.Cover);
		Do("wait 1.5");
		Assert.StartsWith("brillo", Sprite("Sparkle"));
		Do("wait 0.8");
		Assert.True(Playing("Chime"));
		Do("wait 4");
		Assert.Equal("idle", Sprite("Sparkle"));
		Load("Llegada");
		Do("wait 1.2");
		Assert.Equal("Start", Triggers("BocaEncargado"));
		Assert.Equal("Start", Triggers("OjosEncargado"));
		Do("wait 4");
		Assert.Equal("Start,Stop", Triggers("BocaEncargado"));
		Assert.Equal("Start", Triggers("CejasEncargado"));
		Load("IntercambioHumanitario");
		Do("MissionButton.OnClick");
		// Opening the mission sends Stop to each of the four mouths.
		Assert.All(new[] { "BocaSherlock", "BocaEncargado", "BocaGordito", "BocaWatson" }, mouth => Assert.Equal("Stop", Triggers(mouth)));
	}

	[Fact]
	public void PanelsFadeInHoldAndFadeOut()
	{
		Load(Scenes.Cover);
		Assert.Equal(1, Alpha("Splash"));
		Do("wait 3");
		Assert.False(Find("Splash").activeSelf);
		Assert.Equal(0, Alpha("Splash"));
		Assert.Equal(1, Alpha("Title"));
		Do("wait 4");
		Assert.False(Find("Title").activeSelf);
		Assert.Equal(0, Alpha("Title"));
		Load("Foto");
		Assert.False(Find("Instructions").activeSelf);
		Do("wait 3.5");
		Assert.True(Find("Instructions").activeSelf);
		Assert.Equal(1, Get<UnityEngine.UI.Text>("Instructions").color.a);
	}
}
