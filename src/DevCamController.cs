/*
 * Shows a live webcam feed on renderObject, lets the user cycle cameras and background frames, and
 * captures a screenshot to share on Android. Start lists the devices, restores the saved camera
 * index, starts the feed through initWebCam and then subscribes to orientation changes. ChangeCam
 * advances the index, restarts the feed and saves the choice. When the feed first reports a height
 * under 100, RetrieveCamRes polls until a usable size appears and then rebuilds the texture. Stop,
 * OnApplicationQuit and OnDestroy unsubscribe from orientation changes and stop the feed.
 */
using UnityEngine;

public class DevCamController : MonoBehaviour {
    private WebCamTexture webcamTexture;
    public Camera screenshotCamera;
    public GameObject renderObject;
    public Material renderObjectMat;
    /// <summary>
    /// Index into devices. It is restored from the PlayerPrefs key Device and wrapped to 0 by
    /// ChangeCam; a saved index at or past the current device count makes initWebCam log and start
    /// nothing.
    /// </summary>
    public int device;
    private bool cameraStarted;
    private int cameraWidth = 1024;
    private int cameraHeight = 768;
    private int cameraFPS = 60;
    private int vertFlip = -1;
    private int horFlip = -1;
    private string imagePath;
    private string photoName;
    public Material targetFrameMaterial;
    private Rect fullViewport = new Rect(0f, 0f, 1f, 1f);
    public Texture2D[] backgrounds;
    /// <summary>
    /// Index into backgrounds, moved with wrap-around by OnNextImage and OnBackImage.
    /// </summary>
    private int foregroundIndex;
    private WebCamDevice[] devices;
    /// <summary>
    /// Name of the device last configured by initWebCam; RetrieveCamRes uses it to rebuild the
    /// texture for the same camera.
    /// </summary>
    string cameraSelected;
	// Use this for initialization
	void Start () {
		Application.RequestUserAuthorization(UserAuthorization.WebCam);
        devices = WebCamTexture.devices;
        Debug.Log(" devices.Length - " + devices.Length);
        Debug.Log(" devices.Length - " + devices.Length);
        for (int i = 0; i < devices.Length; i++)
        {
            Debug.Log(" " + i + " - " +  devices[i].name);
        }

        // The requested size given here is replaced in initWebCam by cameraWidth and cameraHeight
        // before the feed is played.
        webcamTexture = new WebCamTexture(10000, 10000);
        cameraStarted = false;
        cameraWidth = 1024;
        cameraHeight = 768;
        // LoadConfig has to run before initWebCam so that the restored device index is the one
        // that gets started.
        LoadConfig();
        initWebCam();
        renderObjectMat = renderObject.GetComponent<Renderer>().material;
        DeviceChange.OnOrientationChange += HandleOrientationChange;
	}

    void HandleOrientationChange(DeviceOrientation orientation)
    {
        // Front-facing cameras get a negative X scale so the preview is mirrored. 16:12 keeps the
        // 4:3 shape of the requested 1024x768. With no camera started there is nothing to mirror.
        if (device < devices.Length)
            transform.localScale = devices[device].isFrontFacing ? new Vector3(-16, 12, 1) : new Vector3(16, 12, 1);
    }
	
    public void initWebCam()
    {
        // A running feed is stopped before its device name and requested size are changed and it
        // is played again.
        if (webcamTexture.isPlaying)
        {
            webcamTexture.Stop();
        }
        if (device < devices.Length)
        {           
            try
            {
                webcamTexture.deviceName = devices[device].name;
                cameraSelected = devices[device].name;
                webcamTexture.requestedWidth = cameraWidth;
                webcamTexture.requestedHeight = cameraHeight;
                webcamTexture.requestedFPS = cameraFPS;

                // Front-facing cameras get a negative X scale, the same rule
                // HandleOrientationChange applies.
                transform.localScale = devices[device].isFrontFacing ? new Vector3(-16, 12, 1) : new Vector3(16, 12, 1);
            }
            catch (System.Exception)
            {
            }
            
        }
        else
        {
			print ("No devices found");
            return;
        }
        
        if (renderObject != null)
            renderObject.GetComponent<Renderer>().material.mainTexture = webcamTexture;
        
        try
        {
            webcamTexture.Play();
        }
        catch (System.Exception ex) {
            Debug.LogWarning(ex.Message);
            return;
        }

        // Right after Play the reported size may differ from the request; this only warns and
        // keeps whatever size the camera delivered.
        if (cameraWidth != webcamTexture.width || cameraHeight != webcamTexture.height)
        {
            Debug.LogWarning("Camera not supporting resolution " + cameraWidth + "*" + cameraHeight + ". Reset to " + webcamTexture.width + "*" + webcamTexture.height + ".");
        }

        if (webcamTexture.isPlaying)
        {
            cameraStarted = true;           
        }
        Debug.Log(webcamTexture.isPlaying+ " " + webcamTexture.deviceName + " - " + cameraStarted + " " + webcamTexture.width + "x" + webcamTexture.height);

        // A height under 100 is taken to mean the camera is not yet reporting its real size.
        // Polling starts after 1 second and repeats every 0.5 seconds, and cancelling first keeps
        // repeated calls from stacking pollers.
        if (webcamTexture.height < 100)
        {

            Debug.Log(" Camera res is::" + webcamTexture.width + "x" + webcamTexture.height);
            CancelInvoke("RetrieveCamRes");
            InvokeRepeating("RetrieveCamRes", 1f, 0.5f);
        }
	}

