/*
 * On Start, requests one web page through WWW and sets the static status to Available if there is
 * no error, otherwise NotIdentified; this code never sets NotAvailable.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class NetworkCheck : MonoBehaviour
{
    
    public static NetworkStatus status;
 
 
    Action<bool> action = isConnected =>
    {
       
        status = isConnected ? NetworkStatus.Available : NetworkStatus.NotIdentified;
    };
 

    IEnumerator checkInternetConnection(Action<bool>action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        action(www.error == null);
    }

    private void Start()
    {
        StartCoroutine(checkInternetConnection(action));
    }
}
