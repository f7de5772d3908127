using UnityEngine;

/// <summary>
/// Signs in to the game service when needed, then runs the success delegate.
/// </summary>
public class GPGSUtility
{
	public static void Authenticate(GPGSUtilityOptions options)
	{
		if (Social.localUser.authenticated) {
			OnAuthenticated(options);
			return;
		}
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				OnAuthenticated(options);
			}
		});
	}

	private static void OnAuthenticated(GPGSUtilityOptions options)
	{
		if (options.successDelegate != null) {
			options.successDelegate();
		}
	}
}
