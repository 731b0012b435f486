/// <summary>
/// Tells when a screenshot has finished saving.
/// </summary>
public class ScreenshotHandler
{
	public delegate void ScreenshotSaved();
	public static event ScreenshotSaved ScreenshotFinishedSaving;
}
