/*
 * Opens the publisher or website URL, chosen once in Start by the publisher flag; always enabled.
 */
using UnityEngine;
using DG.Tweening;

public class Logo : Triggerer {

	public bool publisher;
	private string url;

	private void Start () {
		if(publisher) {
			url = Constants.PUBLISHER_URL;
		}
		else {
			url = Constants.WEBSITE_URL;
		}
	}

	public override void Handle ()
	{
		Application.OpenURL(url);
	}

	public override bool IsEnabled ()
	{
		return true;
	}
}
