/*
 * Buttons that open a Facebook or Twitter page and remember a Facebook visit in the saved score
 * data. On Android the pages are opened through a VIEW intent on the current activity, trying the
 * app link first and the web address if launching it throws. A Facebook button with
 * hideAfterAction removes itself once the like flag is set, either at start or when
 * OnLikedOnFacebook fires. The __Internal imports and the underscore-prefixed wrappers call a
 * natively linked plugin with the URL packed in SocialStruct.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class SocialButton : Triggerer {

  public bool facebook;
  public bool twitter;
  public bool hideAfterAction;

  void Start() {
    if (facebook && hideAfterAction) {
      if (Score.dto.likedOnFacebook) {
        Destroy(gameObject);
      } else {
        Eventz.OnLikedOnFacebook.Observer += () => {
          Destroy(gameObject);
        };
      }
    }
  }

  public override void Handle() {
    if (facebook) {
      OpenFacebookPage();
      // The flag is saved right after the page is opened, whether or not a launch succeeded.
      Score.dto.likedOnFacebook = true;
      Score.Save();
      if (hideAfterAction) Destroy(gameObject);
    } else if (twitter) {
      OpenTwitterPage();
    }
  }

  public override bool IsEnabled() {
    return true;
  }

  [DllImport ("__Internal")]
  static extern void openFacebookPage(ref SocialStruct conf);

  public static void OpenFacebookPage() {
    var intentClass = new AndroidJavaClass("android.content.Intent");
    var intentObject = new AndroidJavaObject("android.content.Intent");
    intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
    var uriClass = new AndroidJavaClass("android.net.Uri");
    var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "fb://page/000000000000000");
    intentObject.Call<AndroidJavaObject>("setData", uriObject);
    var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
    // If the app link cannot be opened, the exception is logged and the same intent is retried
    // with the web address; a second failure is only logged.
    try {
      currentActivity.Call("startActivity", intentObject);
    } catch (Exception ex) {
      print(ex);
      uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "http://www.facebook.com/samplegamestudio");
      intentObject.Call<AndroidJavaObject>("setData", uriObject);
      try {
        currentActivity.Call("startActivity", intentObject);
      } catch (Exception ex2) {
        print(ex2);
      }
    }
    // This event is emitted even when both launches failed, and it destroys any hideAfterAction
    // Facebook buttons still waiting on it.
    Eventz.OnLikedOnFacebook.Emit();
  }

  [DllImport ("__Internal")]
  static extern void openTwitterPage(ref SocialStruct conf);

  public static void OpenTwitterPage() {
    var intentClass = new AndroidJavaClass("android.content.Intent");
    var intentObject = new AndroidJavaObject("android.content.Intent");
    intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_VIEW"));
    var uriClass = new AndroidJavaClass("android.net.Uri");
    var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "twitter://user?screen_name=samplegamestudio");
    intentObject.Call<AndroidJavaObject>("setData", uriObject);
    var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
    try {
      currentActivity.Call("startActivity", intentObject);
    } catch (Exception ex) {
      print(ex);
      uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "https://twitter.com/samplegamestudio");
      intentObject.Call<AndroidJavaObject>("setData", uriObject);
      try {
        currentActivity.Call("startActivity", intentObject);
      } catch (Exception ex2) {
        print(ex2);
      }
    }
  }

  public static void _OpenFacebookPage(string url) {
    SocialStruct conf = new SocialStruct();
    conf.url = url;
    try {
      openFacebookPage (ref conf);
    } catch(Exception ex) {
      print (ex);
    }  
  }

  public static void _OpenTwitterPage(string url) {
    SocialStruct conf = new SocialStruct();
    conf.url = url;
    // Unlike the Facebook wrapper, this one lets exceptions from the native call reach the caller.
    openTwitterPage (ref conf);
  }

  public struct SocialStruct {
    public string url;
  }
}
