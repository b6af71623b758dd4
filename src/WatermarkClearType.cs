namespace Dratavo.Wpf.Controls
{
    /// <summary>Specifies the event after which the watermark of a text box is expunged.</summary>
    public enum WatermarkClearType
    {
        /// <summary>Directs the text box to remove its Watermark when the control receives focus.</summary>
        OnFocus,

        /// <summary>Directs the text box to remove its Watermark when a key is first pressed in it.</summary>
        OnTextEntry
    }
}
