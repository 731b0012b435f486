/*
 * Build is the scene builder Program hands to Engine: it picks a builder by scene name and throws
 * for any other name. Each builder makes objects with Obj, adds the game's components and fills
 * their public fields with one another and with placeholder sprites, textures and clips. Timed
 * sequences are AudioSync objects whose clip is as long as the seconds given and whose actors
 * entries pair a component with a method name and a time in seconds. Fields read from objects made
 * earlier fix the order inside a builder, as Aparicion's lights come from the trivia's.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

namespace Example
{
	/// <summary>
	/// Builds each scene's objects as the scene would, with the game's components on them and their
	/// fields joined. Clips, sprites and textures are blank placeholders.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// Cover is Program's default scene, and TripUp is the scene the search scene's loader
		/// names.
		/// </summary>
		public const string Cover = "Portada", TripUp = "Zancadilla";

		public static void Build(string name)
		{
			switch (name)
			{
				case Cover: BuildCover(); break;
				case "Llegada": BuildArrival(); break;
				case "BusquedaObjetos": BuildSearch(); break;
				case TripUp: BuildTripUp(); break;
				case "IntercambioHumanitario": BuildExchange(); break;
				case "Foto": BuildPhoto(); break;
				default: throw new System.ArgumentException("no scene named " + name);
			}
		}

		static void BuildCover()
		{
			// The splash fades out and starts by itself after 0.5 s; Fade gives a FadeOut's image
			// alpha 1, so it begins opaque.
			Fade<FadeOut>("Splash", null, true, 0.5f);
			var music = Obj("Music").AddComponent<AudioSource>();
			music.gameObject.AddComponent<InitAudio>();
			Play(music, "portada", 60);
			// The title starts transparent and does not start itself: IntroSync's entry at 0.5 s
			// names its Show.
			var title = Fade<FadeInOut>("Title", null, false, 0);
			title.changeDelay = 2;
			var sparkle = Obj("Sparkle").AddComponent<ElementAnimController>();
			sparkle._targetImage = Img(sparkle.gameObject, "idle");
			sparkle._idleSprite = sparkle._targetImage.sprite;
			sparkle._animSprites = new[] { Sprite("brillo1"), Sprite("brillo2"), Sprite("brillo3") };
			var chime = Obj("Chime").AddComponent<SoundActor>();
			chime.audioSrc = Source(chime.gameObject, "campana", 1);
			var cube = Obj("TestCube").AddComponent<TestCubeHandler>();
			cube.anim = cube.gameObject.AddComponent<Animation>();

			var arCamera = Obj("ARCamera");
			arCamera.AddComponent<Camera>();
			arCamera.AddComponent<BackgroundPlaneBehaviour>();
			arCamera.AddComponent<CloudRecoBehaviour>();
			// The pages are made before the button because its ARController field takes them.
			var pages = new[] { Page("Page1"), Page("Page2") };

			var button = Obj("MissionButton").AddComponent<MissionButton>();
			button._image = Img(button.gameObject, "mision_off");
			button._off = button._image.sprite;
			button._on = Sprite("mision_on");
			button._close = Sprite("cerrar");
			button.cartel = Img(Obj("Cartel"), "cartel").gameObject;
			button.missionPanel = Panel("MissionPanel", "Encuentra las paginas del libro");
			button.ARController = pages;
			// A 12-second intro that starts by itself; its entries, from 0.5 s to Blink at 8 s,
			// are in time order.
			var intro = Sync<InitAudioSync>("IntroSync", 12, true,
				Entry(title, "Show", 0.5f), Entry(sparkle, "StartAnim", 1), Entry(chime, "Play", 2),
				Entry(cube, "DoAnim", 3), Entry(cube, "PolloTest", 3.5f), Entry(sparkle, "StopAnim", 6),
				Entry(button, "Blink", 8));
			button.animSync = intro.gameObject;
			// An 8-second sequence that does not start by itself: both pages' HideImage at 3 s,
			// then the button's LoadScene at 7 s.
			Sync<PortadaAudioSync>("PageSync", 8, false,
				Entry(pages[0], "HideImage", 3), Entry(pages[1], "HideImage", 3), Entry(button, "LoadScene", 7));
		}

		/// <summary>
		/// A book page: a cylinder target, a handler with a 1-second sound, a hidden image child,
		/// an inactive smoke child and five smoke backgrounds.
		/// </summary>
		static YellowLitleBookTrackableEventHandler Page(string name)
		{
			var page = Obj(name);
			// The trackable takes the lowered name, 'Page1' to 'page1', while Program's track
			// command finds the object by its GameObject name 'Page1'.
			page.AddComponent<CylinderTargetBehaviour>().TrackableName = name.ToLower();
			var handler = page.AddComponent<YellowLitleBookTrackableEventHandler>();
			handler.audioSrc = Source(page, "magia", 1);
			var image = Obj(name + "Image", page);
			handler.image = image.AddComponent<Renderer>();
			handler.image.material = new Material { mainTexture = Texture(name.ToLower()) };
			handler.image.enabled = false;
			image.AddComponent<Collider>().enabled = false;
			handler.smoke = Obj(name + "Smoke", page, false);
			handler.smoke.AddComponent<Renderer>();
			// Range(1, 5) counts 1 to 5, so the backgrounds use textures humo1 to humo5.
			handler.animBackgrounds = Enumerable.Range(1, 5).Select(i => new YellowLitleBookTrackableEventHandler.AnimData { background = Texture("humo" + i) }).ToArray();
			return handler;
		}

		static void BuildArrival()
		{
			// FadeInOut is not FadeOut, so this image starts at alpha 0; it starts itself after 1
			// s.
			Fade<FadeInOut>("Arrival", null, true, 1).changeDelay = 2;
			var bar = Characters();
			var button = MissionButton<MissionLlegadaButton>("En que ano estamos?");
			button.animSync = Sync<InitAudioSync>("IntroSync", 10, true,
				Entry(bar, "StartEncargadoLook", 0.5f), Entry(bar, "StartEncargadoTalk", 1), Entry(bar, "StartEncargadoEyebrown", 2),
				Entry(bar, "StopEncargadoTalk", 5), Entry(button, "Blink", 6)).gameObject;

			var trivia = Obj("Trivia", button.missionPanel).AddComponent<LlegadaController>();
			trivia.audioSrc = trivia.gameObject.AddComponent<AudioSource>();
			trivia.wrong = Clip("error", 1);
			trivia.good = Clip("bien", 1);
			// Each year becomes a text object, Answer0 to Answer3, and only Answer0, '1810',
			// starts active.
			trivia.answers = new[] { "1810", "1910", "2010", "2110" }.Select((year, i) => Label("Answer" + i, button.missionPanel, year, i == 0)).ToArray();
			trivia.next = Img(Obj("Next", button.missionPanel), "siguiente").gameObject;
			trivia.back = Img(Obj("Back", button.missionPanel, false), "atras").gameObject;
			trivia.timeMachineSound = Source(Obj("TimeMachine"), "maquina", 3);
			// These two light objects are shared: Aparicion's fields below point at the same
			// objects.
			trivia.lucesMaquina = Obj("LucesMaquina", null, false);
			trivia.LucesAscensor = Obj("LucesAscensor", null, false);

			// Made after the trivia because its light fields come from it, and before the syncs
			// whose entries name it.
			var aparicion = Obj("Aparicion").AddComponent<Aparicion>();
			aparicion.lucesMaquina = trivia.lucesMaquina;
			aparicion.LucesAscensor = trivia.LucesAscensor;
			aparicion.puerta = Img(Obj("Puerta"), "puerta").gameObject;
			aparicion.puertaAnim = Obj("PuertaAnim", null, false);
			aparicion.sherock = Img(Obj("Sherlock", null, false), "sherlock").gameObject;
			aparicion.watson = Img(Obj("Watson", null, false), "watson").gameObject;
			aparicion.smoke = Obj("Smoke", null, false);
			aparicion.sorbo = Source(Obj("Sip"), "sorbo", 1);
			var camera = Obj("MainCamera");
			camera.AddComponent<Camera>();
			// The shake goes on the main camera; CameraShake moves the local position, which Show
			// prints as moved= while x or y differs from 0.
			aparicion.shake = camera.AddComponent<CameraShake>();
			// Three sequences that do not start by themselves: TimeMachineSync reaches Aparicion's
			// InitAudio at 2 s, ViolinSync its InitFinalAudio at 5.5 s, and FinalSync its
			// LoadScene at 4.5 s.
			aparicion.finalAudio = Sync<AudioSync>("FinalSync", 5, false,
				Entry(bar, "StartSherlockTalk", 0.5f), Entry(bar, "StopSherlockTalk", 3), Entry(aparicion, "LoadScene", 4.5f));
			aparicion.violin = Sync<AudioSync>("ViolinSync", 6, false,
				Entry(bar, "SherlockFuma", 1), Entry(bar, "StartWatsonLook", 1.5f), Entry(bar, "StartWatsonTalk", 2),
				Entry(bar, "StopWatsonTalk", 4), Entry(aparicion, "InitFinalAudio", 5.5f));
			trivia.timeMachine = Sync<AudioSync>("TimeMachineSync", 4, false,
				Entry(aparicion, "Smoke", 1), Entry(aparicion, "InitAudio", 2));
		}

		static void BuildSearch()
		{
			var search = Obj("Search").AddComponent<FindObjectController>();
			search.bgAudioSrc = Obj("Music").AddComponent<AudioSource>();
			Play(search.bgAudioSrc, "busqueda", 60);
			search.audioSrc = search.gameObject.AddComponent<AudioSource>();
			search.wrong = Clip("error", 1);
			search.correct = Clip("bien", 1);
			search.win = Clip("victoria", 2);
			var outline = new Material { name = "contorno" };
			foreach (var item in new[] { "cuaderno", "morral", "lapiz", "pelota" })
			{
				var button = Obj(item).AddComponent<ImageButton>();
				Img(button.gameObject, item);
				// The identifier equals the object and sprite name, such as 'lapiz'.
				button.identifier = item;
				button.outlineMat = outline;
			}
			search.back = Img(Obj("Back", null, false), "fondo").gameObject;
			search.cuadernoQuestion = Question("CuadernoQuestion", "escudo", "espada");
			search.morralQuestion = Question("MorralQuestion", "mapa", "brujula");
			search.collectedElementsTxt = Label("Counter", null, "0/2", true).GetComponent<Text>();
			search.finalPanel = Panel("FinalPanel", "Lo lograste!");
			// The loader sits under the final panel; its LoadScene loads the trip-up scene.
			Obj("Loader", search.finalPanel).AddComponent<AsyncSceneLoaderOnEnable>().sceneName = TripUp;
		}

		/// <summary>A question panel whose first answer element is at (100, 100) and second at (400, 100), 200 pixels a side.</summary>
		static GameObject Question(string name, params string[] answers)
		{
			var panel = Img(Obj(name, null, false), name.ToLower()).gameObject;
			for (int i = 0; i < answers.Length; i++)
			{
				var element = Img(Obj(answers[i], panel), answers[i]).gameObject.AddComponent<TouchElement>();
				element.identifier = answers[i];
				// By the inset, answer 0 covers x 100 to 300 and answer 1 covers x 400 to 600,
				// both over y 100 to 300.
				element.gameObject.AddComponent<GUITexture>().pixelInset = new Rect(100 + 300 * i, 100, 200, 200);
			}
			return panel;
		}

		static void BuildTripUp()
		{
			var button = MissionButton<MissionZancadillaButton>("Quien le hizo la zancadilla?");
			button.bg = Sprite("fondo");
			var cartel = Obj("Cartel");
			button.cartelAnim = cartel.AddComponent<Animator>();
			// The cartel's 3-second sound is kept only as a component on its object, not in a
			// button field.
			Source(cartel, "recuerdo", 3);
			button.door = Obj("Door").AddComponent<DoorAnimController>();
			button.door.anima = button.door.gameObject.AddComponent<Animator>();
			button.juanito = Obj("Juanito").AddComponent<JuanitoAnimController>();
			button.juanito.anima = button.juanito.gameObject.AddComponent<Animator>();
			button.juanito.snd = Source(button.juanito.gameObject, "caida", 1);
			button.gordito = Obj("Gordito").AddComponent<GorditoAnimController>();
			button.gordito.anima = button.gordito.gameObject.AddComponent<Animator>();
			button.elevatorLights = Obj("ElevatorLights");
			button.elevatorLights.AddComponent<Animator>();
			button.lights = Obj("Lights", null, false);
			button.smoke = Obj("Smoke", null, false);
			button.fade = Img(Obj("Fade", null, false), "negro").gameObject;
			button.animSync = Sync<InitAudioSync>("IntroSync", 8, true,
				Entry(button, "FlashBack", 1), Entry(button, "Blink", 7)).gameObject;
			// Not automatic: Smoke at 2 s, then LoadScene at 4.5 s of its 5-second clip.
			button.TimeMachine = Sync<AudioSync>("TimeMachineSync", 5, false,
				Entry(button, "Smoke", 2), Entry(button, "LoadScene", 4.5f));
		}

		static void BuildExchange()
		{
			var bar = Characters();
			var button = MissionButton<MissionHumanitarianExchangeButton>("Quien cambio las cartas?");
			button.canc = bar;
			button.cartel = Img(Obj("Cartel"), "cartel").gameObject;
			button.london = Img(Obj("London", null, false), "londres").gameObject;
			button.elevatorLights = Obj("ElevatorLights");
			button.elevatorLights.AddComponent<Animator>();
			button.lights = Obj("Lights", null, false);
			button.smoke = Obj("Smoke", null, false);
			button.animSync = Sync<InitAudioSync>("IntroSync", 8, true,
				Entry(bar, "StartGorditoLook", 0.5f), Entry(bar, "StartGorditoTalk", 1), Entry(bar, "StartGorditoEyebrown", 2),
				Entry(bar, "StopGorditoTalk", 5), Entry(button, "Blink", 6)).gameObject;
			// Not automatic; TimeMachineSync's entry at 3 s names InitLondon, and this sequence
			// ends in LoadScene at 5.5 s.
			button.londonTalk = Sync<AudioSync>("LondonSync", 6, false,
				Entry(bar, "StartSherlockLook", 0.2f), Entry(bar, "StartSherlockTalk", 0.5f), Entry(bar, "StopSherlockTalk", 4),
				Entry(button, "LoadScene", 5.5f));
			button.TimeMachine = Sync<AudioSync>("TimeMachineSync", 5, false,
				Entry(button, "Smoke", 2), Entry(button, "InitLondon", 3));
		}

		static void BuildPhoto()
		{
			Fade<FadeIn>("Instructions", null, true, 1);
			var cam = Obj("CamPreview").AddComponent<DevCamController>();
			cam.renderObject = Obj("Preview");
			cam.renderObject.AddComponent<Renderer>().material = new Material { name = "camara" };
			cam.screenshotCamera = Obj("ScreenshotCamera").AddComponent<Camera>();
			var frame = Obj("Frame").AddComponent<Renderer>();
			// The frame renderer and targetFrameMaterial share one Material, so a texture set
			// through either shows on both; its marco1 texture is a separate object from
			// backgrounds[0].
			frame.material = cam.targetFrameMaterial = new Material { name = "marco", mainTexture = Texture("marco1") };
			cam.backgrounds = new[] { Texture("marco1"), Texture("marco2"), Texture("marco3") };
			Obj("Orientation").AddComponent<DeviceChange>();
			var frames = Obj("FrameList");
			// The scroll view starts at position 1, the top, while the control holds 0.25; Show
			// prints scroll=1 until something moves it.
			frames.AddComponent<ScrollRect>().verticalNormalizedPosition = 1;
			frames.AddComponent<ScrollViewPositionControl>().m_verticalPosition = 0.25f;
		}

		/// <summary>The bar's characters: an animator for each mouth, eyes, brows and Sherlock's arm.</summary>
		static CharacterAnimController Characters()
		{
			var bar = Obj("Bar").AddComponent<CharacterAnimController>();
			// Each part is a child of Bar, named as its field, with its own Animator.
			Animator Part(string name) => Obj(name, bar.gameObject).AddComponent<Animator>();
			bar.bocaSherlock = Part("BocaSherlock");
			bar.bocaEncargado = Part("BocaEncargado");
			bar.bocaGordito = Part("BocaGordito");
			bar.bocaWatson = Part("BocaWatson");
			bar.ojosSherlock = Part("OjosSherlock");
			bar.ojosEncargado = Part("OjosEncargado");
			bar.ojosGordito = Part("OjosGordito");
			bar.ojosWatson = Part("OjosWatson");
			bar.brazoSherlock = Part("BrazoSherlock");
			bar.cejasEncargado = Part("CejasEncargado");
			bar.cejasGordito = Part("CejasGordito");
			return bar;
		}

		static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			var go = new GameObject(name);
			go.transform.parent = parent?.transform;
			go.SetActive(active);
			return go;
		}

		static Image Img(GameObject go, string sprite, float alpha = 1)
		{
			var image = go.AddComponent<Image>();
			image.sprite = Sprite(sprite);
			// A white tint with the given alpha; alpha 0 makes the image start invisible.
			image.color = new Color(1, 1, 1, alpha);
			return image;
		}

		static GameObject Label(string name, GameObject parent, string text, bool active)
		{
			var go = Obj(name, parent, active);
			go.AddComponent<Text>().text = text;
			return go;
		}

		/// <summary>A panel that fades in and out, with an image and a text that start transparent.</summary>
		static GameObject Panel(string name, string text)
		{
			var panel = Obj(name);
			var fadeIn = panel.AddComponent<FadeIn>();
			var fadeOut = panel.AddComponent<FadeOut>();
			// Both fades get the same arrays, so they act on the same image and text; the image
			// starts at alpha 0 and the text is transparent black.
			fadeIn._fadeImages = fadeOut._fadeImages = new[] { Img(panel, name.ToLower(), 0) };
			var label = panel.AddComponent<Text>();
			label.text = text;
			label.color = new Color(0, 0, 0, 0);
			fadeIn._fadeTexts = fadeOut._fadeTexts = new[] { label };
			return panel;
		}

		static T Fade<T>(string name, GameObject parent, bool startAutomatically, float startDelay) where T : AudioSyncActor
		{
			var go = Obj(name, parent);
			// Only a FadeOut starts opaque; other fades start at alpha 0, and the text copies the
			// image's colour.
			var image = Img(go, name.ToLower(), typeof(T) == typeof(FadeOut) ? 1 : 0);
			var text = go.AddComponent<Text>();
			text.text = name;
			text.color = image.color;
			var fade = go.AddComponent<T>();
			// dynamic sets fields that AudioSyncActor does not declare; a fade type without one of
			// them throws RuntimeBinderException at run time.
			dynamic d = fade;
			d._fadeImages = new[] { image };
			d._fadeTexts = new[] { text };
			d.startAutomatically = startAutomatically;
			d.startDelay = startDelay;
			return fade;
		}

		/// <summary>A mission's blinking button and its panel: the three missions' buttons share these fields.</summary>
		static T MissionButton<T>(string question) where T : AudioSyncActor
		{
			var button = Obj("MissionButton").AddComponent<T>();
			// The same through dynamic: each button type needs these fields, and _Sprite1 is the
			// image's starting sprite.
			dynamic d = button;
			d._image = Img(button.gameObject, "mision1");
			d._Sprite1 = d._image.sprite;
			d._Sprite2 = Sprite("mision2");
			d._close = Sprite("cerrar");
			d.missionPanel = Panel("MissionPanel", question);
			return button;
		}

		static T Sync<T>(string name, float seconds, bool startAutomatically, params ActorData[] actors) where T : AudioSync
		{
			var sync = Obj(name).AddComponent<T>();
			// The clip goes on whatever AudioSource GetComponent finds on the sync object; the
			// clip's name is the lowered object name, 'IntroSync' to 'introsync'.
			sync.audioSource = sync.GetComponent<AudioSource>();
			sync.audioSource.clip = Clip(name.ToLower(), seconds);
			sync.startAutomatically = startAutomatically;
			sync.actors = actors;
			return sync;
		}

		static ActorData Entry(AudioSyncActor actor, string method, float time) =>
			new ActorData { actor = actor, MethodToCall = method, eventTime = time };

		static AudioSource Source(GameObject go, string clip, float seconds)
		{
			var source = go.AddComponent<AudioSource>();
			source.clip = Clip(clip, seconds);
			return source;
		}

		static void Play(AudioSource source, string clip, float seconds)
		{
			source.clip = Clip(clip, seconds);
			source.Play();
		}

		/// <summary>
		/// A silent mono clip at 44100 Hz of seconds × 44100 samples, truncated: 12 s gives 529200
		/// samples.
		/// </summary>
		static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		static Sprite Sprite(string name) => new Sprite { name = name };
		/// <summary>
		/// A new 4 by 4 RGB24 texture without mipmaps on each call, so equal names never mean one
		/// object.
		/// </summary>
		static Texture2D Texture(string name) => new Texture2D(4, 4, TextureFormat.RGB24, false) { name = name };
	}
}
