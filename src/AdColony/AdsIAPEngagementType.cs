/*
 * Where an in-app purchase engagement is shown: end card (0) or overlay (1).
 */
namespace AdColony
{
	public enum AdsIAPEngagementType
	{
		AdColonyIAPEngagementEndCard,
		AdColonyIAPEngagementOverlay
	}
};
