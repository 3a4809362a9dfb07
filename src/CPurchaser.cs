/*
 * A component whose Start and InitializePurchasing have empty bodies.
 */
using UnityEngine;

public class CPurchaser : MonoBehaviour{

    void Start() {
	
    }
	
    public void InitializePurchasing() {
    }
}
