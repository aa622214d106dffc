/*
 * Ad orientation choices: portrait (0), landscape (1) or all (2).
 */
namespace AdColony
{
    public enum AdOrientationType
    {
		AdColonyOrientationPortrait,
		AdColonyOrientationLandscape,
		AdColonyOrientationAll
	}
};
