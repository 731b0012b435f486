/*
 * Checks the Foto scene's camera preview: which camera starts from the saved Device preference,
 * and how ChangeCam and the device orientation set the preview's mirroring. It also covers a feed
 * restarted for a camera that gives its own size, frames that wrap both ways, the saved photo and
 * Android chooser, the small-screen case and the eased frame-list scroll.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhotoTests : Play
{
	static Transform Preview => Find("CamPreview").transform;

	[Fact]
	public void TheSavedCameraStartsAndChangeCamMovesOnAndSaves()
	{
		PlayerPrefs.SetInt("Device", 1);
		Load("Foto");
		var feed = (WebCamTexture)Get<Renderer>("Preview").material.mainTexture;
		Assert.Equal("front", feed.deviceName);
		Assert.True(feed.isPlaying);
		// Device 1 picks the front camera, shown mirrored with a negative x scale. ChangeCam moves
		// to back, saves 0 and makes the scale positive.
		Assert.Equal(-16, Preview.localScale.x);
		Do("CamPreview.ChangeCam");
		Assert.Equal("back", feed.deviceName);
		Assert.Equal(0, PlayerPrefs.GetInt("Device"));
		Assert.Equal(16, Preview.localScale.x);
		Do("CamPreview.ChangeCam");
		// The scale is reset by hand so that the orientation change alone must set it back to -16.
		Preview.localScale = new Vector3(1, 1, 1);
		Do("orient LandscapeLeft");
		Assert.Equal(-16, Preview.localScale.x);
		Do("CamPreview.Stop");
		Assert.False(feed.isPlaying);
	}

	[Fact]
	public void ACameraBelowTheRequestedSizeIsRestartedOnANewFeed()
	{
		Load("Foto");
		var feed = (WebCamTexture)Get<Renderer>("Preview").material.mainTexture;
		// The listed back camera gives 640x480 whatever is requested, and the stub feed reports
		// that size only from the frame after Play. For that reason, the check comes after a
		// second of play.
		Do("cameras back:640x480 front", "wait 1");
		var restarted = (WebCamTexture)Get<Renderer>("Preview").material.mainTexture;
		Assert.NotSame(feed, restarted);
		Assert.False(feed.isPlaying);
		Assert.True(restarted && restarted.isPlaying);
	}

	[Fact]
	public void ASavedCameraPastTheListStartsNoneUntilChangeCamWraps()
	{
		PlayerPrefs.SetInt("Device", 5);
		// Device 5 matches no listed camera, so no texture is set until ChangeCam starts the back
		// camera.
		Assert.Contains("No devices found", Printed(() => Load("Foto")));
		Assert.Null(Get<Renderer>("Preview").material.mainTexture);
		Do("CamPreview.ChangeCam");
		Assert.Equal("back", ((WebCamTexture)Get<Renderer>("Preview").material.mainTexture).deviceName);
	}

	[Fact]
	public void FramesWrapBothWays()
	{
		Load("Foto");
		var frame = Get<Renderer>("Frame").material;
		// From the frame shown at load, Back gives marco3. Two Nexts then give marco2 and two more
		// give marco1, so Next wraps as well.
		Do("CamPreview.OnBackImage");
		Assert.Equal("marco3", frame.mainTexture.name);
		Do("CamPreview.OnNextImage", "CamPreview.OnNextImage");
		Assert.Equal("marco2", frame.mainTexture.name);
		Do("CamPreview.OnNextImage", "CamPreview.OnNextImage");
		Assert.Equal("marco1", frame.mainTexture.name);
	}

	[Fact]
	public void ShareSavesThePhotoAndOpensTheChooser()
	{
		Load("Foto");
		string printed = Printed(() => Do("CamPreview.OnShareTextWithImage"));
		string path = Regex.Match(printed, @"/mnt/sdcard/DCIM/\w+/Mi_Foto_[\d.-]+\.png").Value;
		byte[] png = File.ReadAllBytes(path);
		File.Delete(path);
		// The saved file must start with the PNG signature, and the header's width and height
		// fields must hold the expected size.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[..4]);
		Assert.Equal(new byte[] { 0, 0, 8, 0, 0, 0, 6, 0 }, png[16..24]);
		Assert.Contains("EXTRA_SUBJECT, Recuerdo", printed);
		Assert.Contains("EXTRA_STREAM, android.net.Uri", printed);
		Assert.Contains(".startActivity(", printed);
		// Every temporary render texture taken for the photo has been released.
		Assert.Equal(0, RenderTexture.temporaries);
	}

	[Fact]
	public void ShareOnASmallScreenSavesNothing()
	{
		Load("Foto");
		Do("screen 600 400");
		string printed = Printed(() => Do("CamPreview.OnShareTextWithImage"));
		Assert.DoesNotContain("Mi_Foto_", printed);
		Assert.DoesNotContain("android:", printed);
	}

	[Fact]
	public void ScrollEasesByAStepAndStopsAtTheEnds()
	{
		Load("Foto");
		var scroll = Get<ScrollRect>("FrameList");
		Do("FrameList.Down", "wait 2");
		// One Down from the top eases to between 0.75 and 0.754 within two seconds. Five Downs
		// still end just above 0, so the scroll stops at the bottom.
		Assert.InRange(scroll.verticalNormalizedPosition, 0.75f, 0.754f);
		Do("FrameList.Up", "wait 2", "FrameList.Up", "wait 2");
		Assert.InRange(scroll.verticalNormalizedPosition, 0.995f, 1f);
		for (int i = 0; i < 5; i++)
			Do("FrameList.Down", "wait 2");
		Assert.InRange(scroll.verticalNormalizedPosition, 0.001f, 0.00101f);
	}
}
