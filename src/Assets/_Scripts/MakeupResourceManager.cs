/*
 * Loads makeup sprites from Resources, mapping each category to a folder under "MakeupScene/".
 * Character sprites are named by number, and the sub-grid thumbnails sit in a "Grid" subfolder.
 * Each instance registers itself in Awake, and SharedInstance returns the last one to wake.
 */
using UnityEngine;

public class MakeupResourceManager : MonoBehaviour
{
	static MakeupResourceManager resourceManager;
	void Awake ()
	{
		resourceManager = this;
	}

	public static MakeupResourceManager SharedInstance ()
	{
		return resourceManager;
	}

	public Sprite getCharacterSprite (MakeupCharacter.MakeupType itemType,int index)
	{
		// Sub-grid indices start at 0 and file names at 1; for example, LIPSTICK index 0 loads
		// "MakeupScene/lips/1".
		string spritePath = getFolderName (itemType)+"/"+(index+1);	
		Sprite sprite = Resources.Load<Sprite> (spritePath);
		return sprite;
	}

	public Sprite[] getSubGridSprites (MakeupCharacter.MakeupType itemType)
	{
		string folderName = getFolderName (itemType)+"/Grid/";	
		Sprite[] sprites = Resources.LoadAll<Sprite> (folderName);

		// A numeric sort puts "10" after "9", so a thumbnail's array position is its character
		// sprite number minus one. A name that is not an integer makes int.Parse throw.
		System.Array.Sort (sprites,delegate(Sprite sp1, Sprite sp2) {
			return (int.Parse(sp1.name).CompareTo(int.Parse(sp2.name)));
		});
		return sprites;
	}

	string getFolderName (MakeupCharacter.MakeupType itemType)
	{
		string folderName = "";

		folderName = "MakeupScene/";
		switch (itemType) {
		case MakeupCharacter.MakeupType.CHEEK_BLUSHER:
			folderName += "cheekBlusher";
			break;

		case MakeupCharacter.MakeupType.EARRINGS:
			folderName +="earrings";
			break;

		case MakeupCharacter.MakeupType.EYEBROW :
			folderName += "eyebrow";
			break;

		case MakeupCharacter.MakeupType.EYE_SHADOW:
			folderName +=  "eyeDownShadow";
			break;

		case MakeupCharacter.MakeupType.EYE_LASH :
			folderName +="eyelash";
			break;

		case MakeupCharacter.MakeupType.HAIR:
			folderName +="hair";
			break;

		case MakeupCharacter.MakeupType.EYE_LENS :
			folderName +="lens";	
			break;
			
		case MakeupCharacter.MakeupType.LIPSTICK :
			folderName += "lips";
			break;
			
		case MakeupCharacter.MakeupType.MASK :
			folderName +="mask";
			break;

		case MakeupCharacter.MakeupType.NECKLACE :
			folderName+="necklace";
			break;

		default :
			break;
		}

		return folderName;
	}
}
