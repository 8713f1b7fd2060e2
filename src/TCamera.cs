/*
 * Orbits a camera rig while the primary button or a touch drags inside a screen area. Horizontal
 * drag turns tBase, and vertical drag tilts pivot.
 */
using UnityEngine;

public class TCamera : MonoBehaviour
{   
    
    public Transform tBase;
    public Transform pivot;
    public float sense;
    private float rSense;
    private Vector3 lastMousePosition;
	/// <summary>
	/// x and y are pixel margins, while width and height are fractions of the screen.
	/// </summary>
	public Rect mRect;
    private Rect inputRect;

	void Start () 
    {
        Input.simulateMouseWithTouches = true;
	}
	
	void Update () 
    {
        // inputRect is rebuilt each frame on every platform, so it follows the screen size.
        inputRect = new Rect(mRect.x, mRect.y,
            Screen.width * mRect.width - mRect.x * 2,
            Screen.height * mRect.height - mRect.y * 2);
     
        if(Input.GetMouseButtonDown(0) && RectContainsFixed(inputRect, Input.mousePosition))
        {
            lastMousePosition = Input.mousePosition;
        }

        if(Input.GetMouseButton(0) && RectContainsFixed(inputRect, Input.mousePosition))
        {
           Vector3 dif = Input.mousePosition - lastMousePosition;
            // Dividing by the screen height keeps the turn per drag fraction the same across
            // resolutions. With sense 90 at 1080 pixels, a 120-pixel drag turns 10 degrees.
            rSense = sense/Screen.height;
            float xRot = dif.x * rSense;
            float yRot = -dif.y * rSense;
            tBase.Rotate(Vector3.up * xRot);
            pivot.localRotation = Quaternion.Euler((pivot.localRotation.eulerAngles.x + yRot > 0) ? pivot.localRotation.eulerAngles.x + yRot : 0, 0, 0);

            // The tilt always ends between 5 and 45 degrees.
            pivot.localRotation = Quaternion.Euler(Mathf.Clamp(pivot.localRotation.eulerAngles.x, 5f, 45f), 0, 0);
            lastMousePosition = Input.mousePosition;
            
        }

	}


    private bool RectContainsFixed(Rect r, Vector3 point)
    {
        // The mouse y is flipped because Input.mousePosition counts from the bottom while the
        // rectangle counts from the top.
        Vector2 tPoint = new Vector3(point.x, Screen.height - point.y,point.z);
        return r.Contains(tPoint);
    }





}
