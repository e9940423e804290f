/*
 * Shows an on-screen pickup button while the player's FPSPlayer reports pickableitem and drives
 * its InputComponent.useHold. A touch inside the button rect sets useHold, and the same finger
 * lifting anywhere clears it; pressing the GUI button sets useHold and clears pickableitem, hiding
 * the button.
 */
using UnityEngine;

public class Pickable : MonoBehaviour {
    public Texture pickabletexture;
    private FPSPlayer fps;
    public Rect pickableRect;
    /// <summary>
    /// Finger that last pressed inside the rect; -1 until one does.
    /// </summary>
    private int fireFingerId = -1;
   
	// Use this for initialization
	void Start () {
	    if(fps==null)
        {
            fps=GameObject.FindGameObjectWithTag("Player").GetComponent<FPSPlayer>();
        }
        // Rect in GUI pixels from the top-left; on a 1000x500 screen it starts at (450,225) and is
        // 600x160.
        pickableRect = new Rect(0.45f * Screen.width, 0.45f * Screen.height, 0.6f * Screen.width, 0.32f * Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI()
    {
        if(fps.pickableitem)
        {
                foreach (Touch touch in Input.touches)
                {
                    Vector2 touchPos = touch.position;
                    // Touch positions count from the bottom, so y is flipped to match the GUI
                    // coordinates of the rect.
                    touchPos.y = Screen.height - touchPos.y;
                    // Ended and cancelled touches pass even outside the rect, so a release after
                    // sliding off still reaches the check below.
                    if (pickableRect.Contains(touchPos) || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
                        {
                            fireFingerId = touch.fingerId;
                            fps.InputComponent.useHold = true;
                        }
                        else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        {
                            // Release counts only for the finger that pressed the button, wherever it lifts.
                            if (touch.fingerId == fireFingerId)
                            {
                                fps.InputComponent.useHold = false;
                            }
                        }
                    }
                }
                if (GUI.Button(pickableRect, pickabletexture, "") )
                {
                    fps.InputComponent.useHold = true;
                    fps.pickableitem = false;
                    
                }
        }
        else
            return;
    }

}
