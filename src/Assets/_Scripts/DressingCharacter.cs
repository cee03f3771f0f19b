/*
 * Shows a dressed character. ChangeCharacterSprite puts a sprite on the image slot chosen by
 * DressType and makes that slot visible. Unless the change is silent, it also replays a particle
 * burst at the slot and plays a feedback sound. Update blinks the eyes, keeping them open for
 * three seconds and closed for half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class DressingCharacter : MonoBehaviour
{
	public enum DressType
	{
		BAG, 
		CROWN, 
		DRESS,
		HAIR,		
		MASK,
		NECKLACE,
		SHOES
	}

	private const float EYE_OPENING_TIME = 3;
	private const float EYE_CLOSING_TIME = 0.5f;

	public Image bagImage;
	public Image crownImage;
	public Image dressImage;
	public Image hairImage;
	public Image maskImage;
	public Image necklaceImage;
	public Image shoesImage;

	public Image eyesImage;
	public Sprite openedEyeSprite;
	public Sprite closedEyeSprite;

	public GameObject particles;

	private float _t;

	private float timeToTakeActionOnEye = EYE_OPENING_TIME;

	private bool isEyeOpened = true;

	public void ChangeCharacterSprite(DressType type, Sprite sprite, bool isSilentChange = false) 
	{
		Image refImage = null;
		switch(type) 
		{
			case DressType.BAG:
				refImage = bagImage;
				break;
			case DressType.CROWN:
				refImage = crownImage;
				break;
			case DressType.DRESS:
				refImage = dressImage;
				break;
			case DressType.HAIR:
				refImage = hairImage;
				break;
			case DressType.SHOES:
				refImage = shoesImage;
				break;
			case DressType.NECKLACE:
				refImage = necklaceImage;
				break;
			case DressType.MASK:
				refImage = maskImage;
				break;
			default:
				break;
		}

		refImage.gameObject.SetActive(true);
		refImage.sprite = sprite;

		if (!isSilentChange) {
			particles.transform.position = refImage.transform.position;
			// Turning the particles off and on again restarts the effect even when it is already
			// active.
			particles.SetActive (false);
			particles.SetActive (true);

			SoundController.SharedController ().PlayFeedBackFX (1f);
		}
	}

	void Update()
	{
		// _t is elapsed time and timeToTakeActionOnEye is an absolute deadline on the same clock.
		// For example, the eyes close at 3 s, reopen at 3.5 s and close again at 6.5 s, with at
		// most one toggle per frame.
		if (_t >= timeToTakeActionOnEye) 
		{
			isEyeOpened = !isEyeOpened;

			timeToTakeActionOnEye += isEyeOpened? EYE_OPENING_TIME : EYE_CLOSING_TIME;

			eyesImage.sprite = isEyeOpened? openedEyeSprite : closedEyeSprite;
		}

		_t += Time.deltaTime;
	}
}