    void RetrieveCamRes()
    {
        Debug.Log(cameraSelected);
        Debug.Log("WebCam is Playing: " + webcamTexture.isPlaying + " || " + webcamTexture.deviceName + " @ " + webcamTexture.width + "x" + webcamTexture.height);
        // Acts only for a height strictly between 100 and 700. A 640x480 report rebuilds the feed
        // with the 1024x768 request, while a height of 100 or less, or of 700 or more, leaves the
        // poll running.
        if (webcamTexture.height > 100 && webcamTexture.height < 700)
        {

            Debug.Log("Camera res over 100");
            // The old feed is stopped and kept, so that it is the one destroyed below.
            Texture oldFeed = webcamTexture;
            webcamTexture.Stop();
            webcamTexture = new WebCamTexture(cameraSelected, cameraWidth, cameraHeight);
            initWebCam();

            Debug.Log(cameraSelected);
            // This runs after initWebCam, so it also cancels any poll that initWebCam may have
            // just restarted for the new texture.
            CancelInvoke("RetrieveCamRes");

            // The old texture is destroyed only when renderObject is set.
            if (renderObject != null)
            {
                renderObject.GetComponent<Renderer>().material.mainTexture = webcamTexture;
                Destroy(oldFeed);
            }

        }
    }

    public void ChangeCam()
    {
        // Cycles through the devices: with two cameras, index 1 becomes 2 and wraps to 0. The new
        // index is saved only after the feed restarts.
        device++;
        if (devices.Length <= device)
        {
            device = 0;
        }
        initWebCam();
        SaveConfig();
    }

    public void Stop()
    {
        print("Stop Camera");
        // Stop is also reached from OnDestroy; removing a handler that is no longer subscribed
        // leaves the event unchanged.
        DeviceChange.OnOrientationChange -= HandleOrientationChange;
        webcamTexture.Stop();
    }

    void OnApplicationQuit()
    {
        DeviceChange.OnOrientationChange -= HandleOrientationChange;
        webcamTexture.Stop();
    }

    void OnDestroy()
    {
        Stop();
    }

    void LoadConfig()
    {
        // Without the key, device keeps its serialized value.
        if (PlayerPrefs.HasKey("Device"))
        {
            device = PlayerPrefs.GetInt("Device");
        }
    }

    void SaveConfig()
    {
        PlayerPrefs.SetInt("Device", device);
    }

    #region Scene Picture
    public void OnNextImage()
    {
        print("NEXT IMAGE");
        // With three backgrounds, index 2 advances to 3 and wraps to 0.
        foregroundIndex++;
        if (backgrounds.Length <= foregroundIndex)
        {
            foregroundIndex = 0;
        }
        OnImageSelected(foregroundIndex);
    }

    public void OnBackImage()
    {
        print("BACK IMAGE");
        foregroundIndex--;
        // Stepping back from 0 wraps to the last background, for example to index 2 of three.
        if (0 > foregroundIndex)
        {
            foregroundIndex = backgrounds.Length - 1;
        }
        OnImageSelected(foregroundIndex);
    }

    public void OnImageSelected(int imgIndex)
    {

        // The texture is swapped only when a target material is assigned.
        if (targetFrameMaterial)
        {
            targetFrameMaterial.mainTexture = backgrounds[imgIndex];
        }
    }
    #endregion
    #region Share

    public void OnShareTextWithImage()
    {
        Debug.Log("Media Share");
        StartCoroutine(SaveAndShareAndroid());
    }

