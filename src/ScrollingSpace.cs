/*
 * Scrolls a plane's texture diagonally to animate a space background, moving it only on some
 * frames.
 */
using UnityEngine;

public class ScrollingSpace : MonoBehaviour {

    int rateOfScrollDelay = 4;
    int currentScrollDelay;
    public GameObject SpacePlane;
    Renderer spacePlaneRenderer;


	void Start () {
        currentScrollDelay = rateOfScrollDelay;
        spacePlaneRenderer = SpacePlane.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
        // The counter cycles through 4, 3, 2, 1 and 0. Reaching 0 resets it without a decrement,
        // so the offset moves 0.0005 on both axes once every 5 frames, at a speed tied to frame
        // rate.
        if (currentScrollDelay == rateOfScrollDelay)
        {
            spacePlaneRenderer.material.mainTextureOffset = new Vector2(spacePlaneRenderer.material.mainTextureOffset.x + .0005f, spacePlaneRenderer.material.mainTextureOffset.y + .0005f);
            currentScrollDelay--;
        }
        else if (currentScrollDelay > 0)
        {
            currentScrollDelay--;
        }
        else if (currentScrollDelay <= 0)
        {
            currentScrollDelay = rateOfScrollDelay;
        }
	}
}
