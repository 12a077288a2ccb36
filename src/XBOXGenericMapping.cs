/*
 * Reads one controller into a ControllerPacket in the same way as the Xbox 360 mapping, but with a
 * different assignment of axes and buttons. The id picks the joystick slot in every array. The
 * D-pad is read from the X and Y axes and turned into booleans using a 0.8 threshold, the sticks
 * come from axes 3 to 6, the triggers from axes 7 and 8, and pause from button 10.
 */
using UnityEngine;

public static class XBOXGenericMapping
{

  /// <summary>
  /// Index i names joystick i+1, so id must be 0 to 3 or the array access throws.
  /// </summary>
  static string[] button0 = {"joystick 1 button 0", "joystick 2 button 0", "joystick 3 button 0", "joystick 4 button 0"};
  static string[] button1 = {"joystick 1 button 1", "joystick 2 button 1", "joystick 3 button 1", "joystick 4 button 1"};
  static string[] button2 = {"joystick 1 button 2", "joystick 2 button 2", "joystick 3 button 2", "joystick 4 button 2"};
  static string[] button3 = {"joystick 1 button 3", "joystick 2 button 3", "joystick 3 button 3", "joystick 4 button 3"};
  static string[] button4 = {"joystick 1 button 4", "joystick 2 button 4", "joystick 3 button 4", "joystick 4 button 4"};
  static string[] button5 = {"joystick 1 button 5", "joystick 2 button 5", "joystick 3 button 5", "joystick 4 button 5"};
  static string[] button8 = {"joystick 1 button 8", "joystick 2 button 8", "joystick 3 button 8", "joystick 4 button 8"};
  static string[] button9 = {"joystick 1 button 9", "joystick 2 button 9", "joystick 3 button 9", "joystick 4 button 9"};
  static string[] button10 = {"joystick 1 button 10", "joystick 2 button 10", "joystick 3 button 10", "joystick 4 button 10"};

  static string[] axis_X = {"1_X axis", "2_X axis", "3_X axis", "4_X axis"};
  static string[] axis_Y = {"1_Y axis", "2_Y axis", "3_Y axis", "4_Y axis"};
  static string[] axis_3 = {"1_3rd axis", "2_3rd axis", "3_3rd axis", "4_3rd axis"};
  static string[] axis_4 = {"1_4th axis", "2_4th axis", "3_4th axis", "4_4th axis"};
  static string[] axis_5 = {"1_5th axis", "2_5th axis", "3_5th axis", "4_5th axis"};
  static string[] axis_6 = {"1_6th axis", "2_6th axis", "3_6th axis", "4_6th axis"};
  static string[] axis_7 = {"1_7th axis", "2_7th axis", "3_7th axis", "4_7th axis"};
  static string[] axis_8 = {"1_8th axis", "2_8th axis", "3_8th axis", "4_8th axis"};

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

    // The left stick comes from axes 5 and 6, and the right stick from axes 3 and 4, not from X
    // and Y.
    packet.leftStickX = Input.GetAxis(axis_5[id]);
    packet.leftStickY = Input.GetAxis(axis_6[id]);

    packet.rightStickX = Input.GetAxis(axis_3[id]);
    packet.rightStickY = Input.GetAxis(axis_4[id]);

    // The X axis carries the horizontal D-pad here rather than a stick.
    var hat = Input.GetAxis(axis_X[id]);
    // Only readings beyond ±0.8 count as presses. For example, -0.9 sets left, while -0.5 sets
    // neither left nor right.
    packet.left = (hat < -0.8f) ? true : false;
    packet.right = (hat > 0.8f) ? true : false;

    // This axis is inverted compared with the 360 mapping: a reading below -0.8 means up and a
    // reading above 0.8 means down.
    var verticalHat = Input.GetAxis(axis_Y[id]);
    packet.up = (verticalHat < -0.8f) ? true : false;
    packet.down = (verticalHat > 0.8f) ? true : false;

    packet.leftTrigger = Input.GetAxis(axis_7[id]);
    packet.rightTrigger = Input.GetAxis(axis_8[id]);

    // Pause reads button 10 instead of the 360 mapping's button 7.
    packet.pause = (Input.GetButton(button10[id])) ? true : false;
  }
}
