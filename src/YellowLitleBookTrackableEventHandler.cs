/*
 * Handles AR tracking of an image target and decides what the target shows. Tracking changes from
 * the TrackableBehaviour go to OnTrackingFound or OnTrackingLost, which record whether the target
 * is lost. While enabled, a find shows every child renderer and collider and queues
 * EndARInteractionEvent, and a loss hides them only until the first enabled find. DoEnable and
 * DoDisable, called from outside, toggle the overlay image, and DoEnable applies a find at once if
 * the target is already in view. HideImage plays a sound, steps through the animation frames and
 * then shows smoke.
 */
using UnityEngine;
using System.Collections;
using Vuforia;

public class YellowLitleBookTrackableEventHandler : AudioSyncActor, ITrackableEventHandler
{
    /// <summary>
    /// One animation frame: the texture to show and how many seconds it stays.
    /// </summary>
    [System.Serializable]
    public class AnimData
    {
        public Texture2D background;
        public float duration = 0.2f;
    }

    #region PRIVATE_MEMBER_VARIABLES

    private TrackableBehaviour mTrackableBehaviour;
    private bool mEnable = false;
    /// <summary>
    /// Starts true and is set false on the first enabled find; nothing shown sets it back, so after
    /// that a loss leaves the children visible.
    /// </summary>
    private bool mHideOnLost = true;
    /// <summary>
    /// Updated whether or not the handler is enabled, so that DoEnable can catch up on a target
    /// that is already in view.
    /// </summary>
    private bool mIsLost = true;

    #endregion // PRIVATE_MEMBER_VARIABLES

    #region Public Inspector Fields
    public Renderer image;
    public GameObject smoke;
    public AnimData[] animBackgrounds;
    public AudioSource audioSrc;
    #endregion

    #region UNITY_MONOBEHAVIOUR_METHODS

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();

        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
        // The overlay image stays hidden until DoEnable.
        image.gameObject.SetActive(false);
    }

    #endregion // UNITY_MONOBEHAVIOUR_METHODS

    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // DETECTED, TRACKED and EXTENDED_TRACKED count as found; every other status, NOT_FOUND
        // included, is handled as a loss.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    public void DoEnable()
    {
        mEnable = true;
        image.gameObject.SetActive(true);
        if (!mIsLost)
        {
            OnTrackingFound();
        }
    }

    public void DoDisable()
    {
        mEnable = false;
        image.gameObject.SetActive(false);
    }

    public void HideImage()
    {
        // Clearing mEnable first means later tracking changes neither show nor hide the children
        // while the hide animation runs.
        mEnable = false;
        StartCoroutine(HideRoutine());
    }
    #endregion // PUBLIC_METHODS



    #region PRIVATE_METHODS

    private void OnTrackingFound()
    {
        Debug.Log(gameObject.name + " Trackable " + mTrackableBehaviour.TrackableName + " found");
        mIsLost = false;

        if (!mEnable)
        {
            return;
        }

        ShowHideChildren(true);

        // A new event is queued on every enabled find, so repeated detections queue repeated
        // events.
        com.jalvalix.eventManager.EventManager.instance.QueueEvent(new EndARInteractionEvent());

        mHideOnLost = false;
    }

    private void OnTrackingLost()
    {
        Debug.Log(gameObject.name + " Trackable " + mTrackableBehaviour.TrackableName + " lost");
        mIsLost = true;
        if (!mHideOnLost || !mEnable)
        {
            return;
        }
        ShowHideChildren(false);
    }

    private IEnumerator HideRoutine()
    {
        audioSrc.Play();
        // With three frames of 0.2 seconds each, the smoke appears after 0.6 seconds, and the
        // image renderer is switched off 0.05 seconds after that.
        for (int i = 0; i < animBackgrounds.Length; i++)
        {
            image.material.mainTexture = animBackgrounds[i].background;
            yield return new WaitForSeconds(animBackgrounds[i].duration);
        }
        smoke.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        image.enabled = false;
    }

    /// <summary>
    /// Handle Showing and hiding all child objects.  We do it this way so that
    /// the user can have things remain on screen ala "Augmented Reality Toys" or
    /// make it disappear once the image target goes off screen
    /// </summary>
    /// <param name="show">if set to <c>true</c> [show].</param>
    private void ShowHideChildren(bool show)
    {
        Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
        Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);

        // Enable rendering:
        foreach (Renderer component in rendererComponents)
            component.enabled = show;

        // Enable colliders:
        foreach (Collider component in colliderComponents)
            component.enabled = show;
    }
    #endregion // PRIVATE_METHODS
}
