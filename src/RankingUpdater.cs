using UnityEngine;
using UnityEngine.UI;
public class RankingUpdater : MonoBehaviour {
    public GameObject holder;
    public Text text;
    public WorldNamer worldNamer;

	void Update () 
    {
        int rank = PlayerPrefsAdapter.GetWorldDistanceRank(GameManager.SelectedWorldID);
        // Shown only for authenticated players who have a positive rank.
        holder.SetActive(Singleton<RankingCloudAdapter>.Instance.p_rankingInstance.p_IsAuthenticated && rank > 0);
        text.text = PlaceInRanking(rank);
        worldNamer.SetString(GameManager.SelectedWorldID);
    }



    /// <summary>
    /// Ordinal suffix with 11–13 handled as "th", e.g. 22 gives "22nd". From 10000 it shortens,
    /// e.g. 12345 gives "12.3k+".
    /// </summary>
    public static string PlaceInRanking(int score)
    {
        string appendix = string.Empty;
        double result = score;
        if (score % 10 == 1 && (score % 100 < 10 || score % 100 > 20))
            appendix = "st";
        else if (score % 10 == 2 && (score % 100 < 10 || score % 100 > 20))
            appendix = "nd";
        else if (score % 10 == 3 && (score % 100 < 10 || score % 100 > 20))
            appendix = "rd";
        else
            appendix = "th";

        if (score >= 10000 && score < 1000000)
        {
            appendix = "k+";
            result /= (1000f);
        }
        else if(score >= 1000000)
        {
            appendix = "M+";
            result /= (1000000f);
        }
        return string.Format("{0:#,###.#}",result)+appendix;
    }
}
