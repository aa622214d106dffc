/*
 * Education levels for ad metadata, from Unknown (0) to GraduateDegree (7).
 */
namespace AdColony
{
    public enum AdMetadataEducationLevelType
    {
        Unknown,
        GradeSchool,
        SomeHighSchool,
        HighSchool,
        SomeCollege,
        AssociateDegree,
        BachelorDegree,
        GraduateDegree
    }
};
