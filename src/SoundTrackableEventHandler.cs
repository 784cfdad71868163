/*
 * Plays this object's audio whenever its trackable target is detected or tracked, and on the first
 * detection records an unlock through the scene's Unlocker object. Start registers with the
 * TrackableBehaviour, reads the saved unlock flag from PlayerPrefs and finds the controller.
 * OnTrackableStateChanged then routes each status change to the found or lost handler.
 */
using UnityEngine;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class SoundTrackableEventHandler : MonoBehaviour, ITrackableEventHandler {
    #region PRIVATE_MEMBER_VARIABLES

    private TrackableBehaviour mTrackableBehaviour;
    private bool mHasBeenFound;
    private bool mLostTracking;
    private float mSecondsSinceLost;
    /// <summary>
    /// When true, each detection restarts the clip; when false, a clip that is already playing is
    /// left to finish.
    /// </summary>
    public bool spammable = true;
    public string unlockString;
    private bool hasBeenUnlocked;
    private UnlockSoundsController unlocker;

    #endregion // PRIVATE_MEMBER_VARIABLES

    #region UNTIY_MONOBEHAVIOUR_METHODS

    void Start() {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour) {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
        if (!string.IsNullOrEmpty(unlockString)) {
            // GetInt returns 0 for a missing key, so only a stored 1 counts as already unlocked.
            int soundUnlocked = PlayerPrefs.GetInt(unlockString);
            if (soundUnlocked == 1) {
                hasBeenUnlocked = true;
            }
        }
        // Start needs a GameObject named Unlocker in the scene that has an UnlockSoundsController.
        unlocker = GameObject.Find("Unlocker").GetComponent<UnlockSoundsController>();
    }

    void Update() {

    }

    #endregion // UNTIY_MONOBEHAVIOUR_METHODS

    #region PUBLIC_METHODS

    /// <summary>
    /// Implementation of the ITrackableEventHandler function called when the
    /// tracking state changes.
    /// </summary>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus) {
        // DETECTED, TRACKED and EXTENDED_TRACKED count as found, and every other status is treated
        // as lost.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED) {
            OnTrackingFound();
        }
        else {
            OnTrackingLost();
        }
    }

    #endregion // PUBLIC_METHODS


    #region PRIVATE_METHODS

    private void OnTrackingFound() {
        if (spammable) {
            audio.Play();
        } else {
            if (!audio.isPlaying) {
                audio.Play();
            }
        }
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");

        mHasBeenFound = true;
        mLostTracking = false;
        // hasBeenUnlocked is set before the call, so later detections in this session skip the
        // unlock.
        if (!string.IsNullOrEmpty(unlockString) && !hasBeenUnlocked) {
            hasBeenUnlocked = true;
            unlocker.UnlockNewSound(unlockString);
        }
    }

    private void OnTrackingLost() {
        Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
    }

    #endregion // PRIVATE_METHODS
}
