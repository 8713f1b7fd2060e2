/*
 * Places the minimap camera's viewport as a square centred on position, with position and size
 * given as fractions of the shorter screen side and y measured from the top. The camera object is
 * then set inactive, since minimaps_enabled is false.
 */
using UnityEngine;

public class Minimap : MonoBehaviour {
    private bool minimaps_enabled = false;

    public Camera cam;
    public Vector2 position;
    Vector2 rPosition;
    public float size;
    float rSize;
    Rect r;

	void Start () {
        RecalculateScreenPositions();
        cam.pixelRect = r;
        cam.gameObject.SetActive(minimaps_enabled);
    }
	
	void Update () {

    }

    private void RecalculateScreenPositions()
    {
        rPosition = position * Mathf.Min(Screen.width, Screen.height);
        rSize = size * Mathf.Min(Screen.width, Screen.height);
        // The y term flips to pixelRect's bottom-left origin. On 1920x1080 with position (0.2,
        // 0.2) and size 0.3, the centre is (216, 216) and the side 324, giving x 54 and y
        // 1080-216-162 = 702.
        r = new Rect(rPosition.x - rSize / 2, Screen.height - rPosition.y - rSize / 2, rSize, rSize);
    }
}
