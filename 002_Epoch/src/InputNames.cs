/*
 * Names the Input Manager axes and buttons the game reads, so every lookup shares one spelling;
 * each name must match an entry in the project's input settings, or Unity's Input calls throw for
 * an unknown name.
 */
using UnityEngine;

public static class InputNames {
	public static string  leftStickY = "Y Axis";
	public static string  leftStickX = "X Axis";
	public static string  DPAD_Left = "D-Pad Left";
	public static string  DPAD_Right = "D-Pad Right";
	public static string  DPAD_Down = "D-Pad Down";
	public static string  DPAD_Up = "D-Pad Up";
	public static string  aButton = "Button A";
	public static string  bButton = "Button B";
	public static string  xButton = "Button X";
	public static string  yButton = "Button Y";
	public static string  leftBumper = "Left Bumper";
	public static string  rightBumper = "Right Bumper";
	public static string  letTrigger = "Left Trigger";
	public static string  rightTrigger = "Right Trigger";

	/// <summary>
	/// These three use Unity's default axis names.
	/// </summary>
	public static string  throttleInput = "Vertical";
	public static string  steerInput = "Horizontal";
	public static string  handbrakeInput = "Jump";
}
