// Stands in for the rating-prompt plug-in (not on these machines): it only logs the prompt.
namespace GameSlyce
{
    public class RateManager
    {
        public static readonly RateManager Instance = new RateManager();

        public void Show() => UnityEngine.Debug.Log("asks the player to rate the game");
    }
}
