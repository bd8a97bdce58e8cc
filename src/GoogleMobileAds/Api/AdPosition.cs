namespace GoogleMobileAds.Api
{
    // AdPosition represents the position on the screen that the ad will live at.
    // These are the different ways that an ad can be aligned on a screen.
    public enum AdPosition
    {
        /// <summary>
        /// Implicit values start at 0, so adding members after Center keeps existing numbers.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
