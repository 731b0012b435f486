/*
 * Start stores the orientation; each later Update that sees a different one stores it and raises
 * the static event if anyone subscribed, so the starting orientation raises nothing.
 */
using UnityEngine;

/// <summary>
/// Raises OnOrientationChange when the device's orientation changes.
/// </summary>
public class DeviceChange : MonoBehaviour
{
	public delegate void OrientationChange(DeviceOrientation orientation);
	public static event OrientationChange OnOrientationChange;

	private DeviceOrientation _orientation;

	void Start()
	{
		_orientation = Input.deviceOrientation;
	}

	void Update()
	{
		if (Input.deviceOrientation != _orientation)
		{
			_orientation = Input.deviceOrientation;
			if (OnOrientationChange != null)
			{
				OnOrientationChange(_orientation);
			}
		}
	}
}
