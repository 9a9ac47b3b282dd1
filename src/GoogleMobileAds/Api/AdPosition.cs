namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdPosition is used to describe the position on the screen where a ad should be displayed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is 0 and Bottom is 1 by order; inserting a member shifts them.
        /// </summary>
        Top,
        Bottom
    }
}
