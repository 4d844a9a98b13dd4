using UnityEngine;

/// <summary>
/// Keeps at least devWidth of world width visible on narrow screens.
/// </summary>
public class GameCamera : MonoBehaviour
{
	private float devHeight = 9.6f;
    private float devWidth = 6.4f;
    private void Start()
	{
		float h = Screen.height;

		var camera = GetComponent<Camera>();
		var orthograohicSize = camera.orthographicSize;
		var time = Screen.width * 1.0f / Screen.height;
		// Visible width is 2*size*aspect; e.g. aspect 0.5 with size 5 gives 5 < 6.4, so size
		// becomes 6.4.
		if (orthograohicSize * 2 * time < devWidth)
		{
			orthograohicSize = devWidth / (2 * time);
			camera.orthographicSize = orthograohicSize;
		}
	}
}
