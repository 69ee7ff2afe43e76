using UnityEngine;

public class CancelButton : MonoBehaviour {

	public GameObject confirmBg;

	/// <summary>
	/// Closes the confirm dialog and gives back the time scale saved before the exit dialog paused.
	/// </summary>
	public void OnClick() {
		confirmBg.SetActive(false);
		Time.timeScale = BadmintonCountUI.preTimeScale;
	}
}
