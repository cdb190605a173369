// Stand-in for the Vungle plugin's ad-finished event data: whether the ad was watched to its end.
public class AdFinishedEventArgs
{
	public bool IsCompletedView { get; set; }
}
