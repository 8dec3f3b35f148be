/// <summary>
/// Integer message codes, with zero as Invalid and 255 as Reserved.
/// </summary>
public enum EditorMessage : int
{
    Invalid = 0,
    Hello = 1,
    GyroSettings = 2,
    ScreenOrientation = 3,
    ScreenStream = 10,
    WebCamStartStream = 20,
    WebCamStopStream = 21,
    Reserved = 255
}
