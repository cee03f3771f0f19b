// Stands in for UnityEngine's Transform and RectTransform: the hierarchy, positions, rotations and scales.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// Position adds only the parents' offsets and rotation is only the local one, unlike
		/// Unity, which also applies the parents' rotation and scale.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			Siblings ().Remove (this);
			parentTransform = newParent;
			Siblings ().Add (this);
			position = world;
		}

		public void SetAsFirstSibling ()
		{
			Siblings ().Remove (this);
			Siblings ().Insert (0, this);
		}

		public void SetAsLastSibling ()
		{
			Siblings ().Remove (this);
			Siblings ().Add (this);
		}

		internal IList<Transform> Siblings ()
		{
			return parentTransform != null ? parentTransform.children : Engine.roots;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
