using UnityEngine;

/// <summary>
/// The screen's four touch zones: input1 and input2 are the upper and lower left quarters, input3
/// and input4 the upper and lower right ones.
/// </summary>
public class GameInput : Singleton<GameInput>
{
    public class Zone
    {
        public int value;
        public Vector2 position = new Vector2(-1, -1);
    }

    public Zone input1 = new Zone();
    public Zone input2 = new Zone();
    public Zone input3 = new Zone();
    public Zone input4 = new Zone();

    void Update()
    {
        Zone[] zones = { input1, input2, input3, input4 };
        foreach (Zone zone in zones)
        {
            zone.value = 0;
            zone.position = new Vector2(-1, -1);
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            Vector2 position = Input.touches[i].position;
            Zone zone = zones[(position.x < Screen.width / 2f ? 0 : 2) + (position.y < Screen.height / 2f ? 1 : 0)];
            zone.value = 1;
            zone.position = position;
        }
    }
}
