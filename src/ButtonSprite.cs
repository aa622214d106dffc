/*
 * Turns pointer input on a sprite into calls to every Triggerer in triggers, with an optional
 * click sound and a squash-and-restore scale animation. A press is accepted only when the first
 * trigger reports IsEnabled, this button is ready, no menu transition is running and no loading
 * overlay is shown. triggerOnUp chooses between the down handler and the click handler. The
 * triggers then fire either at once or from a callback inside the animation sequence. The static
 * PRESSED flag is set when a press is accepted and cleared when it finishes, so while one button's
 * press is in progress every other ButtonSprite ignores input.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class ButtonSprite : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
{
    /// <summary>
    /// Shared by all instances: set when a press is accepted, cleared in the last sequence callback
    /// or right away when there is no animation.
    /// </summary>
    public static bool PRESSED = false;

    public List<Triggerer> triggers;

    public bool triggerImmediately;
    public bool triggerOnDown;
    public bool triggerOnUp;
    public bool playSound = true;
    public bool animate = true;
    public float scaleFactor = 0.25f;

    /// <summary>
    /// Stays false until Start or EnableDelayed sets it; while false every press is ignored.
    /// </summary>
    private bool ready = false;

    void Start()
    {
      // Right after app start, readiness waits for the coroutine to resume on a later frame, so
      // input in the first frame is dropped.
      if(GameManager.appJustStarted)
      {
        StartCoroutine(EnableDelayed());
      }
      else
      {
        ready = true;
      }
    }

    IEnumerator EnableDelayed()
    {
      yield return new WaitForSeconds(0f);
      ready = true;
    }


    public void OnPointerDown(PointerEventData eventData)
    {
      // triggers must hold at least one element because triggers[0] is read; this handler does
      // nothing for buttons set to triggerOnUp.
      if(!triggerOnUp && !PRESSED && triggers[0].IsEnabled() && ready && MenuTransition.TRANSITION_DONE && !LoadingIndicator.ON)
      {
        PRESSED = true;
        if(playSound)
        {
          AudioClips.PlayButtonClip();
        }
        // Immediate triggering fires before the animation, and the later checks on
        // triggerImmediately stop a second firing.
        if(triggerImmediately)
        {
          triggers.ForEach(delegate(Triggerer trigger)
          {
            trigger.Handle();
          });
        }
        if(animate)
        {
          // Both scale deltas are computed from the scale at the moment the sequence is built, so
          // the button returns to its start size: scale 1 and factor 0.25 shrink to 0.75 in 0.05 s
          // and grow back to 1 in 0.1 s.
          DOTween.Sequence()
          .Append(
            transform.DOBlendableScaleBy(new Vector3(transform.localScale.x * -this.scaleFactor, transform.localScale.y * -this.scaleFactor, 0f), 0.05f).SetEase(Ease.OutSine)
          )
          .AppendCallback(delegate()
          {
            // Fires at the bottom of the squash for triggerOnDown; the gate is checked again
            // because state may have changed during the tween.
            if(triggerOnDown && !triggerImmediately && triggers[0].IsEnabled() && ready && MenuTransition.TRANSITION_DONE && !LoadingIndicator.ON)
            {
              triggers.ForEach(delegate(Triggerer trigger)
              {
                trigger.Handle();
              });
            }
          })
          .Append(
            transform.DOBlendableScaleBy(new Vector3(transform.localScale.x * this.scaleFactor, transform.localScale.y * this.scaleFactor, 0f), 0.1f).SetEase(Ease.OutSine)
          )
          .AppendCallback(delegate()
          {
            // Without triggerOnDown the triggers fire only after the button has fully regrown.
            if(!triggerOnDown && !triggerImmediately && triggers[0].IsEnabled() && ready && MenuTransition.TRANSITION_DONE && !LoadingIndicator.ON)
            {
              triggers.ForEach(delegate(Triggerer trigger)
              {
                trigger.Handle();
              });
            }
            PRESSED = false;
          });
        }
        else
        {
          // With no animation the triggers fire straight away, unless they already fired
          // immediately.
          if(!triggerImmediately)
          triggers.ForEach(delegate(Triggerer trigger)
          {
            trigger.Handle();
          });
          PRESSED = false;
        }
      }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
      // The click path mirrors the down path, but only for triggerOnUp buttons, and it never fires
      // midway through the animation.
      if(triggerOnUp && !PRESSED && triggers[0].IsEnabled() && ready && MenuTransition.TRANSITION_DONE && !LoadingIndicator.ON)
      {
        PRESSED = true;
        if(playSound)
        {
          AudioClips.PlayButtonClip();
        }
        if(triggerImmediately)
        {
          triggers.ForEach(delegate(Triggerer trigger)
          {
            trigger.Handle();
          });
        }
        if(animate)
        {
          DOTween.Sequence()
          .Append(
            transform.DOBlendableScaleBy(new Vector3(transform.localScale.x * -this.scaleFactor, transform.localScale.y * -this.scaleFactor, 0f), 0.05f).SetEase(Ease.OutSine)
          )
          .Append(
            transform.DOBlendableScaleBy(new Vector3(transform.localScale.x * this.scaleFactor, transform.localScale.y * this.scaleFactor, 0f), 0.1f).SetEase(Ease.OutSine)
          )
          .AppendCallback(delegate()
          {
            if(!triggerImmediately && triggers[0].IsEnabled() && ready && MenuTransition.TRANSITION_DONE && !LoadingIndicator.ON)
            {
              triggers.ForEach(delegate(Triggerer trigger)
              {
                trigger.Handle();
              });
            }
            PRESSED = false;
          });
        }
        else
        {
          if(!triggerImmediately)
          triggers.ForEach(delegate(Triggerer trigger)
          {
            trigger.Handle();
          });
          PRESSED = false;
        }
      }
    }
}
