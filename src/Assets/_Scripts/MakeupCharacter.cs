/*
 * Puts a chosen sprite on one layer of the character. The enum picks which of ten Image fields
 * receives it, that layer is switched on, and a particle burst and a feedback sound mark the
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeupCharacter : MonoBehaviour {
	public enum MakeupType{
		HAIR,
		LIPSTICK,
      	EARRINGS,
      	CHEEK_BLUSHER,
      	NECKLACE,
      	MASK,
      	EYE_SHADOW,
      	EYE_LENS,
      	EYEBROW,
	 	EYE_LASH
	}

	public  Image hairImage;
	public  Image lipsImage;
	public  Image earringsImage;
	public  Image cheekBlusherImage;
	public  Image necklaceImage;
	public  Image maskImage;
	public  Image eyeShadowImage;
	public  Image eyeLensImage;
	public  Image eyeBrowImage;
	public  Image eyeLashImage;

	public  GameObject particles;

    public void ChangeCharacterSprite (MakeupType type, Sprite sprite)
    {
		Image image=null;

		switch(type) {
		case MakeupType.HAIR :
				image=hairImage;
			break;

		case MakeupType.LIPSTICK :
				image=lipsImage;
			break;

		case MakeupType.EARRINGS :
				image=earringsImage;
			break;

		case MakeupType.CHEEK_BLUSHER :
				image=cheekBlusherImage;
			break;

		case MakeupType.NECKLACE :
				image=necklaceImage;
			break;

		case MakeupType.MASK :
				image=maskImage;
			break;

		case MakeupType.EYE_SHADOW :
				image=eyeShadowImage;
			break;

		case MakeupType.EYE_LENS :
				image=eyeLensImage;
			break;

		case MakeupType.EYEBROW :
				image=eyeBrowImage;
			break;

		case MakeupType.EYE_LASH :
				image=eyeLashImage;
			break;

		default :
			break;
		}

		// A layer may start hidden, so it is activated when first used.
		image.gameObject.SetActive (true);
		image.sprite=sprite;
		particles.transform.position=image.transform.position;
		// Switching the particles off and on again restarts the effect at the new spot, even if it
		// is still playing from an earlier change.
		particles.SetActive (false);
		particles.SetActive (true);
		SoundController.SharedController ().PlayFeedBackFX(1.0f);
    }
}
