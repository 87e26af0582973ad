/*
 * Each frame shows the player's distance rank for the selected world, hidden when unauthenticated
 * or unranked.
 */
using UnityEngine;
using UnityEngine.UI;
public class RankingUpdater : MonoBehaviour {
    public GameObject holder;
    public Text text;
    public WorldNamer worldNamer;

	void Update () 
    {
        int rank = PlayerPrefsAdapter.GetWorldDistanceRank(GameManager.SelectedWorldID);
        holder.SetActive(Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated && rank > 0);
        text.text = PlaceInRanking(rank);
        worldNamer.SetString(GameManager.SelectedWorldID);
    }



    public static string PlaceInRanking(int rank)
    {
        string appendix = string.Empty;
        double result = rank;
        // Ranks whose last two digits are 10 to 20 take 'th': 21 is '21st', but 112 is '112th'.
        if (rank % 10 == 1 && (rank % 100 < 10 || rank % 100 > 20))
            appendix = "st";
        else if (rank % 10 == 2 && (rank % 100 < 10 || rank % 100 > 20))
            appendix = "nd";
        else if (rank % 10 == 3 && (rank % 100 < 10 || rank % 100 > 20))
            appendix = "rd";
        else
            appendix = "th";

        // Large ranks are shortened: 12345 becomes '12.3k+' and 1500000 becomes '1.5M+'. Below
        // 10000, digit grouping applies, as in '9,999th'.
        if (rank >= 10000 && rank < 1000000)
        {
            appendix = "k+";
            result /= (1000f);
        }
        else if(rank >= 1000000)
        {
            appendix = "M+";
            result /= (1000000f);
        }
        return string.Format("{0:#,###.#}",result)+appendix;
    }
}
