// Stand-in for the HapticFeedback plugin (the phone's vibration motor, absent here): each call is logged.
using UnityEngine;

public static class HapticFeedback
{
	public enum HapticForce { Medium, Heavy }

	public enum NotificationType { Success }

	public static void DoHaptic(HapticForce _Force) { Debug.Log("[Haptic] " + _Force); }

	public static void DoHaptic(NotificationType _Type) { Debug.Log("[Haptic] " + _Type); }
}
