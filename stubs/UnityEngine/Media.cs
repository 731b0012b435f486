// Stand-in for Unity: sound, animation, rendering and camera parts. Nothing is heard or drawn:
// each keeps the state that the host shows.
using System.Collections.Generic;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public int timeSamples;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			timeSamples = 0;
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
			timeSamples = 0;
		}

		internal void Advance(float deltaTime)
		{
			if (!isPlaying)
				return;
			timeSamples += (int)(deltaTime * clip.frequency);
			if (timeSamples >= clip.samples)
				Stop();
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>The triggers set so far, for the host to show.</summary>
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public class Animation : Behaviour
	{
		public int plays;

		public bool Play()
		{
			plays++;
			return true;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Sprite : Object
	{
	}

	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		/// <summary>Copies a block of the active render texture's pixels.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			var rt = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
				System.Array.Copy(rt.pixels, (((int)source.y + y) * rt.width + (int)source.x) * 3,
					pixels, ((destY + y) * width + destX) * 3, (int)source.width * 3);
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			using var png = new MemoryStream();
			new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		/// <summary>How many temporaries are handed out and not yet released, for the host to check.</summary>
		public static int temporaries { get; private set; }
		internal readonly byte[] pixels;

		RenderTexture(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			temporaries++;
			return new RenderTexture(width, height);
		}

		public static void ReleaseTemporary(RenderTexture temp) => temporaries--;
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>Nothing is drawn: the target keeps the pixels it has.</summary>
		public void Render()
		{
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
	}

	public struct WebCamDevice
	{
		public string name { get; }
		public bool isFrontFacing { get; }
		/// <summary>The size this camera gives whatever is requested; 0 where it gives the requested one.</summary>
		internal readonly int width, height;

		public WebCamDevice(string name, bool isFrontFacing, int width = 0, int height = 0)
		{
			this.name = name;
			this.isFrontFacing = isFrontFacing;
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// A camera feed: it plays when its device is among those the host lists; no frames are read. As on
	/// a phone, its size is 16x16 until the frame after Play, then its device's own size, if it has one.
	/// </summary>
	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices = new WebCamDevice[0];
		public string deviceName;
		public int requestedWidth, requestedHeight;
		public float requestedFPS;
		public bool isPlaying { get; private set; }
		int playFrame;

		public WebCamTexture(int requestedWidth, int requestedHeight) : this(null, requestedWidth, requestedHeight) { }

		public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
		{
			this.deviceName = deviceName;
			this.requestedWidth = requestedWidth;
			this.requestedHeight = requestedHeight;
		}

		public override int width => Size(requestedWidth, d => d.width);
		public override int height => Size(requestedHeight, d => d.height);

		int Size(int requested, System.Func<WebCamDevice, int> own)
		{
			if (!isPlaying || Time.frameCount <= playFrame)
				return 16;
			int size = own(System.Array.Find(devices, d => d.name == deviceName));
			return size > 0 ? size : requested;
		}

		public void Play()
		{
			playFrame = Time.frameCount;
			isPlaying = System.Array.Exists(devices, d => d.name == deviceName);
			if (!isPlaying)
				Debug.LogError("Cannot find webcam device " + deviceName + ".");
		}

		public void Stop() => isPlaying = false;
	}
}
