// Stand-in for the augmented-reality SDK and its camera: the host says which focus modes the camera grants
// and which status a target has; no image is tracked.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CameraDevice {

	public enum FocusMode {
		FOCUS_MODE_NORMAL,
		FOCUS_MODE_CONTINUOUSAUTO
	}

	public static CameraDevice Instance = new CameraDevice();

	// Set by the host: the modes this camera refuses.
	public HashSet<FocusMode> refusedModes = new HashSet<FocusMode>();
	// The last mode granted, none at first.
	public FocusMode? focusMode;
	public bool torchOn;

	public bool SetFocusMode(FocusMode mode) {
		if (refusedModes.Contains(mode)) {
			return false;
		}
		focusMode = mode;
		return true;
	}

	public bool SetFlashTorchMode(bool on) {
		torchOn = on;
		return true;
	}
}

public interface ITrackableEventHandler {
	void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour {

	public enum Status {
		NOT_FOUND,
		DETECTED,
		TRACKED,
		EXTENDED_TRACKED
	}

	public string TrackableName;
	public Status CurrentStatus;

	private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

	public void RegisterTrackableEventHandler(ITrackableEventHandler handler) {
		handlers.Add(handler);
	}

	// The host: the camera now sees the target with this status.
	public void OnTrackerUpdate(Status newStatus) {
		Status previousStatus = CurrentStatus;
		CurrentStatus = newStatus;
		foreach (ITrackableEventHandler handler in handlers) {
			handler.OnTrackableStateChanged(previousStatus, newStatus);
		}
	}
}

public class TrackerManager {
	public static readonly TrackerManager Instance = new TrackerManager();

	public StateManager GetStateManager() {
		return new StateManager();
	}
}

public class StateManager {

	// The targets in the scene that are detected or tracked now.
	public IEnumerable<TrackableBehaviour> GetActiveTrackableBehaviours() {
		return GameObject.scene.Select(go => go.GetComponent<TrackableBehaviour>())
			.Where(target => target != null && target.CurrentStatus != TrackableBehaviour.Status.NOT_FOUND);
	}
}
