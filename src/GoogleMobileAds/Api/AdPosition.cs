namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents positions on a device screen for displaying ads. The anchor
    /// point of the ad will be aligned to a position relative to this rectangle.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>Align the anchor of the ad view to the top center.</summary>
        Top,

        /// <summary>Align the anchor of the ad view to the bottom center.</summary>
        Bottom,

        /// <summary>Align the anchor of the ad view to the top left.</summary>
        TopLeft,

        /// <summary>Align the anchor of the ad view to the top right.</summary>
        TopRight,

        /// <summary>Align the anchor of the ad view to the bottom left.</summary>
        BottomLeft,

        /// <summary>Align the anchor of the ad view to the bottom right.</summary>
        BottomRight,
    }
}
