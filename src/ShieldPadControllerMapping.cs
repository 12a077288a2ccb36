/*
 * Fills a ControllerPacket with the current state of one of four gamepads by polling Unity's Input
 * class with per-player input names. Each lookup table holds one name per player, and the id picks
 * the entry. Buttons become bools, while sticks and triggers stay as floats. Two axes are split
 * into pairs of directional flags.
 */
using UnityEngine;

public static class ShieldPadControllerMapping {
  /// <summary>
  /// Each table is indexed by player id 0 to 3, so entry i names the input for joystick i+1.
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

  /// <summary>
  /// These tables use the same per-player indexing and are read with Input.GetAxis, so each name
  /// has to exist as an axis in the project's input settings.
  /// </summary>
  static string[] axis_X = {"1_X axis", "2_X axis", "3_X axis", "4_X axis"};
  static string[] axis_Y = {"1_Y axis", "2_Y axis", "3_Y axis", "4_Y axis"};
  static string[] axis_3 = {"1_3rd axis", "2_3rd axis", "3_3rd axis", "4_3rd axis"};
  static string[] axis_4 = {"1_4th axis", "2_4th axis", "3_4th axis", "4_4th axis"};
  static string[] axis_5 = {"1_5th axis", "2_5th axis", "3_5th axis", "4_5th axis"};
  static string[] axis_6 = {"1_6th axis", "2_6th axis", "3_6th axis", "4_6th axis"};
  static string[] axis_12 = {"1_12th axis", "2_12th axis", "3_12th axis", "4_12th axis"};
  static string[] axis_13 = {"1_13th axis", "2_13th axis", "3_13th axis", "4_13th axis"};


  /// <summary>
  /// The id must be 0 to 3. Any other value throws IndexOutOfRangeException at the first table
  /// lookup, so no packet is returned.
  /// </summary>
  public static void ReadInput(int id, out ControllerPacket packet) {
    packet.butA = Input.GetButton(button0[id]) ? true : false;
    packet.butB = Input.GetButton(button1[id]) ? true : false;
    packet.butX = Input.GetButton(button2[id]) ? true : false;
    packet.butY = Input.GetButton(button3[id]) ? true : false;
    packet.leftTop = Input.GetButton(button4[id]) ? true : false;
    packet.rightTop = Input.GetButton(button5[id]) ? true : false;
    packet.leftAsDown = Input.GetButton(button8[id]) ? true : false;
    packet.rightAsDown = Input.GetButton(button9[id]) ? true : false;
    packet.leftStickX = Input.GetAxis(axis_X[id]);
    packet.leftStickY = Input.GetAxis(axis_Y[id]);
    packet.rightStickX = Input.GetAxis(axis_3[id]);
    packet.rightStickY = Input.GetAxis(axis_4[id]);
    // The fifth axis carries the horizontal direction pad. For example, -1 sets left and clears
    // right, +1 does the reverse, and 0 clears both.
    float temp = Input.GetAxis(axis_5[id]);
    packet.left = temp < 0 ? true : false;
    packet.right = temp > 0 ? true : false;
    // The sixth axis works the same way for the vertical pad: negative means up and positive means
    // down.
    temp = Input.GetAxis(axis_6[id]);
    packet.up = temp < 0 ? true : false;
    packet.down = temp > 0 ? true : false;
    // The left trigger is read from the 13th axis and the right trigger from the 12th.
    packet.leftTrigger = Input.GetAxis(axis_13[id]);
    packet.rightTrigger = Input.GetAxis(axis_12[id]);
    packet.pause = Input.GetButton(button10[id]) ? true : false;
  }
}
