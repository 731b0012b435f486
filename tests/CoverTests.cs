/*
 * Plays the Cover scene through the shared Play helpers. One test shows that a tracked page stays
 * hidden until it is enabled and ends on the humo5 texture once tracking is lost. The other shows
 * the mission button blinking, opening and closing its panel, resetting the intro and moving on to
 * Llegada.
 */
using Example;
using UnityEngine;
using Xunit;

public class CoverTests : Play
{
	[Fact]
	public void APageShowsOnlyOnceEnabledAndKeepsItsContent()
	{
		Load(Scenes.Cover);
		Do("track Page1 TRACKED");
		// Tracking alone leaves the page image inactive and its renderer off; DoEnable is what
		// turns the renderer and collider on.
		Assert.False(Find("Page1Image").activeSelf);
		Assert.False(Get<Renderer>("Page1Image").enabled);
		Do("Page1.DoEnable");
		Assert.True(Get<Renderer>("Page1Image").enabled);
		Assert.True(Get<Collider>("Page1Image").enabled);
		Do("wait 0.1");
		Assert.True(Playing("PageSync"));
		// Losing tracking does not hide the image at once: the renderer stays on, and it is off
		// only 4.5 seconds later.
		Do("track Page1 NOT_FOUND");
		Assert.True(Get<Renderer>("Page1Image").enabled);
		Do("wait 4.5");
		Assert.False(Get<Renderer>("Page1Image").enabled);
		Assert.Equal("humo5", Get<Renderer>("Page1Image").material.mainTexture.name);
		Assert.True(Find("Page1Smoke").activeSelf);
		Do("Page1.DoDisable");
		Assert.False(Find("Page1Image").activeSelf);
	}

	[Fact]
	public void MissionButtonTogglesThePanelEnablesThePagesAndResets()
	{
		Load(Scenes.Cover);
		Do("wait 8.2");
		// The sprite shown at 8.2 seconds is kept so the next check can prove it changes within
		// 0.4 seconds.
		string blink = Sprite("MissionButton");
		Do("wait 0.4");
		Assert.NotEqual(blink, Sprite("MissionButton"));
		Do("MissionButton.OnClick");
		Assert.True(Find("MissionPanel").activeSelf);
		Assert.Equal("cerrar", Sprite("MissionButton"));
		Assert.False(Find("Cartel").activeSelf);
		Assert.False(Playing("IntroSync"));
		// Each 2.5-second wait lets the panel finish opening or closing before the next step.
		Do("wait 2.5", "MissionButton.OnClick", "wait 2.5");
		Assert.False(Find("MissionPanel").activeSelf);
		Assert.True(Find("Page1Image").activeSelf && Find("Page2Image").activeSelf);
		Assert.Equal("mision_on", Sprite("MissionButton"));
		Do("MissionButton.Reset");
		Assert.True(Playing("IntroSync"));
		Assert.False(Find("Page1Image").activeSelf);
		Assert.True(Find("Cartel").activeSelf);
		Do("MissionButton.LoadScene");
		Assert.Equal("Llegada", Engine.sceneName);
	}
}
