/*
 * Every frame, logs joystick input to the console: each of the first joystick's buttons 0 to 19 on
 * the frame it goes down, the "Joystick_LT" button, any nonzero value on the named horizontal and
 * vertical axes and on axes numbered 3 to 28, and then each name from Input.GetJoystickNames. It
 * only reads input and keeps no state, so its output shows which button and axis numbers a
 * connected controller produces.
 */
using UnityEngine;

public class JoystickTest : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        // GetKeyDown is true only on the frame the button goes down, so holding a button logs
        // once, not every frame. Joystick1ButtonN reads button N of the first joystick only, not
        // of any joystick.
        if (Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
            Debug.Log("BUTON 0 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button1))
        {
            Debug.Log("BUTON 1 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button2))
        {
            Debug.Log("BUTON 2 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button3))
        {
            Debug.Log("BUTON 3 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button4))
        {
            Debug.Log("BUTON 4 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button5))
        {
            Debug.Log("BUTON 5 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button6))
        {
            Debug.Log("BUTON 6 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button7))
        {
            Debug.Log("BUTON 7 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button8))
        {
            Debug.Log("BUTON 8 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button9))
        {
            Debug.Log("BUTON 9 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button10))
        {
            Debug.Log("BUTON 10 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button11))
        {
            Debug.Log("BUTON 11 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button12))
        {
            Debug.Log("BUTON 12 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button13))
        {
            Debug.Log("BUTON 13 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button14))
        {
            Debug.Log("BUTON 14 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button15))
        {
            Debug.Log("BUTON 15 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button16))
        {
            Debug.Log("BUTON 16 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button17))
        {
            Debug.Log("BUTON 17 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button18))
        {
            Debug.Log("BUTON 18 basildi");
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button19))
        {
            Debug.Log("BUTON 19 basildi");
        }




        // "Joystick_LT" must exist as a virtual button in the Input Manager, because GetButtonDown
        // throws for a name that is not set up, and that would end this Update before the axis
        // checks.
        if (Input.GetButtonDown("Joystick_LT"))
        {
            Debug.Log("Joystick_LT basildi");
        }

        // The absolute value lets both directions log, so readings of -0.4 and 0.4 both print,
        // while an axis resting at exactly 0 stays silent.
        if (Mathf.Abs(Input.GetAxis("Joystick_Horizontal")) > 0)
        {
            Debug.Log("Joystick_Horizontal X Axis: " + Input.GetAxis("Joystick_Horizontal"));
        }
        if (Mathf.Abs(Input.GetAxis("Joystick_Vertical")) > 0)
        {
            Debug.Log("Joystick_Vertical Y Axis: " + Input.GetAxis("Joystick_Vertical"));
        }

        // Builds the names "Joystick_3Axis" up to "Joystick_28Axis", since i stops before 29.
        // GetAxis is not guarded here, so each of these 26 names must be defined as an axis or the
        // exception ends the loop at that index.
        for(int i = 3; i < 29; i++)
        {
            if (Mathf.Abs(Input.GetAxis("Joystick_" + i + "Axis")) > 0)
            {
                Debug.Log("Joystick_" + i + "Axis: " + Input.GetAxis("Joystick_" + i + "Axis"));
            }

            // The empty catch discards whatever GetButtonDown throws for these axis names, so a
            // name that does not work as a button still lets the loop go on to the next index.
            try {
                if (Input.GetButtonDown("Joystick_" + i + "Axis"))
                {
                    Debug.Log("Joystick_" + i + "Axis butonu basıldı");
                }
            }catch
            {

            }
        }

        
        // Runs every frame, so the same controller names are logged again on each frame while this
        // component is active.
        foreach (string name in Input.GetJoystickNames())
        {
            Debug.Log(name);
        }

    }
}
