using UnityEngine;
using System;

#if !UNITY_WP8
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
#endif

public class CLoginManager : MonoBehaviour {
    public static CLoginManager s_oLoginManager;

    void Awake() {
        s_oLoginManager = GetComponent<CLoginManager>();

        _initGoogle();
    }
    
    private void _initGoogle(){
        PlayGamesPlatform.Activate();
    }
    
  public void access(System.Action<bool> myCallback){
		// Authenticate and register a ProcessAuthentication callback
        // This call needs to be made before we can proceed to other calls in the Social API
      Social.localUser.Authenticate(myCallback);
	  
	  }
} 
