/*
 * Fills a ControllerPacket with one controller's current state, using a fixed table of Unity input
 * names laid out for an Xbox 360 pad. Each static array holds four names, one per joystick slot,
 * so the caller's id picks the same slot in every lookup. ReadInput polls the buttons with
 * Input.GetButton and reads sticks, triggers and the D-pad with Input.GetAxis.
 */
using UnityEngine;

public static class XBOX360Mapping
{
  /// <summary>
  /// Index i names joystick i+1, so id 0 reads "joystick 1" and id 3 reads "joystick 4"; any id
  /// outside 0 to 3 throws IndexOutOfRangeException before any input is read.
  /// </summary>
  static string[] button0 = {"joystick 1 button 0", "joystick 2 button 0", "joystick 3 button 0", "joystick 4 button 0"};
  static string[] button1 = {"joystick 1 button 1", "joystick 2 button 1", "joystick 3 button 1", "joystick 4 button 1"};
  static string[] button2 = {"joystick 1 button 2", "joystick 2 button 2", "joystick 3 button 2", "joystick 4 button 2"};
  static string[] button3 = {"joystick 1 button 3", "joystick 2 button 3", "joystick 3 button 3", "joystick 4 button 3"};
  static string[] button4 = {"joystick 1 button 4", "joystick 2 button 4", "joystick 3 button 4", "joystick 4 button 4"};
  static string[] button5 = {"joystick 1 button 5", "joystick 2 button 5", "joystick 3 button 5", "joystick 4 button 5"};
  static string[] button7 = {"joystick 1 button 7", "joystick 2 button 7", "joystick 3 button 7", "joystick 4 button 7"};
  static string[] button8 = {"joystick 1 button 8", "joystick 2 button 8", "joystick 3 button 8", "joystick 4 button 8"};
  static string[] button9 = {"joystick 1 button 9", "joystick 2 button 9", "joystick 3 button 9", "joystick 4 button 9"};
  /// <summary>
  /// Axis names follow "&lt;joystick number&gt;_&lt;axis&gt; axis". Unity resolves them by string,
  /// so they must match the axis names set up in the project's input settings.
  /// </summary>
  static string[] axis_X = {"1_X axis", "2_X axis", "3_X axis", "4_X axis" };
  static string[] axis_Y = {"1_Y axis", "2_Y axis", "3_Y axis", "4_Y axis" };
  static string[] axis_4 = { "1_4th axis", "2_4th axis", "3_4th axis", "4_4th axis" };
  static string[] axis_5 = { "1_5th axis", "2_5th axis", "3_5th axis", "4_5th axis" };
  static string[] axis_6 = { "1_6th axis", "2_6th axis", "3_6th axis", "4_6th axis" };
  static string[] axis_7 = { "1_7th axis", "2_7th axis", "3_7th axis", "4_7th axis" };
  static string[] axis_9 = { "1_9th axis", "2_9th axis", "3_9th axis", "4_9th axis" };
  static string[] axis_10 = { "1_10th axis", "2_10th axis", "3_10th axis", "4_10th axis" };


  /// <summary>
  /// Each packet member is written from a fresh poll, so the packet holds only this call's
  /// readings.
  /// </summary>
  public static void ReadInput(int id,out ControllerPacket packet)
  {
    packet.butA = (Input.GetButton(button0[id])) ? true : false;
    packet.butB = (Input.GetButton(button1[id])) ? true : false;
    packet.butX = (Input.GetButton(button2[id])) ? true : false;
    packet.butY = (Input.GetButton(button3[id])) ? true : false;

    packet.leftTop = (Input.GetButton(button4[id])) ? true : false;
    packet.rightTop = (Input.GetButton(button5[id])) ? true : false;

    packet.leftAsDown = (Input.GetButton(button8[id])) ? true : false;
    packet.rightAsDown = (Input.GetButton(button9[id])) ? true : false;

    packet.leftStickX = Input.GetAxis(axis_X[id]);
    packet.leftStickY = Input.GetAxis(axis_Y[id]);

    packet.rightStickX = Input.GetAxis(axis_4[id]);
    packet.rightStickY = Input.GetAxis(axis_5[id]);

    // The horizontal D-pad arrives as an axis. Any negative value sets left and any positive value
    // sets right, with no dead zone, so 0 leaves both false.
    var hat = Input.GetAxis(axis_6[id]);
    packet.left = (hat < 0) ? true : false;
    packet.right = (hat > 0) ? true : false;

    // Here a positive value means up, which is the opposite sign from the generic mapping's
    // vertical D-pad.
    var verticalHat = Input.GetAxis(axis_7[id]);
    packet.up = (verticalHat > 0) ? true : false;
    packet.down = (verticalHat < 0) ? true : false;

    // The triggers come from their own two axes and are copied through unchanged, with no
    // threshold applied.
    packet.leftTrigger = Input.GetAxis(axis_9[id]);
    packet.rightTrigger = Input.GetAxis(axis_10[id]);

    // Pause reads button 7.
    packet.pause = (Input.GetButton(button7[id])) ? true : false;
  }
}
