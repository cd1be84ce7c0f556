using UnityEngine;

namespace Torrinex.Backend.ItemSystem
{
	/// <summary>
	/// An item in the world or in an inventory; subclasses give it a use.
	/// </summary>
	public class Item : MonoBehaviour
	{
		public ItemData data;

		/// <returns>Whether the use succeeded.</returns>
		public virtual bool Use(object context)
		{
			return false;
		}

		public void Activate()
		{
			gameObject.SetActive(true);
		}

		public void Deactivate()
		{
			gameObject.SetActive(false);
		}

		public void SetParent(Transform parent)
		{
			transform.SetParent(parent);
		}

		public void ResetTransform()
		{
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
		}
	}
}
