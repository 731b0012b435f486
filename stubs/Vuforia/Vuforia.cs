// Stand-in for Vuforia: targets whose tracking status the host changes as the camera sees or
// loses them. There is no camera and nothing is recognised.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		Status status;
		public string TrackableName;

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

		/// <summary>The host's call when the camera's view of this target changes.</summary>
		public void ChangeStatus(Status newStatus)
		{
			var previous = status;
			status = newStatus;
			foreach (var handler in handlers.ToArray())
				handler.OnTrackableStateChanged(previous, newStatus);
		}
	}

	public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour
	{
	}

	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour
	{
	}

	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour
	{
	}
}
