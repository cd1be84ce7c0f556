// Stand-in for Unity: the transform hierarchy (scale stays local). Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		internal Transform parentNode;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Transform parent => parentNode;

		public Vector3 position
		{
			// The parent's scale is left out here, unlike Unity, where a child's world position
			// also scales with its parents' scale.
			get => parentNode is null ? localPosition : parentNode.position + parentNode.rotation * localPosition;
			set => localPosition = parentNode is null ? value : Quaternion.Inverse(parentNode.rotation) * (value - parentNode.position);
		}

		public Quaternion rotation
		{
			get => parentNode is null ? localRotation : parentNode.rotation * localRotation;
			set => localRotation = parentNode is null ? value : Quaternion.Inverse(parentNode.rotation) * value;
		}

		/// <summary>Setting a zero forward keeps the rotation.</summary>
		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set
			{
				if (value.sqrMagnitude > 1e-10f)
					rotation = Quaternion.LookRotation(value);
			}
		}

		public Vector3 right => rotation * Vector3.right;

		/// <summary>Moves under <paramref name="parent"/> keeping the world position and rotation.</summary>
		public void SetParent(Transform parent)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parentNode?.children.Remove(this);
			Attach(parent);
			position = worldPosition;
			rotation = worldRotation;
			gameObject.Sync();
		}

		internal void Attach(Transform parent)
		{
			parentNode = parent;
			parent?.children.Add(this);
		}

		internal bool IsChildOf(Transform ancestor)
		{
			for (Transform node = this; node != null; node = node.parentNode)
			{
				if (ReferenceEquals(node, ancestor))
					return true;
			}
			return false;
		}
	}
}
