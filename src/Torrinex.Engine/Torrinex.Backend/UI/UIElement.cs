using System.Collections.Generic;
using UnityEngine;

namespace Torrinex.Backend.UI
{
	/// <summary>
	/// Navigable UI node: shows one child at a time and remembers the opened ones on a stack.
	/// </summary>
	public class UIElement : MonoBehaviour
	{
		[SerializeField] private string _id;
		[SerializeField] private List<UIElement> _children = new List<UIElement>();

		private readonly Stack<UIElement> _openedChildren = new Stack<UIElement>();

		private void Awake()
		{
			Init();
		}

		public virtual void Init()
		{ }

		/// <summary>
		/// Shows the child <paramref name="id"/> and hides its siblings.
		/// </summary>
		/// <returns>Whether the child exists.</returns>
		public bool ActivateChildExclusive(string id)
		{
			UIElement target = _children.Find(child => child._id == id);
			if (target == null)
				return false;

			foreach (UIElement child in _children)
			{
				child.gameObject.SetActive(child == target);
			}
			_openedChildren.Push(target);
			return true;
		}

		/// <summary>
		/// Hides the last opened child and shows the one opened before it.
		/// </summary>
		/// <returns>Whether no child is left open.</returns>
		public bool PopDeactivate()
		{
			if (_openedChildren.Count > 0)
			{
				_openedChildren.Pop().gameObject.SetActive(false);
			}

			if (_openedChildren.Count == 0)
				return true;

			_openedChildren.Peek().gameObject.SetActive(true);
			return false;
		}

		public void DeactivateRecursively()
		{
			foreach (UIElement child in _children)
			{
				child.DeactivateRecursively();
				child.gameObject.SetActive(false);
			}
			_openedChildren.Clear();
		}
	}
}
