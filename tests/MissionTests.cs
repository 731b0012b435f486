/*
 * Plays the Llegada, Scenes.TripUp and IntercambioHumanitario missions and checks each step in
 * turn: the trivia's browsing and sounds, the time machine and who it brings, a guilty one that
 * counts only once the panel is open, and the scene that follows each mission. The last test shows
 * that a replaced scene no longer reacts to an event queued on the EventManager.
 */
using com.jalvalix.eventManager;
using Example;
using UnityEngine;
using Xunit;

public class MissionTests : Play
{
	[Fact]
	public void TriviaBrowsesTheAnswersAndTheRightOneStartsTheTimeMachine()
	{
		Load("Llegada");
		Do("wait 6.2");
		Assert.Equal("mision2", Sprite("MissionButton"));
		// After Reset, the 6.2-second wait is played again before the click, and 2.5 seconds more
		// lets the panel open.
		Do("MissionButton.Reset", "wait 6.2", "MissionButton.OnClick", "wait 2.5");
		Assert.Equal("cerrar", Sprite("MissionButton"));
		// Answer3 is shown with Next hidden after four clicks forward, and Answer0 with Back
		// hidden after four clicks back.
		Do("Trivia.OnNextClick", "Trivia.OnNextClick", "Trivia.OnNextClick", "Trivia.OnNextClick");
		Assert.True(Find("Answer3").activeSelf);
		Assert.False(Find("Answer2").activeSelf);
		Assert.False(Find("Next").activeSelf);
		Do("Trivia.OnBackClick", "Trivia.OnBackClick", "Trivia.OnBackClick", "Trivia.OnBackClick");
		Assert.True(Find("Answer0").activeSelf);
		Assert.False(Find("Back").activeSelf);
		Assert.True(Find("Next").activeSelf);
		// A wrong answer plays the error clip on the Trivia source; the right one swaps in bien
		// and starts the lights and both time-machine sounds.
		Do("Trivia.HandleButton false");
		Assert.Equal("error", Get<AudioSource>("Trivia").clip.name);
		Assert.True(Playing("Trivia"));
		Do("Trivia.HandleButton true");
		Assert.Equal("bien", Get<AudioSource>("Trivia").clip.name);
		Assert.True(Find("LucesMaquina").activeSelf && Find("LucesAscensor").activeSelf);
		Assert.True(Playing("TimeMachine") && Playing("TimeMachineSync"));
		Do("wait 2.5");
		Assert.False(Find("MissionPanel").activeSelf);
		Assert.Equal("mision1", Sprite("MissionButton"));
		Do("MissionButton.Reset");
		Assert.True(Playing("IntroSync"));
		Do("MissionButton.LoadScene");
		Assert.Equal("BusquedaObjetos", Engine.sceneName);
	}

	[Fact]
	public void TheTimeMachineBringsSherlockAndWatson()
	{
		Load("Llegada");
		Do("MissionButton.OnClick", "wait 2.5", "Trivia.HandleButton true", "wait 1.2");
		Assert.True(Find("Smoke").activeSelf);
		// 1.2 seconds after the right answer, the camera is off its origin; one second later its x
		// is back at 0.
		var camera = Find("MainCamera").transform;
		Assert.True(camera.localPosition.x != 0 || camera.localPosition.y != 0);
		Do("wait 1");
		Assert.False(Find("Puerta").activeSelf);
		Assert.True(Find("Sherlock").activeSelf && Find("Watson").activeSelf && Find("PuertaAnim").activeSelf);
		Assert.False(Find("LucesMaquina").activeSelf || Find("LucesAscensor").activeSelf);
		Assert.True(Playing("ViolinSync") && Playing("Sip"));
		Assert.Equal(0, camera.localPosition.x);
		Do("wait 2");
		Assert.Equal("Fuma", Triggers("BocaSherlock"));
		Assert.Equal("Start", Triggers("BrazoSherlock"));
		Do("wait 4");
		Assert.True(Playing("FinalSync"));
		Do("wait 5");
		Assert.Equal("BusquedaObjetos", Engine.sceneName);
	}

	[Fact]
	public void TheGuiltyOneCountsOnlyAfterTheMissionOpensAndOnlyOnce()
	{
		Load(Scenes.TripUp);
		Do("MissionButton.Reset");
		Assert.True(Find("Fade").activeSelf);
		Assert.Equal(1, Alpha("Fade"));
		Do("wait 1.2");
		Assert.Equal("Stop,Start", Triggers("Cartel"));
		Assert.True(Playing("Cartel"));
		// A guilty one found before the panel opens is ignored, so the door gets no trigger.
		Do("MissionButton.OnGuiltyFound");
		Assert.Empty(Get<Animator>("Door").triggers);
		Do("MissionButton.OnClick", "wait 2.5");
		Assert.False(Find("Fade").activeSelf);
		Assert.True(Find("MissionPanel").activeSelf);
		// Found twice with the panel open, the door still gets a single CloseDoor.
		Do("MissionButton.OnGuiltyFound", "MissionButton.OnGuiltyFound");
		Assert.Equal("CloseDoor", Triggers("Door"));
		Assert.Equal("Zancadilla", Triggers("Juanito"));
		Assert.Equal("Zancadilla", Triggers("Gordito"));
		Assert.True(Playing("Juanito") && Playing("TimeMachineSync"));
		Assert.True(Find("Lights").activeSelf);
		Assert.Equal("Start", Triggers("ElevatorLights"));
		// 2.2 seconds later, smoke has replaced the lights and ElevatorLights has had Stop.
		Do("wait 2.2");
		Assert.True(Find("Smoke").activeSelf);
		Assert.False(Find("Lights").activeSelf);
		Assert.Equal("Start,Stop", Triggers("ElevatorLights"));
		Do("wait 2.5");
		Assert.Equal("IntercambioHumanitario", Engine.sceneName);
	}

	[Fact]
	public void TheExchangeMissionBringsLondon()
	{
		Load("IntercambioHumanitario");
		// Here too, a guilty one found before the mission opens leaves the lights off.
		Do("MissionButton.OnGuiltyFound", "wait 1.2");
		Assert.False(Find("Lights").activeSelf);
		Do("MissionButton.Reset");
		// Reset sets IntroSync back to fewer than 44100 samples played.
		Assert.True(Get<AudioSource>("IntroSync").timeSamples < 44100);
		Do("MissionButton.OnClick", "wait 2.5", "MissionButton.OnGuiltyFound", "MissionButton.OnGuiltyFound");
		Assert.True(Find("Lights").activeSelf);
		Assert.Equal("Start", Triggers("ElevatorLights"));
		Assert.True(Playing("TimeMachineSync"));
		Do("wait 2.2");
		Assert.True(Find("London").activeSelf && Find("Smoke").activeSelf);
		Assert.False(Find("Cartel").activeSelf || Find("Lights").activeSelf);
		Do("wait 1");
		Assert.True(Playing("LondonSync"));
		Do("wait 6");
		Assert.Equal("Foto", Engine.sceneName);
	}

	[Fact]
	public void AReplacedSceneHearsNoMoreEvents()
	{
		Load("Llegada");
		Do("MissionButton.OnClick", "wait 2.5");
		// Llegada is replaced while its panel is open. The llegada_trivia event queued afterwards
		// must print no Hide over the next 0.1 seconds.
		Load("BusquedaObjetos");
		EventManager.instance.QueueEvent(new EndInteractionEvent("llegada_trivia"));
		Assert.DoesNotContain("Hide", Printed(() => Do("wait 0.1")));
	}
}
