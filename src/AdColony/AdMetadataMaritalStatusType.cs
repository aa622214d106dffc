/*
 * Marital status values for ad metadata, with Unknown as the zero default.
 */
namespace AdColony
{
    public enum AdMetadataMaritalStatusType
    {
        Unknown,
        Single,
        Married
    }
};
