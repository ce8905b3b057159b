/*
 * Holds one static CameraOffset with default values, shared across the program.
 */
using UnityEngine;

public class Settings
{
	public static CameraOffset cameraOffset = new CameraOffset();
}
