using System;
using UnityEngine;

/// <summary>
/// Scene 0 holder of the values that Preloader reads to decide whether to go on to the game.
/// </summary>
public class SoliterAds : MonoBehaviour {
    public DataSender dataSender;

    [Serializable]
    public class DataSender {
        public int _ui;
        public bool _init;
    }
}
