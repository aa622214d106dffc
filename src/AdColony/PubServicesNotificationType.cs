/*
 * Bit flags for notification styles, so Toast and Modal can be combined.
 */
using System;

namespace AdColony
{
    [Flags]
    public enum PubServicesNotificationType
    {
        None = 0,
        Toast = (1 << 0),
        Modal = (1 << 1)
    }
}
