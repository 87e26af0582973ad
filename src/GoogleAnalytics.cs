/*
 * Scene singleton holding the analytics prefab and the tracker instance that gift code logs events
 * through.
 */
using UnityEngine;

public class GoogleAnalytics : Singleton<GoogleAnalytics>
{
    public GameObject m_analyticsPrefab;

    public GoogleAnalyticsV3 p_googleAnalytics { get; set; }

    protected override void Awakened()
    {
        GameObject analytics = Instantiate(m_analyticsPrefab);
        p_googleAnalytics = analytics.GetComponent<GoogleAnalyticsV3>();
    }

    void OnDestroy()
    {
    }
}
