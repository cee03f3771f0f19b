/*
 * Looks up dressing sprites in Resources by category and number, through a static reference set in
 * Awake so other scripts can reach the component. Character sprites load as single numbered files,
 * while sub-grid thumbnails load as a whole folder sorted by number. A thumbnail's position in the
 * sorted array plus one therefore names the matching character sprite.
 */
using System;
using UnityEngine;

//Manages getting the assets for DressingScene
public class DressingResourceManager : MonoBehaviour
{

		/// <summary>
		/// Set by the most recent Awake; null until one has run.
		/// </summary>
		static DressingResourceManager resourceManager;
		// Use this for initialization
		void Awake ()
		{
				resourceManager = this;
		}
	
		public static DressingResourceManager SharedInstance ()
		{
				return resourceManager;
		}
	
		public Sprite getCharacterSprite (DressingCharacter.DressType itemType, int index)
		{
				string FolderName = getFolderNameForCharacterSprites (itemType);
		
				// Example: HAIR with index 0 loads DressingScene/Hairs/1; Resources.Load returns
				// null when no such sprite exists.
				Sprite sprite = Resources.Load<Sprite> (FolderName + "/" + (index + 1));
				return sprite;
		}
	
		public Sprite[] getSubGridSprites (DressingCharacter.DressType itemType)
		{
				Sprite[] subSprites = Resources.LoadAll<Sprite> (getFolderNameForSubGridSprites (itemType) + "/Grid/");
				//sorting
				Array.Sort (subSprites, new System.Comparison<Sprite> ((sp1, sp2) => {
						int num1 = int.Parse (sp1.name);
						int num2 = int.Parse (sp2.name);
						return num1.CompareTo (num2);
				}));
				return subSprites;
		}

		string getFolderNameForCharacterSprites (DressingCharacter.DressType itemType)
		{
				string FolderName = "DressingScene/";
				switch (itemType) {
				case DressingCharacter.DressType.BAG:
						FolderName += "Bag";
						break;
				case DressingCharacter.DressType.CROWN:
						FolderName += "Crown";
						break;
				case DressingCharacter.DressType.DRESS:
						FolderName += "Dress";
						break;
				case DressingCharacter.DressType.HAIR:
						FolderName += "Hairs";
						break;
				case DressingCharacter.DressType.MASK:
						FolderName += "Masks";
						break;
				case DressingCharacter.DressType.NECKLACE:
						FolderName += "Necklace";
						break;
				case DressingCharacter.DressType.SHOES:
						FolderName += "Shoes";
						break;
				default:
						break;
				}

				return FolderName;
		}

		string getFolderNameForSubGridSprites (DressingCharacter.DressType itemType)
		{
				string FolderName = "DressingScene/";
				switch (itemType) {
				case DressingCharacter.DressType.BAG:
						FolderName += "Bag";
						break;
				case DressingCharacter.DressType.CROWN:
						FolderName += "Crown";
						break;
				case DressingCharacter.DressType.DRESS:
						FolderName += "Dress";
						break;
				case DressingCharacter.DressType.HAIR:
						// Hair, mask and necklace thumbnails come from MakeupScene folders rather
						// than the DressingScene folders used for character sprites.
						FolderName = "MakeupScene/hair";
						break;
				case DressingCharacter.DressType.MASK:
						FolderName = "MakeupScene/mask";
						break;
				case DressingCharacter.DressType.NECKLACE:
						FolderName = "MakeupScene/necklace";
						break;
				case DressingCharacter.DressType.SHOES:
						FolderName += "Shoes";
						break;
				default:
						break;
				}

				return FolderName;
		}
}
