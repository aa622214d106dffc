/*
 * An always-enabled trigger that opens urlAndroid with Application.OpenURL.
 */
using UnityEngine;

public class Link : Triggerer {

	public string urlIos;
	public string urlAndroid;

	public override void Handle ()
	{
		Application.OpenURL(urlAndroid);
	}

	public override bool IsEnabled ()
	{
		return true;
	}
}
