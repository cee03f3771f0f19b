/*
 * Shows a fill-image progress bar by scaling it in and bursting star particles, and on completion
 * bursts them again and shrinks the bar away.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ProgressBar : MonoBehaviour {

	public Image progressImage;
	public GameObject starParticles;
	public Transform particlePosition;
	public void UpdateProgressBar(float progress)
	{
		progress = Mathf.Clamp01 (progress);

		// The fillAmount test fires the completion effect once, on the first update that reaches
		// full.
		if (progress >= 1 && progressImage.fillAmount != 1)
		{
			starParticles.transform.position = particlePosition.position;
			// Toggling off then on restarts the particle effect.
			starParticles.SetActive(false);
			starParticles.SetActive(true);
			transform.DOScale(0,1).SetEase(Ease.InBack).SetDelay(0.2f);
			SoundController.SharedController().PlayFX(SoundController.SharedController().AppearSound);
		}

		progressImage.fillAmount = progress;
	}

	public void ShowProgressBar()
	{
		SoundController.SharedController().PlayFX(SoundController.SharedController().AppearSound);
		progressImage.fillAmount = 0;
		transform.DOScale(1,1).SetEase(Ease.OutBack);
		starParticles.transform.position = particlePosition.position;
		starParticles.SetActive(false);
		starParticles.SetActive(true);
	}

}
