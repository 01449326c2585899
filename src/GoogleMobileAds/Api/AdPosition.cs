namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The predefined positions that banner ads can be placed at.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the banner ad at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Positions the banner ad at the bottom of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positions the banner ad in the top-left of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positions the banner ad in the top-right of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Positions the banner ad in the bottom-left of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positions the banner ad in the bottom-right of the screen.
        /// </summary>
        BottomRight
    }
}
