/*
 * Shows a 0–1 value as a truncated percentage: 0.456 becomes "45%".
 */
using UnityEngine;
using UnityEngine.UI;

public class Progress : MonoBehaviour 
{
	public Text _progressText;

	public void SetProgress(float value)
	{
		_progressText.text = (int)(value*100)+"%";
	}
}
