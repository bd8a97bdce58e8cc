namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender represents specifies a sender's gender.  The used should use 
    /// the values Unknown, Male, or Female, when they are known.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so default(Gender) and unset fields mean unknown.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
