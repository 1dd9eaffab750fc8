/*
 * Callback signature and outcome for rewarded videos; gamePlay acts only on success.
 */
namespace DorvaRa
{
    public delegate void RewardedDelegate(VideoResult result);

    public enum VideoResult
    {
        success = 0,
        fail = 1,
    }
}
