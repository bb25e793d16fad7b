/*
 * Holds the joystick's value for other scripts. JoystickInput stores the raw value, and Update
 * applies a dead zone to produce JoystickPos. Start finds the joystick object and hides it, so
 * EnableJoystick and DisableJoystick rely on Start having run.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour {
    public static Vector3 touchPos1;
    public static Vector3 touchPos2;
  
    public Vector2 JoystickPos;
    public Vector2 ReceivedPos;

    private GameLogicScript gLS;

    private GameObject joystickGO;

    private void Start()
    {
        Input.multiTouchEnabled = true;
        gLS = GameObject.Find("WorldLogic").GetComponent<GameLogicScript>();
        joystickGO = GameObject.FindGameObjectWithTag("JoystickObject");
        DisableJoystick();
    }

    public void JoystickInput(Vector2 input)
    {
        ReceivedPos = input;
    }
    
    public void EnableJoystick()
    {
        joystickGO.SetActive(true);
    }

    public void DisableJoystick()
    {
        joystickGO.SetActive(false);
    }

    private void Update()
    {
        // If either axis is beyond 0.1, the whole vector passes, so (0.05, 0.3) stays as it is,
        // while (0.05, -0.08) becomes zero.
        if (ReceivedPos.x > 0.1f || ReceivedPos.x < -0.1f || ReceivedPos.y > 0.1f || ReceivedPos.y < -0.1f)
            JoystickPos = ReceivedPos;
        else
            JoystickPos = Vector2.zero;
    }
        
        
}
