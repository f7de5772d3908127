/// <summary>
/// Holds the delegate that GPGSUtility runs once sign-in succeeds.
/// </summary>
public class GPGSUtilityOptions
{
	public System.Action successDelegate;
}
