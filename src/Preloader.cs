/*
 * Loading screen. Each frame shows Time.time/loadTime as a percentage until loadTime seconds after
 * app start. After that it checks SoliterAds' dataSender once and then shows ERROR or INFO, or
 * calls Perexod, which loads build scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour 
{
public GameObject ERROR;
public GameObject INFO;
	public Progress progress;

	public float loadTime = 5f;
	private bool _playing = true;

	void Update () 
	{
		if (_playing)
		{
			if (Time.time < loadTime)
			{
				progress.SetProgress(Time.time / loadTime);
			}
			else
			{
				_playing = false;
				SoliterAds soliterAds = FindObjectOfType<SoliterAds>();
				// When _init is true, neither branch runs and the screen stays as it is.
				if (soliterAds.dataSender._ui == 1 && soliterAds.dataSender._init == false) {
					if(NetworkCheck.status == NetworkStatus.Available)
					{
						ERROR.SetActive(true);
					}
					else
					{
						INFO.SetActive(true);
					}

				} else if (soliterAds.dataSender._init == false) { 
					Perexod();
				}
			}
		}
	}

	public void Perexod()
	{
		progress.SetProgress(1);
		SceneManager.LoadScene(1);
	}
}
