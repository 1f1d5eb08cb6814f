/*
 * Draws a crosshair texture at this object's screen position, shifted up by an accumulated look
 * height that LookHeight keeps between minAngle and maxAngle.
 */
using UnityEngine;

public class CrossHair : MonoBehaviour
{
    [SerializeField]
    private Texture2D image;
    [SerializeField]
    private int size;

    [SerializeField]
    private  float maxAngle;
    [SerializeField]
    private  float minAngle;

    private float lookHeight;

    public void LookHeight(float value)
    {
        lookHeight += value;
        // A step that would leave the range is undone; e.g. at 9 with maxAngle 10, adding 2 gives
        // 11, which reverts to 9.
        if(lookHeight >maxAngle || lookHeight < minAngle)
        {
            lookHeight -= value;
        }
    }

    private void OnGUI()
    {
        Vector3 myVector = Camera.main.WorldToScreenPoint(transform.position);
        // WorldToScreenPoint counts y from the bottom but GUI rects count from the top, so y is
        // flipped.
        myVector.y = Screen.height - myVector.y;

        GUI.DrawTexture(new Rect(myVector.x, myVector.y - lookHeight, size, size),image);
    }
}
