/*
 * The XInput records and values that GamepadProvider passes to xinput1_4.dll (layouts of the
 * XINPUT_* structures).
 */

/// <summary>
/// XINPUT_STATE: the packet number, then the gamepad.
/// </summary>
public struct XInputState
{
    public int Index;

    public XInputGamepad Item;
}

/// <summary>
/// XINPUT_CAPABILITIES, 20 bytes: type, subtype, flags, gamepad and vibration.
/// </summary>
public struct XInputCapabilities
{
    public DeviceKind Header;

    public RecordBody Body;

    public RecordFooter Footer;

    public XInputGamepad Trailer;

    public XInputVibration Tail;
}

/// <summary>
/// Two words, as XINPUT_VIBRATION: left motor speed, then right.
/// </summary>
public struct XInputVibration
{
    public ushort Low;

    public ushort High;
}

/// <summary>
/// XINPUT_GAMEPAD, 12 bytes: buttons, two triggers and four thumb-stick axes.
/// </summary>
public struct XInputGamepad
{
    public ushort Buttons;

    public byte LeftTrigger;

    public byte RightTrigger;

    public short ThumbLX;

    public short ThumbLY;

    public short ThumbRX;

    public short ThumbRY;
}

/// <summary>
/// XINPUT_KEYSTROKE, 8 bytes.
/// </summary>
public struct KeystrokeData
{
    public ushort VirtualKey;

    public ushort Unicode;

    public ushort Flags;

    public byte UserIndex;

    public byte HidCode;
}

/// <summary>
/// XINPUT_BATTERY_INFORMATION: battery type and charge level.
/// </summary>
public struct BatteryInformation
{
    public byte BatteryType;

    public byte BatteryLevel;
}

/// <summary>
/// XINPUT_DEVTYPE.
/// </summary>
public enum DeviceKind : byte
{
    Gamepad = 1
}

/// <summary>
/// XINPUT_DEVSUBTYPE.
/// </summary>
public enum RecordBody : byte
{
    Unknown = 0,
    Gamepad = 1,
    Wheel = 2,
    ArcadeStick = 3,
    FlightStick = 4,
    DancePad = 5,
    Guitar = 6,
    GuitarAlternate = 7,
    DrumKit = 8,
    GuitarBass = 11,
    ArcadePad = 19
}

/// <summary>
/// XINPUT_CAPS_* flags.
/// </summary>
[System.Flags]
public enum RecordFooter : ushort
{
    None = 0,
    ForceFeedbackSupported = 0x0001,
    Wireless = 0x0002,
    VoiceSupported = 0x0004,
    PluginModulesSupported = 0x0008,
    NoNavigation = 0x0010
}

/// <summary>
/// BATTERY_DEVTYPE_*.
/// </summary>
public enum BatteryDeviceType : byte
{
    Gamepad = 0,
    Headset = 1
}

/// <summary>
/// The dwFlags of XInputGetCapabilities: 0 for any controller, XINPUT_FLAG_GAMEPAD for gamepads only.
/// </summary>
public enum CapabilityFlags : uint
{
    Any = 0,
    Gamepad = 1
}

/// <summary>
/// The BOOL argument of XInputEnable.
/// </summary>
public enum DebugMode
{
    Disabled = 0,
    Enabled = 1
}

/// <summary>
/// Base of the input device wrappers; it declares nothing itself.
/// </summary>
internal abstract class Device
{
}
