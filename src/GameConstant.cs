/// <summary>
/// Choices carried from one menu scene to the next.
/// </summary>
public static class GameConstant
{
    public static string sceneToLoad;
    public static bool isTruckButtonClicked;
}
