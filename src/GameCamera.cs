/*
 * At start, enlarges the orthographic size when the screen is narrower than devWidth world units.
 * For example, aspect 0.5 with size 5 gives width 5, so the size becomes 6.4.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
	private float devHeight = 9.6f;
    private float devWidth = 6.4f;
    private void Start()
	{
		var camera = GetComponent<Camera>();
		var orthographicSize = camera.orthographicSize;
		var aspect = Screen.width * 1.0f / Screen.height;
		if (orthographicSize * 2 * aspect < devWidth)
		{
			orthographicSize = devWidth / (2 * aspect);
			camera.orthographicSize = orthographicSize;
		}
	}
}
