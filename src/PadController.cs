/*
 * Polls up to four joysticks and picks an input mapping for each by searching its reported name
 * for known substrings. It keeps the current and previous packets, so callers can ask for held,
 * newly pressed and newly released buttons and for analog values. Start reads the device model,
 * manufacturer and brand from Android's Build class, then does a first read; each Update moves the
 * current packets into the previous slots and reads again. Per-slot queries take a slot index,
 * while the convenience overloads scan only the active slots and report the first match or a
 * clamped sum. Every query needs Start to have created the packet arrays first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PadController : Singleton<PadController>
{
    /// <summary>
    /// Number of slots read this frame: the connected-name count capped at mMAXCONTROLLERS, so with
    /// six names only slots 0 to 3 are read.
    /// </summary>
    private int mActivePadCount;
    /// <summary>
    /// Packets from the latest read, one per slot; the array is created in Start, so it is null
    /// until then.
    /// </summary>
    private ControllerPacket[] mPadData; // Invalid at awake !!
    /// <summary>
    /// Packets from the previous read; isPressed and isReleased compare against these to detect
    /// transitions between frames.
    /// </summary>
    private ControllerPacket[] mPadDataOld;
    private static int mMAXCONTROLLERS = 4;
    private string[] mConnectedPadNames;
    /// <summary>
    /// Every distinct non-empty name seen since Start; entries are only added, never removed, and
    /// PadCount only checks whether the list is empty.
    /// </summary>
    private List<string> mPadNameHistory = new List<string>();
    /// <summary>
    /// Substrings searched for in joystick names. The read loops look entries up by key in a fixed
    /// order, so the dictionary's own order does not matter there; KnownPad walks the values list
    /// instead.
    /// </summary>
    private readonly Dictionary<ControllerDescription, string> mPADS = new Dictionary<ControllerDescription, string>()
    {
        { ControllerDescription.NvidiaController, "NVIDIA Corporation NVIDIA Controller" },
        { ControllerDescription.LogitechF710, "Controller (Wireless Gamepad F710" },
        { ControllerDescription.LogitechRumblePad, "Logitech Cordless RumblePad" },
        { ControllerDescription.XBOXOne, "XBOX One" },
        { ControllerDescription.XBOXGeneric, "X-Box pad" },
        { ControllerDescription.XBOX360, "XBOX 360 For Windows" },
        { ControllerDescription.Afterglow, "Afterglow Gamepad for Xbox 360" },
        { ControllerDescription.NykoPlaypad, "NYKO PLAYPAD" },
        { ControllerDescription.NykoPlaypadPro, "NYKO PLAYPAD PRO" },
        { ControllerDescription.NykoCygnus, "NYKO CYGNUS CONTROLLER" },
        { ControllerDescription.AndroidTV, "Gamepad" },
        { ControllerDescription.AndroidTVRemote, "-input" },
        { ControllerDescription.RazerServal, "Razer Serval" },
        { ControllerDescription.Blank, string.Empty },
    };
    /// <summary>
    /// Values of mPADS as a list, filled once in Start for KnownPad.
    /// </summary>
    private List<string> mPADSnameValues;
    /// <summary>
    /// Uppercased model, manufacturer and brand, each followed by a space; built once in Start and
    /// searched for PHILIPS in the read loops.
    /// </summary>
    private string DeviceInfo = string.Empty;

    public int PadCount()
    {
        // Once any non-empty name has been recorded, this counts only the non-empty names; with an
        // empty history it returns the raw array length. For example, names {"X-Box pad", ""} give
        // 1. The result is not capped at mMAXCONTROLLERS.
        return mPadNameHistory.Count > 0 
            ? mConnectedPadNames.Where(x => !string.IsNullOrEmpty(x)).Count() // filter the nulls and count
            : mConnectedPadNames.Length;
    }
    /// <summary>
    /// The id must be a valid index into the current name list. The pad counts as known if any
    /// non-empty table value occurs anywhere in its name.
    /// </summary>
    public bool KnownPad(int id)
    {
        bool known = false;
        for (int i = 0; i < mPADSnameValues.Count; i++)
        {
            // string.Contains is an ordinal, case-sensitive search, so "xbox one" would not match
            // the "XBOX One" entry.
            if (mPADSnameValues[i].Length > 0 && mConnectedPadNames[id].Contains(mPADSnameValues[i]))
            {
                known = true;
                break;
            }
        }
        return known;
    }

    /// <summary>
    /// Called after every name refresh, so the history grows whenever a new pad name appears;
    /// duplicates are skipped by the Contains check.
    /// </summary>
    private void GetNamesToHistory()
    {
        for (int i = 0; i < mConnectedPadNames.Length; i++)
        {
            if (!string.IsNullOrEmpty(mConnectedPadNames[i]))
            {
                if (!mPadNameHistory.Contains(mConnectedPadNames[i]))
                {
                    mPadNameHistory.Add(mConnectedPadNames[i]);
                }
            }
        }
    }

    /// <summary>
    /// Must run before any query, since it allocates both packet arrays. It then performs the same
    /// dispatch as Update once and seeds mPadDataOld from that read.
    /// </summary>
    public void Start()
    {
        // get device info
        AndroidJavaObject build = new AndroidJavaObject("android.os.Build");

        // Each Build field that comes back null is skipped; the others are appended with a
        // trailing space. For example, model X and brand Y with no manufacturer give "X Y ".
        string model = build.GetStatic<string>("MODEL");
        if (model != null) DeviceInfo += model + " ";
        string manufacturer = build.GetStatic<string>("MANUFACTURER");
        if (manufacturer != null) DeviceInfo += manufacturer + " ";
        string brand = build.GetStatic<string>("BRAND");
        if (brand != null) DeviceInfo += brand + " ";
        build.Dispose();

        // Uppercasing lets the later PHILIPS check match whatever casing the device reports.
        DeviceInfo = DeviceInfo.ToUpperInvariant();

        // Taken after the table is built; mPADS is not modified in this class, so the list stays
        // in step with it.
        mPADSnameValues = mPADS.Values.ToList();

        // initial pad data
        mPadData = new ControllerPacket[mMAXCONTROLLERS];
        // Every slot gets a packet, including slots with no pad, so per-slot queries on idle slots
        // read a packet rather than hitting null.
        mPadDataOld = new ControllerPacket[mMAXCONTROLLERS];
        for (int i = 0; i < mMAXCONTROLLERS; i++)
        {
            mPadData[i] = new ControllerPacket();
            mPadDataOld[i] = new ControllerPacket();
        }

        mConnectedPadNames = Input.GetJoystickNames();
        GetNamesToHistory();

        // Pads past the fourth name are ignored here and in every convenience query.
        mActivePadCount = Mathf.Min(mConnectedPadNames.Length, mMAXCONTROLLERS);

        // Each name goes to the first branch whose substring it contains, so order matters where
        // one table value sits inside another. "NYKO PLAYPAD" is inside "NYKO PLAYPAD PRO", so the
        // Pro test comes first. "Gamepad" is inside both the F710 and Afterglow strings, which are
        // tested earlier; moving the AndroidTV branch above them would send those pads to the
        // Shield mapping.
        for (int i = 0; i < mActivePadCount; i++)
        {
            // ReadInput fills mPadData[i] through its out parameter with the mapping's packet for
            // joystick slot i.
            if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.NvidiaController]))
            {
                // Shield pad
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.LogitechF710]))
            {
                // pc
                XBOX360Mapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.XBOX360]))
            {
                // android pc
                XBOX360Mapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.Afterglow]))
            {
                XBOX360Mapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.NykoPlaypadPro]))
            {
                // PC NYKO PLAYPAD PRO
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.NykoPlaypad]))
            {
                // PC NYKO PLAYPAD
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.AndroidTV]))
            {
                // NVIDIA android tv controller
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.RazerServal]))
            {
                // RAZER SERVAL TV controller
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.NykoCygnus]))
            {
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.XBOXOne]))
            {
                // PC pad,XBOX TV controller
                XBOX360Mapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.XBOXGeneric]))
            {
                // android pad
                XBOXGenericMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.LogitechRumblePad]))
            {
                // RumblePad
                RumblePadMapping.ReadInput(i, out mPadData[i]);
            }
            else if (DeviceInfo.Contains("PHILIPS") && mConnectedPadNames[i].Contains(mPADS[ControllerDescription.Blank]))
            {
                // philips <-> liteon tv remote control
                PhilipsRemoteMapping.ReadInput(i, out mPadData[i]);
            }
            else
            {
                // Only this branch calls filterAnalogs, so pads matched by name pass their stick
                // values through unfiltered.
                XBOXGenericMapping.ReadInput(i, out mPadData[i]);
                // default read to be used if there is no predefined pad internal name
                // filtering will not be needed for shield pad, 360 pad, nyko pads
                // filtering needed for directional pad, joysticks
                // others that has been defined with ??TH_axis need filtering
                filterAnalogs(i);
            }
        }
        // save current pad data
        for (int i = 0; i < mMAXCONTROLLERS; i++)
        {
            // Seeds the previous packets from the first read, so transitions are measured against
            // the startup state until the first Update runs.
            mPadDataOld[i] = mPadData[i].Copy();
        }
    }

    /// <summary>
    /// Moves the current packets into mPadDataOld before reading again, which is what lets
    /// isPressed and isReleased see one-frame transitions. Reading first would leave the old and
    /// new packets equal.
    /// </summary>
    public void Update()
    {
        // save previous pad data
        for (int i = 0; i < mMAXCONTROLLERS; i++)
        {
            // Covers all four slots, including slots not read this frame, so idle slots end with
            // equal old and new packets and report no transitions.
            mPadDataOld[i] = mPadData[i];
        }
        // Names are fetched again every frame, so plugging in or removing a pad changes the branch
        // chosen and mActivePadCount.
        mConnectedPadNames = Input.GetJoystickNames();
        GetNamesToHistory();

        // Slots from mActivePadCount up to 3 are not read and keep their last packet; the
        // convenience overloads never look at them, but the per-slot queries still can.
        mActivePadCount = Mathf.Min(mConnectedPadNames.Length, mMAXCONTROLLERS);

        // Same dispatch as in Start, including its branch order; a change to one loop needs the
        // same change in the other.
        for (int i = 0; i < mActivePadCount; i++)
        {
            if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.NvidiaController]))
            {
                // Shield pad
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.LogitechF710]))
            {
                // pc
                XBOX360Mapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.XBOX360]))
            {
                // android pc
                XBOX360Mapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.Afterglow]))
            {
                XBOX360Mapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.NykoPlaypadPro]))
            {
                // PC NYKO PLAYPAD PRO
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.NykoPlaypad]))
            {
                // PC NYKO PLAYPAD
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.AndroidTV]))
            {
                // NVIDIA android tv controller
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.RazerServal]))
            {
                // RAZER SERVAL TV controller
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.NykoCygnus]))
            {
                ShieldPadControllerMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.XBOXOne]))
            {
                // PC pad,XBOX TV controller
                XBOX360Mapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.XBOXGeneric]))
            {
                // android pad
                XBOXGenericMapping.ReadInput(i, out mPadData[i]);
            }
            else if (mConnectedPadNames[i].Contains(mPADS[ControllerDescription.LogitechRumblePad]))
            {
                // RumblePad
                RumblePadMapping.ReadInput(i, out mPadData[i]);
            }
            else if (DeviceInfo.Contains("PHILIPS") && mConnectedPadNames[i].Contains(mPADS[ControllerDescription.Blank]))
            {
                // philips <-> liteon tv remote control
                PhilipsRemoteMapping.ReadInput(i, out mPadData[i]);
            }
            else
            {
                XBOXGenericMapping.ReadInput(i, out mPadData[i]);
                // default read to be used if there is no predefined pad internal name
                // filtering will not be needed for shield pad, 360 pad, nyko pads
                // filtering needed for directional pad, joysticks
                // others that has been defined with ??TH_axis need filtering
                filterAnalogs(i);
            }
        }
    }

    /// <summary>
    /// Dead zone of 0.2 on the four stick axes of one slot: 0.15 becomes 0, while -0.25 is kept as
    /// is. Triggers are left untouched, and values are not rescaled, so the output jumps from 0
    /// straight to 0.2 at the edge.
    /// </summary>
    private void filterAnalogs(int id)
    {
        const float thresh = 0.2f;
        if (Mathf.Abs(mPadData[id].leftStickX) < thresh) mPadData[id].leftStickX = 0;
        if (Mathf.Abs(mPadData[id].leftStickY) < thresh) mPadData[id].leftStickY = 0;
        if (Mathf.Abs(mPadData[id].rightStickX) < thresh) mPadData[id].rightStickX = 0;
        if (Mathf.Abs(mPadData[id].rightStickY) < thresh) mPadData[id].rightStickY = 0;
    }

    /// <summary>
    /// Builds a line of 1/0 flags from isDown for each mapped button, then a line of the six analog
    /// values for slot id. It reads the current packets only.
    /// </summary>
    private string DebugPadData(int id)
    {
        string Info = " ";
        Info = Info + "X:" + (isDown(id, ControllerButtons.BUTX) ? "1" : "0");
        Info = Info + " Y:" + (isDown(id, ControllerButtons.BUTY) ? "1" : "0");
        Info = Info + " A:" + (isDown(id, ControllerButtons.BUTA) ? "1" : "0");
        Info = Info + " B:" + (isDown(id, ControllerButtons.BUTB) ? "1" : "0");
        Info = Info + " L: " + (isDown(id, ControllerButtons.LEFT) ? "1" : "0");
        Info = Info + " R:" + (isDown(id, ControllerButtons.RIGHT) ? "1" : "0");
        Info = Info + " U:" + (isDown(id, ControllerButtons.UP) ? "1" : "0");
        Info = Info + " D:" + (isDown(id, ControllerButtons.DOWN) ? "1" : "0");
        Info = Info + " LT:" + (isDown(id, ControllerButtons.LEFTTOP) ? "1" : "0");
        Info = Info + " RT:" + (isDown(id, ControllerButtons.RIGHTTOP) ? "1" : "0");
        Info = Info + " LAS:" + (isDown(id, ControllerButtons.LAS_BUTTON) ? "1" : "0");
        Info = Info + " RAS:" + (isDown(id, ControllerButtons.RAS_BUTTON) ? "1" : "0");
        Info = Info + " Pause:" + (isDown(id, ControllerButtons.PAUSE) ? "1" : "0");
        Info = Info + "\n";
        Info = Info + "LX:" + (getAnalog(id, ControllerAnalogs.LEFTX)).ToString();
        Info = Info + " LY:" + (getAnalog(id, ControllerAnalogs.LEFTY)).ToString();
        Info = Info + " RX:" + (getAnalog(id, ControllerAnalogs.RIGHTX)).ToString();
        Info = Info + " RY:" + (getAnalog(id, ControllerAnalogs.RIGHTY)).ToString();
        Info = Info + " LTRIG:" + (getAnalog(id, ControllerAnalogs.LEFTTRIGGER)).ToString();
        Info = Info + " RTRIG:" + (getAnalog(id, ControllerAnalogs.RIGHTTRIGGER)).ToString();
        Info = Info + "\n\n";
        return Info;
    }

    /// <summary>
    /// Reads raw Unity input by joystick number rather than through a mapping. The number is id + 1
    /// because Unity's joystick button names count from 1, so slot 0 queries "joystick 1 button 0"
    /// to "joystick 1 button 19".
    /// </summary>
    private string DebugPadUnknown(int id)
    {
        string nid = (id + 1).ToString();

        string Info = " ";
        Info = Info + " but0:" + (Input.GetButton("joystick " + nid + " button 0") ? "1" : "0");
        Info = Info + " but1:" + (Input.GetButton("joystick " + nid + " button 1") ? "1" : "0");
        Info = Info + " but2:" + (Input.GetButton("joystick " + nid + " button 2") ? "1" : "0");
        Info = Info + " but3:" + (Input.GetButton("joystick " + nid + " button 3") ? "1" : "0");
        Info = Info + " but4:" + (Input.GetButton("joystick " + nid + " button 4") ? "1" : "0");
        Info = Info + " but5:" + (Input.GetButton("joystick " + nid + " button 5") ? "1" : "0");
        Info = Info + " but6:" + (Input.GetButton("joystick " + nid + " button 6") ? "1" : "0");
        Info = Info + " but7:" + (Input.GetButton("joystick " + nid + " button 7") ? "1" : "0");
        Info = Info + " but8:" + (Input.GetButton("joystick " + nid + " button 8") ? "1" : "0");
        Info = Info + " but9:" + (Input.GetButton("joystick " + nid + " button 9") ? "1" : "0");
        Info = Info + " but10:" + (Input.GetButton("joystick " + nid + " button 10") ? "1" : "0");
        Info = Info + " but11:" + (Input.GetButton("joystick " + nid + " button 11") ? "1" : "0");
        Info = Info + " but12:" + (Input.GetButton("joystick " + nid + " button 12") ? "1" : "0");
        Info = Info + " but13:" + (Input.GetButton("joystick " + nid + " button 13") ? "1" : "0");
        Info = Info + " but14:" + (Input.GetButton("joystick " + nid + " button 14") ? "1" : "0");
        Info = Info + " but15:" + (Input.GetButton("joystick " + nid + " button 15") ? "1" : "0");
        Info = Info + " but16:" + (Input.GetButton("joystick " + nid + " button 16") ? "1" : "0");
        Info = Info + " but17:" + (Input.GetButton("joystick " + nid + " button 17") ? "1" : "0");
        Info = Info + " but18:" + (Input.GetButton("joystick " + nid + " button 18") ? "1" : "0");
        Info = Info + " but19:" + (Input.GetButton("joystick " + nid + " button 19") ? "1" : "0");

        Info = Info + "\n";
        // Axis names such as "1_X axis" must be defined in the project's input settings;
        // Input.GetAxis throws for an axis name it does not know.
        Info = Info + " X axis:" + Input.GetAxis(nid + "_X axis").ToString();
        Info = Info + " Y axis:" + Input.GetAxis(nid + "_Y axis").ToString();
        Info = Info + " 3rd axis:" + Input.GetAxis(nid + "_3rd axis").ToString();
        Info = Info + " 4th axis:" + Input.GetAxis(nid + "_4th axis").ToString();
        Info = Info + " 5th axis:" + Input.GetAxis(nid + "_5th axis").ToString();
        Info = Info + " 6th axis:" + Input.GetAxis(nid + "_6th axis").ToString();
        Info = Info + " 7th axis:" + Input.GetAxis(nid + "_7th axis").ToString();
        Info = Info + " 8th axis:" + Input.GetAxis(nid + "_8th axis").ToString();
        Info = Info + " 9th axis:" + Input.GetAxis(nid + "_9th axis").ToString();
        Info = Info + "10th axis:" + Input.GetAxis(nid + "_10th axis").ToString();
        Info = Info + "11th axis:" + Input.GetAxis(nid + "_11th axis").ToString();
        Info = Info + "12th axis:" + Input.GetAxis(nid + "_12th axis").ToString();
        Info = Info + "13th axis:" + Input.GetAxis(nid + "_13th axis").ToString();

        Info = Info + "\n\n";
        return Info;
    }

    /// <summary>
    /// Substring test over the active slots only, so a fifth pad's name is never found. The loop
    /// keeps going after a match, but the result stays true.
    /// </summary>
    public bool isNameConnected(string name)
    {
        bool result = false;
        for (int i = 0; i < mActivePadCount; i++)
        {
            if (mConnectedPadNames[i].Contains(name))
            {
                result = true;
            }
        }
        return result;
    }

    // get status of currently held button
    public bool isDown(int id, ControllerButtons b)
    {
        // Reads only the current packet, and button values with no case here return false. id must
        // be 0 to 3, because mPadData holds mMAXCONTROLLERS entries.
        switch(b)
        {         
            case ControllerButtons.LAS_BUTTON:
                return mPadData[id].leftAsDown;
            case ControllerButtons.RAS_BUTTON:
                return mPadData[id].rightAsDown;
            case ControllerButtons.BUTX:
                return mPadData[id].butX;
            case ControllerButtons.BUTY:
                return mPadData[id].butY;
            case ControllerButtons.BUTA:
                return mPadData[id].butA;
            case ControllerButtons.BUTB:
                return mPadData[id].butB;
            case ControllerButtons.UP:
                return mPadData[id].up;
            case ControllerButtons.DOWN:
                return mPadData[id].down;
            case ControllerButtons.LEFT:
                return mPadData[id].left;
            case ControllerButtons.RIGHT:
                return mPadData[id].right;
            case ControllerButtons.LEFTTOP:
                return mPadData[id].leftTop;
            case ControllerButtons.RIGHTTOP:
                return mPadData[id].rightTop;
            case ControllerButtons.PAUSE:
                return mPadData[id].pause;
            default:
                return false;            
        }
    }

    /// <summary>
    /// True only in the frame a button goes from up to down: down in the current packet and up in
    /// the previous one. A held button gives true once, then false for as long as it stays held.
    /// </summary>
    public bool isPressed(int id, ControllerButtons b)
    {
        switch (b)
        {
            case ControllerButtons.LAS_BUTTON:
                return mPadData[id].leftAsDown && !mPadDataOld[id].leftAsDown;
            case ControllerButtons.RAS_BUTTON:
                return mPadData[id].rightAsDown && !mPadDataOld[id].rightAsDown;
            case ControllerButtons.BUTX:
                return mPadData[id].butX && !mPadDataOld[id].butX;
            case ControllerButtons.BUTY:
                return mPadData[id].butY && !mPadDataOld[id].butY;
            case ControllerButtons.BUTA:
                return mPadData[id].butA && !mPadDataOld[id].butA;
            case ControllerButtons.BUTB:
                return mPadData[id].butB && !mPadDataOld[id].butB;
            case ControllerButtons.UP:
                return mPadData[id].up && !mPadDataOld[id].up ? true : false;
            case ControllerButtons.DOWN:
                return mPadData[id].down && !mPadDataOld[id].down;
            case ControllerButtons.LEFT:
                return mPadData[id].left && !mPadDataOld[id].left ? true : false;
            case ControllerButtons.RIGHT:
                return mPadData[id].right && !mPadDataOld[id].right;
            case ControllerButtons.LEFTTOP:
                return mPadData[id].leftTop && !mPadDataOld[id].leftTop;
            case ControllerButtons.RIGHTTOP:
                return mPadData[id].rightTop && !mPadDataOld[id].rightTop;
            case ControllerButtons.PAUSE:
                return mPadData[id].pause && !mPadDataOld[id].pause;
            default:
                return false;
        }
    }
    /// <summary>
    /// Mirror of isPressed: true only in the single frame a button goes from down to up.
    /// </summary>
    public bool isReleased(int id, ControllerButtons b)
    {
        switch (b)
        {
            case ControllerButtons.LAS_BUTTON:
                return !mPadData[id].leftAsDown && mPadDataOld[id].leftAsDown;
            case ControllerButtons.RAS_BUTTON:
                return !mPadData[id].rightAsDown && mPadDataOld[id].rightAsDown;
            case ControllerButtons.BUTX:
                return !mPadData[id].butX && mPadDataOld[id].butX;
            case ControllerButtons.BUTY:
                return !mPadData[id].butY && mPadDataOld[id].butY;
            case ControllerButtons.BUTA:
                return !mPadData[id].butA && mPadDataOld[id].butA;
            case ControllerButtons.BUTB:
                return !mPadData[id].butB && mPadDataOld[id].butB;
            case ControllerButtons.UP:
                return !mPadData[id].up && mPadDataOld[id].up ? true : false;
            case ControllerButtons.DOWN:
                return !mPadData[id].down && mPadDataOld[id].down;
            case ControllerButtons.LEFT:
                return !mPadData[id].left && mPadDataOld[id].left ? true : false;
            case ControllerButtons.RIGHT:
                return !mPadData[id].right && mPadDataOld[id].right;
            case ControllerButtons.LEFTTOP:
                return !mPadData[id].leftTop && mPadDataOld[id].leftTop;
            case ControllerButtons.RIGHTTOP:
                return !mPadData[id].rightTop && mPadDataOld[id].rightTop;
            case ControllerButtons.PAUSE:
                return !mPadData[id].pause && mPadDataOld[id].pause;
            default:
                return false;
        }
    }
    /// <summary>
    /// Returns the slot's stored value. For pads on the fallback mapping the stick axes already
    /// have the 0.2 dead zone applied; triggers never do.
    /// </summary>
    public float getAnalog(int id, ControllerAnalogs c)
    {
        switch (c)
        {
            case ControllerAnalogs.LEFTX:
                return mPadData[id].leftStickX;
            case ControllerAnalogs.LEFTY:
                return mPadData[id].leftStickY;
            case ControllerAnalogs.RIGHTX:
                return mPadData[id].rightStickX;
            case ControllerAnalogs.RIGHTY:
                return mPadData[id].rightStickY;
            case ControllerAnalogs.LEFTTRIGGER:
                return mPadData[id].leftTrigger;
            case ControllerAnalogs.RIGHTTRIGGER:
                return mPadData[id].rightTrigger;
            default:
                return 0;
        }
    }
    
    // convenience functions
    public bool isDown(ControllerButtons b)
    {
        // Scans active slots in index order and stops at the first slot holding the button.
        for (int i = 0; i < mActivePadCount; i++)
            if (isDown(i, b)) return true;
        return false;
    }
    /// <summary>
    /// Reports the lowest active slot holding the button, or false with id -1 when no slot does.
    /// </summary>
    public bool isDown(ControllerButtons b, out int id)
    {
        for (int i = 0; i < mActivePadCount; i++)
            if (isDown(i, b)) { id = i; return true; }
        id = -1;
        return false;
    }
    public bool isPressed(ControllerButtons b)
    {
        for (int i = 0; i < mActivePadCount; i++)
            if (isPressed(i, b)) return true;
        return false;
    }
    /// <summary>
    /// Same scan as isDown with an out id, but using the one-frame press test.
    /// </summary>
    public bool isPressed(ControllerButtons b, out int id)
    {
        for (int i = 0; i < mActivePadCount; i++)
            if (isPressed(i, b)) {id = i; return true; }
        id = -1;
        return false;
    }
    public bool isReleased(ControllerButtons b)
    {
        for (int i = 0; i < mActivePadCount; i++)
            if (isReleased(i, b)) return true;
        return false;
    }
    /// <summary>
    /// Same scan as the other out overloads, using the one-frame release test; id is -1 when
    /// nothing was released.
    /// </summary>
    public bool isReleased(ControllerButtons b, out int id)
    {
        for (int i = 0; i < mActivePadCount; i++)
            if (isReleased(i, b)) { id = i; return true; }
        id = -1;
        return false;
    }

    /// <summary>
    /// Sums the axis across the active slots and clamps the total to [-1, 1]. For example, 0.8 and
    /// 0.6 give 1, while 0.7 and -0.7 cancel to 0. With no active slots the result is 0.
    /// </summary>
    public float getAnalog(ControllerAnalogs c)
    {
        float result = 0;
        for (int i = 0; i < mActivePadCount; i++)
            result = result + getAnalog(i, c);

        if (result < -1) result = -1;
        if (result > 1) result = 1;

        return result;
    }

    /// <summary>
    /// Buttons are tested by edge but sticks by level, so a stick held past 0.5 returns true every
    /// frame. PAUSE is not among the buttons checked. The stick test uses the clamped sum across
    /// pads.
    /// </summary>
    public bool anyKeyPressed()
    {
        bool keyPressed = isPressed(ControllerButtons.BUTA)
               || isPressed(ControllerButtons.BUTB)
               || isPressed(ControllerButtons.BUTX)
               || isPressed(ControllerButtons.BUTY)
               || isPressed(ControllerButtons.DOWN)
               || isPressed(ControllerButtons.UP)
               || isPressed(ControllerButtons.LEFT)
               || isPressed(ControllerButtons.RIGHT)
               || isPressed(ControllerButtons.LAS_BUTTON)
               || isPressed(ControllerButtons.RAS_BUTTON)
               || isPressed(ControllerButtons.LEFTTOP)
               || isPressed(ControllerButtons.RIGHTTOP);
        keyPressed = keyPressed || System.Math.Abs(getAnalog(ControllerAnalogs.LEFTX)) > 0.5f
                || System.Math.Abs(getAnalog(ControllerAnalogs.LEFTY)) > 0.5f
                || System.Math.Abs(getAnalog(ControllerAnalogs.RIGHTX)) > 0.5f
                || System.Math.Abs(getAnalog(ControllerAnalogs.RIGHTY)) > 0.5f;

        return keyPressed;
    }

    /// <summary>
    /// Held-state counterpart with a lower stick threshold of 0.1. For a single pad on the fallback
    /// mapping, whose dead zone is 0.2, a stick only counts here once it reaches 0.2.
    /// </summary>
    public bool anyKeyDown()
    {
        bool keyPressed = isDown(ControllerButtons.BUTA)
            || isDown(ControllerButtons.BUTB)
            || isDown(ControllerButtons.BUTX)
            || isDown(ControllerButtons.BUTY)
            || isDown(ControllerButtons.DOWN)
            || isDown(ControllerButtons.UP)
            || isDown(ControllerButtons.LEFT)
            || isDown(ControllerButtons.RIGHT)
            || isDown(ControllerButtons.LAS_BUTTON)
            || isDown(ControllerButtons.RAS_BUTTON)
            || isDown(ControllerButtons.LEFTTOP)
            || isDown(ControllerButtons.RIGHTTOP);
        keyPressed = keyPressed || System.Math.Abs(getAnalog(ControllerAnalogs.LEFTX)) > 0.1f
                || System.Math.Abs(getAnalog(ControllerAnalogs.LEFTY)) > 0.1f
                || System.Math.Abs(getAnalog(ControllerAnalogs.RIGHTX)) > 0.1f
                || System.Math.Abs(getAnalog(ControllerAnalogs.RIGHTY)) > 0.1f;

        return keyPressed;
    }

    /// <summary>
    /// Looks the name up again from Input.GetJoystickNames rather than the cached array, so
    /// controllerId must index the current list. The strings are literals, not read from mPADS, so
    /// editing the table does not change these labels. Tests run top to bottom, with the PRO name
    /// before the plain PLAYPAD one. An unmatched name comes back unchanged.
    /// </summary>
    public string GetName(int controllerId)
    {
        string name = Input.GetJoystickNames()[controllerId];
        if (name.Contains("NVIDIA Corporation NVIDIA Controller")) { return "NVIDIA Controller"; }
        if (name.Contains("Controller (Wireless Gamepad F710")) { return "Logitech F710 Controller"; }
        if (name.Contains("Logitech Cordless RumblePad")) { return "Logitech Cordless RumblePad"; }
        if (name.Contains("XBOX One")) { return "XBOX One Controller"; }
        if (name.Contains("X-Box pad")) { return "XBox 360 Controller"; }
        if (name.Contains("XBOX 360 For Windows")) { return "XBox 360 Controller"; }
        if (name.Contains("Afterglow Gamepad for Xbox 360")) { return "Afterglow Gamepad"; }
        if (name.Contains("NYKO PLAYPAD PRO")) { return "NYKO PLAYPAD PRO"; }
        if (name.Contains("NYKO PLAYPAD")) { return "NYKO PLAYPAD"; }
        if (name.Contains("NYKO CYGNUS CONTROLLER")) { return "NYKO CYGNUS CONTROLLER"; }
        // Exact match, unlike the substring tests around it, so a name that merely contains
        // "Gamepad" falls through to the later tests.
        if (name.Equals("Gamepad")) { return "Android TV Controller"; }
        if (name.Contains("touch - input") || name.Contains("navigation-input")) { return "Android TV Remote"; }
        if (name.Contains("Razer Serval")) { return "Razer Serval"; }
        if (name.Equals(string.Empty)) { return "Remote"; }
        return name;
    }
}
