/*
 * Gender values for ad metadata, with Unknown as the zero default.
 */
namespace AdColony
{
    public enum AdMetadataGenderType
    {
        Unknown,
        Male,
        Female
    }
};
