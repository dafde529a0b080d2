/*
 * Screen results handed to UIMenu.nextEvent. Transition values are the transition patterns of
 * UIMenuController.ShowNextScreen: MOVE goes on to the next screen (pattern 0, loading view and
 * connection), BACK returns to the previous one (pattern 1).
 */
public static class ResultCode
{
	public struct Transition
	{
		public const int MOVE	= 0;
		public const int BACK	= 1;
	}
}
