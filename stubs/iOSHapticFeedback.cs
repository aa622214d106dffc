// Stand-in for the iOS haptic feedback plugin (iOSHapticFeedback): prints the feedback it is asked to play.
using System;

public class iOSHapticFeedback {
	public enum iOSFeedbackType { SelectionChange, ImpactLight, ImpactMedium, ImpactHeavy, NotificationSuccess, NotificationWarning, NotificationFailure }
	public static readonly iOSHapticFeedback Instance = new iOSHapticFeedback();
	public void Trigger(iOSFeedbackType type) { Console.WriteLine("[haptic] " + type); }
}
