using UnityEngine;

public static class PhilipsRemoteMapping
{
  static string[] button0 = {"joystick 1 button 0", "joystick 2 button 0", "joystick 3 button 0", "joystick 4 button 0"};
  static string[] button1 = {"joystick 1 button 1", "joystick 2 button 1", "joystick 3 button 1", "joystick 4 button 1"};
  static string[] button10 = {"joystick 1 button 10", "joystick 2 button 10", "joystick 3 button 10", "joystick 4 button 10"};

  static string[] axis_5 = {"1_5th axis", "2_5th axis", "3_5th axis", "4_5th axis"};
  static string[] axis_6 = {"1_6th axis", "2_6th axis", "3_6th axis", "4_6th axis"};

  /// <summary>
  /// The TV remote has only OK (A), back (B), the arrows and a menu key (pause). Every other packet
  /// field is written as released or zero, so the packet is complete each frame.
  /// </summary>
  public static void ReadInput(int id, out ControllerPacket packet)
  {
    packet.butA = (Input.GetButton(button0[id])) ? true : false;
    packet.butB = (Input.GetButton(button1[id])) ? true : false;
    packet.butX = false;
    packet.butY = false;

    packet.leftTop = false;
    packet.rightTop = false;

    packet.leftAsDown = false;
    packet.rightAsDown = false;

    packet.leftStickX = 0;
    packet.leftStickY = 0;

    packet.rightStickX = 0;
    packet.rightStickY = 0;

    // The arrows come in on axes 5 and 6 like the Shield pad's direction pad; negative is up.
    var hat = Input.GetAxis(axis_5[id]);
    packet.left = (hat < 0) ? true : false;
    packet.right = (hat > 0) ? true : false;

    var verticalHat = Input.GetAxis(axis_6[id]);
    packet.up = (verticalHat < 0) ? true : false;
    packet.down = (verticalHat > 0) ? true : false;

    packet.leftTrigger = 0;
    packet.rightTrigger = 0;

    packet.pause = (Input.GetButton(button10[id])) ? true : false;
  }
}