    /// <summary>
    /// Waits for end of frame so the capture reads a finished frame. Renders at 2048x1536, also
    /// 4:3. Afterwards the camera's target texture, rect and RenderTexture.active are put back and
    /// the temporary render texture is released on every path.
    /// </summary>
    System.Collections.IEnumerator SaveAndShareAndroid()
    {
        yield return new WaitForEndOfFrame();

        int l_width = 2048;// Size of the texture to take the screenshot
        int l_height = 1536;
        RenderTexture previousTarget = screenshotCamera.targetTexture;
        Rect viewPort = screenshotCamera.rect;

        RenderTexture temporaryTarget = RenderTexture.GetTemporary(l_width, l_height, 24);

        RenderTexture.active = temporaryTarget;
        screenshotCamera.targetTexture = temporaryTarget;
        screenshotCamera.rect = fullViewport;


        screenshotCamera.Render();

        // Pixel rectangle covering the whole temporary render texture.
        Rect l_captureRect = new Rect(0f, 0f, l_width, l_height);
        // Only screens wider than 600 and taller than 400 save and share. Smaller ones skip to the
        // restore below, so the render still happens but nothing is written.
        if (Screen.width > 600 && Screen.height > 400)
        {
            Texture2D texture = new Texture2D(l_width, l_height, TextureFormat.RGB24, false);
            // ReadPixels copies from RenderTexture.active, which is temporaryTarget at this point.
            texture.ReadPixels(l_captureRect, 0, 0);
            texture.Apply();
            byte[] bytes = texture.EncodeToPNG();
            Destroy(texture);
            print(Application.persistentDataPath);
            // The file name carries the local time down to the second, so two captures in the same
            // second write to the same file.
            string path = "/mnt/sdcard/DCIM/LibritoAmarillo/Mi_Foto_" + System.DateTime.Now.ToString("dd-MM-yyyy-HH.mm.ss") + ".png";

            // The folder is created on first use so that WriteAllBytes has somewhere to write.
            if (!System.IO.Directory.Exists("/mnt/sdcard/DCIM/LibritoAmarillo/"))
            {
                System.IO.Directory.CreateDirectory("/mnt/sdcard/DCIM/LibritoAmarillo/");
            }
            System.IO.File.WriteAllBytes(path, bytes);

            // Builds an Android ACTION_SEND intent of type image/png carrying a subject, a title
            // and body text.
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Recuerdo de mi visita a la Fiesta del Libro de Medellín");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Recuerdo de mi visita a la Fiesta del Libro de Medellín");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Gracias por leer \"El delantero derecho\", de Ana Pérez y Luis G.");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
            AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);
            bool fileExist = fileObject.Call<bool>("exists");
            Debug.Log("File exist : " + fileExist);
            // The image is attached as EXTRA_STREAM only when the Java side sees the written file;
            // otherwise the share carries the text alone.
            if (fileExist)
            {
                intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            }
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // A gallery refresh plugin is asked, on the activity's UI thread, to register the new
            // file at path.
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("co.jalvalix.refreshgalleryplugin.RefreshGallery"))
            {
                if (pluginClass != null)
                {
                    AndroidJavaObject galleryRefresh = pluginClass.CallStatic<AndroidJavaObject>("instance");
                    galleryRefresh.Call("setContext", currentActivity);
                    currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                    {
                        galleryRefresh.Call("GalleryRefresh", path);
                    }));
                }
            }
            // The intent is wrapped in a chooser and started from the current Unity activity.
            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Compartir usando");
            currentActivity.Call("startActivity", jChooser);
        }

        RenderTexture.active = previousTarget;
        screenshotCamera.targetTexture = previousTarget;
        screenshotCamera.rect = viewPort;
        RenderTexture.ReleaseTemporary(temporaryTarget);

    }

    System.Collections.IEnumerator SaveAndShareIOS()
    {
        yield return new WaitForEndOfFrame();
    }

    #endregion
    #region callbacks
    /// <summary>
    /// OnEnable and OnDisable pair the subscription to ScreenshotHandler.ScreenshotFinishedSaving.
    /// </summary>
    public void OnEnable()
    {
        ScreenshotHandler.ScreenshotFinishedSaving += ScreenshotSaved;
    }

    void OnDisable()
    {
        ScreenshotHandler.ScreenshotFinishedSaving -= ScreenshotSaved;
    }

    /**
     * Called when the screenshot has finished saving
     */
    private void ScreenshotSaved()
    {
    }
    #endregion
}
