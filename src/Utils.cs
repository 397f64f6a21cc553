namespace Utils
{
    // Actions the SDK's CallAction_Void can run.
    public enum EAction
    {
        ShowChartboost,
    }

    public static class UIAnchorExtensions
    {
        // Moves a screen-side anchor inside the safe area (see HfNGUITools).
        public static void SetUIAnchorInSafeArea(this UIAnchor anchor)
        {
            HfNGUITools.SetUIAnchorInSafeArea(anchor);
        }
    }
}
