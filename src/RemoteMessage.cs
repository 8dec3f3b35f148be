/// <summary>
/// Byte-sized message codes grouped by kind, with zero as Invalid and 255 as Reserved.
/// </summary>
public enum RemoteMessage : byte
{
    Invalid = 0,
    Hello = 1,
    Options = 2,
    GyroSettings = 3,
    DeviceOrientation = 4,
    TouchInput = 10,
    AccelerometerInput = 11,
    TrackBallInput = 12,
    Key = 13,
    GyroInput = 14,
    WebCamDeviceList = 20,
    WebCamStream = 21,
    Reserved = 255,
}
