/*
 * Wraps Unity's Input axes and buttons behind named queries for player movement, look, jump, glue,
 * pause and object handling. A few methods keep static state between calls to turn a held axis
 * into a single press, so each should be called once per frame by one caller.
 */
using UnityEngine;


 

public static class InputManager

{

    static float prev_input_sprint=0;

 

    public static bool GetEscapeBtnPressed()

    {

        return Input.GetKey(KeyCode.Escape);

    }


    public static bool GetSprintBtnPressed()
    {
        bool sprintIsPressed = false;

        // Returns true only on the call where Fire3 rises to 0.9 or more from below it; holding
        // the button returns false on later calls.
        if (prev_input_sprint < .9 && Input.GetAxis("Fire3") >= .9)

        {

            sprintIsPressed = true;

        }

        prev_input_sprint = Input.GetAxis("Fire3");

        return sprintIsPressed;

    }

 

    public static float GetPlayerForwardMovement()

    {

        return Input.GetAxis("Vertical");

    }

 

 

    public static float GetPlayerSidewaysMovement()

    {

        return Input.GetAxis("Horizontal");

    }

 

    public static float GetPlayerHorizontalLook()

    {

        float rotX = Input.GetAxis("Right Stick X");

 

        // Stick values within ±0.2 are treated as dead zone and fall back to the mouse. A stick at
        // 0.15 yields Mouse X instead, while 0.5 is used as is.
        if (rotX <= .2 && rotX >= -.2)

        {

            rotX = Input.GetAxis("Mouse X");

        }

 

        return rotX;

    }

 

    public static float GetPlayerVerticalLook()

    {

        float rotY = Input.GetAxis("Right Stick Y");

 

        if (rotY <= .2 && rotY >= -.2)

        {

            rotY = Input.GetAxis("Mouse Y");

        }

 

        return rotY;

    }

 

    public static bool GetJumpBtnPressed()

    {

        // True on every frame the jump axis is above zero, not only on the first.
        return Input.GetAxis("Jump") > 0;

    }

 

    public static bool GetGlueBtnPressed()

    {

        return Input.GetButtonDown("GlueButton");

    }

 

    public static bool GetLeftMousePressed()

    {

        return Input.GetAxis("Fire1") >= .9;

    }

 

    static bool PrevLeftMouseBtnPressed;

 

    public static bool GetLeftMousePressedDown()

    {

 

        bool IsPressed = Input.GetAxis("Fire1") >= .9;

 

        // Returns true once when Fire1 reaches 0.9, then stays false until the axis drops below
        // 0.9 and rises again.
        if (!PrevLeftMouseBtnPressed && IsPressed)

        {

            PrevLeftMouseBtnPressed = true;

            return true;

        }

 

        if (!IsPressed)

        {

            PrevLeftMouseBtnPressed = false;

        }

        return false;

    }

 

    public static bool GetRotateObjectUp()

    {

        return Input.GetKey(KeyCode.I) || Input.GetAxis("DPAD Vertical") > .9;

    }

 

    public static bool GetRotateObjectRight()

    {

        return Input.GetKey(KeyCode.L) || Input.GetAxis("DPAD Horizontal") > .9;

    }

 

    public static bool GetRotateObjectDown()

    {

        return Input.GetKey(KeyCode.K) || Input.GetAxis("DPAD Vertical") < -.9;

    }

 

    public static bool GetRotateObjectLeft()

    {

        return Input.GetKey(KeyCode.J) || Input.GetAxis("DPAD Horizontal") < -.9;

    }

 

    public static bool GetRotateObjectRollLeft()

    {

        return Input.GetKey(KeyCode.U) || Input.GetAxis("Roll") > .9;

    }

 

    public static bool GetRotateObjectRollRight()

    {

        return Input.GetKey(KeyCode.O) || Input.GetAxis("Roll") < -.9;

    }

 

    public static float GetObjectForwardMovement()
    {

        float fMovement = Input.GetAxis("Mouse ScrollWheel");

 

        // The scroll wheel is used unless it reads within ±0.1; in that case the push and pull
        // axes are combined, with push positive and pull negative.
        if (fMovement >= -.1 && fMovement <= .1)

        {

            fMovement = Input.GetAxis("PushAway") - Input.GetAxis("PullTowards");

        }

 

        return fMovement;

    }

    public static bool GetPauseButton()
    {

        return Input.GetButtonDown("Pause");

    }

}
