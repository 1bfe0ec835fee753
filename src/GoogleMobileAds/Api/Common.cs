namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Possible values for setting gender.
    /// </summary>
    public enum Gender 
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }


    /// <summary>
    /// Only one native ad type is defined.
    /// </summary>
    public enum NativeAdType {
        CustomTemplate = 0
    }
}
