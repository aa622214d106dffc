/*
 * Bit flags for push notification kinds, combined with bitwise OR.
 */
using System;

namespace AdColony
{
    [Flags]
    public enum PubServicesPushNotificationType
    {
        None = 0,
        Badge = (1 << 0),
        Sound = (1 << 1),
        /// <summary>
        /// 3 is Badge | Sound, so a flag test for Badge or for Sound is also true for Alert.
        /// </summary>
        Alert = 3
    }
}
