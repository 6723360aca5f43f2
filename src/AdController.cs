/*
 * Counts app sessions in PlayerPrefs and, once the count passes seven for a player without
 * premium, shows an ad if one is ready.
 */
using UnityEngine; 
using UnityEngine.Advertisements;

public class AdController : MonoBehaviour {
    public int sessionId;
      
    private int prem; 

    public void CountSession()
    {
        sessionId = PlayerPrefs.GetInt("SessionID");
        prem = PlayerPrefs.GetInt("Premium");

            sessionId++;
        PlayerPrefs.SetInt("SessionID", sessionId);
        if (sessionId > 7 && prem != 1)
        {
            if (Advertisement.IsReady())
            {
                // The counter resets only when an ad actually shows, so an unready ad is tried
                // again on the next CountSession call.
                sessionId = 0;
                Advertisement.Show();
                PlayerPrefs.SetInt("SessionID", 0);
            }
        }

    }
}
