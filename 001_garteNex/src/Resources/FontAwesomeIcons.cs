namespace garteNex.Resources
{
    /// <summary>
    /// Font Awesome glyphs that the XAML names through x:Static.
    /// </summary>
    public static class FontAwesomeIcons
    {
        public const string ExclamationTriangle = "\uf071";
    }
}
