/*
 * Holds camera placement defaults: a position, a look-at offset and a view value.
 */
using UnityEngine;

public class CameraOffset
{
    public Vector3 CameraPos = new Vector3(0f, 6f, 5f);
    public Vector3 CameraLookAtOffset = new Vector3(0f, 1f, 0f);
    public float CameraView = 45f;
}
