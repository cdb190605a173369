/// <summary>
/// Each member mirrors the single callback named in its summary. An implementation must define all
/// six, though bodies may be empty. The tapjoyEvent argument is the object from the sendEvent call,
/// so one implementation can serve several events by telling them apart through it.
/// </summary>
public interface ITapjoyEvent
{
    /// <summary>
    /// Called along with the 'TapjoyEventSuccessCallback' action sent to unity.
    /// </summary>
    /// <param name="tapjoyEvent"> TapjoyEvent object generated when sendEvent was invoked. </param>
    /// <param name="contentIsAvailable"> Determines if content is available for user. </param>
    void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);

    /// <summary>
    /// Called along with the 'TapjoyEventFailureCallback' action sent to unity.
    /// </summary>
    /// <param name="tapjoyEvent"> TapjoyEvent object generated when sendEvent was invoked. </param>
    /// <param name="error"> Contains the error description. </param>
    void SendEventFailed(TapjoyEvent tapjoyEvent, string error);

    /// <summary>
    /// Called along with the 'TapjoyEventContentReadyCallback' action sent to unity.
    /// </summary>
    /// <param name="tapjoyEvent"> TapjoyEvent object generated when sendEvent was invoked. </param>
    /// <param name="status"> Status of the content. </param>
    void ContentIsReady(TapjoyEvent tapjoyEvent, int status);

    /// <summary>
    /// Called along with the 'TapjoyEventContentDidAppearCallback' action sent to unity.
    /// </summary>
    /// <param name="tapjoyEvent"> TapjoyEvent object generated when sendEvent was invoked. </param>
    void ContentDidAppear(TapjoyEvent tapjoyEvent);

    /// <summary>
    /// Called along with the 'TapjoyEventContentDidDisappearCallback' action sent to unity.
    /// </summary>
    /// <param name="tapjoyEvent"> TapjoyEvent object generated when sendEvent was invoked. </param>
    void ContentDidDisappear(TapjoyEvent tapjoyEvent);

    /// <summary>
    /// Called along with the 'TapjoyEventActionRequestCallback' action sent to unity.
    /// </summary>
    /// <param name="tapjoyEvent"> TapjoyEvent object generated when sendEvent was invoked. </param>
    /// <param name="tapjoyEventRequest"> TapjoyEventRequest object containing all data related to ad request. </param>
    void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest tapjoyEventRequest);
}
