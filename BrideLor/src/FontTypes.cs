namespace BrideLor
{
    /// <summary>
    /// List of fonts supported in the application.
    /// </summary>
    public enum FontTypes
    {
        /// <summary>
        /// Font type is 'Black'.
        /// </summary>
        Black,
        /// <summary>
        /// Font type is 'BlackItalic'.
        /// </summary>
        BlackItalic,
        /// <summary>
        /// Font type is 'Bold'.
        /// </summary>
        Bold,
        /// <summary>
        /// Font type is 'BoldItalic'.
        /// </summary>
        BoldItalic,
        /// <summary>
        /// Font type is 'Book'.
        /// </summary>
        Book,
        /// <summary>
        /// Font type is 'Italic'.
        /// </summary>
        Italic,
        /// <summary>
        /// Font type is 'Light'.
        /// </summary>
        Light,
        /// <summary>
        /// Font type is 'LightItalic'.
        /// </summary>
        LightItalic
    }
}
