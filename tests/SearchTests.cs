/*
 * Plays the BusquedaObjetos scene through a scripted run of taps, screen touches and waits. After
 * each step it checks highlight materials, the clip on the shared Search audio source, the
 * question panel, the counter and the music, and finally that the scene switches to Scenes.TripUp.
 */
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SearchTests : Play
{
	[Fact]
	public void FindingBothObjectsAndAnsweringRightWinsTheSearch()
	{
		Load("BusquedaObjetos");
		// Fetched once and reread after each step, so its clip name shows the latest effect
		// played.
		var effects = Get<AudioSource>("Search");
		Do("lapiz.OnDown", "wait 0.1");
		Assert.Equal("contorno", Get<Image>("lapiz").material.name);
		Assert.Equal("error", effects.clip.name);
		Do("cuaderno.OnDown", "wait 0.1");
		Assert.Null(Get<Image>("lapiz").material);
		Assert.Equal("contorno", Get<Image>("cuaderno").material.name);
		Assert.Equal("bien", effects.clip.name);
		Assert.False(Playing("Music"));
		Do("wait 0.6");
		Assert.True(Find("CuadernoQuestion").activeSelf);
		Do("touch 450 150", "wait 0.1");
		Assert.Equal("error", effects.clip.name);
		Do("touch 150 150", "wait 1.7");
		Assert.Equal("1/2", Get<Text>("Counter").text);
		Assert.False(Find("CuadernoQuestion").activeSelf || Find("Back").activeSelf);
		Assert.True(Playing("Music"));
		// A second tap on cuaderno must not reopen its answered question.
		Do("cuaderno.OnDown", "wait 0.7");
		Assert.False(Find("CuadernoQuestion").activeSelf);
		Do("morral.OnDown", "wait 0.7", "touch 150 150");
		// Printed captures output during the wait so the FinalPanel log can be checked.
		string printed = Printed(() => Do("wait 1.7"));
		Assert.Equal("victoria", effects.clip.name);
		Assert.True(effects.isPlaying);
		Assert.Contains("Show FinalPanel", printed);
		Assert.Equal(Scenes.TripUp, Engine.sceneName);
	}
}
