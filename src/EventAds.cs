/// <summary>
/// Parameterless callback handed to ad calls, such as the quit action that runs after an
/// interstitial.
/// </summary>
public delegate void EventAds();
