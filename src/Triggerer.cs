/*
 * Abstract base for components that report whether they are enabled and handle a trigger.
 */
using UnityEngine;

public abstract class Triggerer: MonoBehaviour {

	public abstract void Handle();
	public abstract	bool IsEnabled();

}
