namespace Pelrevan.CONEXPSD.AppletToolBox.Led
{
    /// <summary>
    /// How an LED blinks; only named by ChangeLedStateHandler, so it lists no modes.
    /// </summary>
    public enum LedBlinkMode
    {
    }
}
