/*
 * Configures Google Play Games to request email, a server auth code and an ID token, makes it the
 * active Social platform, and starts sign-in when the scene starts.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class SocialLogin : MonoBehaviour {

    void Start () {
         PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
          .RequestEmail()
          .RequestServerAuthCode(false)
          .RequestIdToken()
          .Build();
         PlayGamesPlatform.InitializeInstance(config);
         PlayGamesPlatform.DebugLogEnabled = true;
         // After Activate, Social calls such as ReportScore and ShowLeaderboardUI go through Play
         // Games.
         PlayGamesPlatform.Activate();


         Social.localUser.Authenticate(ProcessAuthentication);
        
	}

    void ProcessAuthentication(bool success){

    }
    
}
