namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender of a user in AdMob.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// Gender is female.
        /// </summary>
        Female,
    }

    /// <summary>
    /// Native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native ad with a custom template.
        /// </summary>
        CustomTemplate,
    }
}
