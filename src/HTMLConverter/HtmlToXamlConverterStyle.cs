namespace HTMLConverter
{
    /// <summary>
    /// Style applied when converting html to Xaml
    /// </summary>
    public enum HtmlToXamlConverterStyle
    {
        /// <summary>
        /// Zero, so default(HtmlToXamlConverterStyle) is Default.
        /// </summary>
        Default = 0,

        Addons = 1
    }
}
