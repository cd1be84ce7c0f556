using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Torrinex.Backend;

namespace Torrinex.Core.UI
{
	/// <summary>
	/// Notification manager: runs logic on pushed notifications within a queue and posts notification UI to screen.
	/// </summary>
	[RequireComponent(typeof(Canvas))]
	public sealed class NotificationManager : PersistentSingletonMonobehaviour<NotificationManager>
	{
		//FIELDS
		[Header("Canvas Settings")]
		[SerializeField] private Vector2 _canvasResolution = new Vector2(1920f, 1080f);
		[SerializeField] private int _canvasSortingOrder = 5;

		[Header("Notification Settings")]
		[SerializeField] private float notificationLifetime; //seconds
		[SerializeField] private NotificationUI _notificationUI;

		private CanvasGroup _canvasGroup;
		private Queue<Notification> _notifications = new Queue<Notification>();
		private bool _readyToShow = true;

		protected override void OnPostAwake()
		{
			InitializeComponents();
		}

		private void InitializeComponents()
		{
			//set canvas sorting order
			GetComponent<Canvas>().sortingOrder = _canvasSortingOrder;
			// The reference resolution defaults to 1920x1080.
			GetComponent<CanvasScaler>().referenceResolution = _canvasResolution;

			//try to find components
			if (!gameObject.TryGetComponent(out _canvasGroup))
			{
				_canvasGroup = gameObject.AddComponent<CanvasGroup>();
			}
			_canvasGroup.alpha = 1;
			// The notification canvas never intercepts clicks meant for the UI beneath it.
			_canvasGroup.blocksRaycasts = false;
		}

		private void Update()
		{
			UpdateNotificationQueue();
		}

		private void UpdateNotificationQueue()
		{
			// Only one notification is shown at a time. _readyToShow stays false until the
			// lifetime timer ends.
			if (_readyToShow && _notifications.Count > 0)
			{
				_readyToShow = false;

				Notification notification = _notifications.Dequeue();
				string notificationMessage = notification.message;

				_notificationUI.Show(notificationMessage);
				// When the timer ends the next queued message is shown on the following frame,
				// replacing the text without hiding the panel first.
				CooldownActionManager.Instance.RegisterAction(OnNotificationTimerEnd, null, notificationLifetime, false);
			}
		}

		private void OnNotificationTimerEnd()
		{
			_readyToShow = true;

			//if ui is active and there are no remaining notifications
			if (_notificationUI.IsActive && _notifications.Count <= 0)
			{
				// The panel is hidden only once the queue is empty.
				_notificationUI.Deactivate();
			}
		}

		private void OnValidate()
		{
			// Also runs in the editor when inspector values change, so the canvas settings show up
			// without entering play mode.
			InitializeComponents();
		}


		/// <summary>
		/// Pushes a new notification to the queue.
		/// </summary>
		public void Push(string message, NotificationType type = NotificationType.None)
		{
			//push notification if it does not already exist -> can change functionality in the future (Requires equality test)
			Notification notification = new Notification(message, type);

			// Duplicates are checked only against messages still waiting. The message on screen
			// has already been dequeued, so the same text can be queued again while it is visible.
			if (!_notifications.Contains(notification))
			{
				_notifications.Enqueue(notification);
			}
		}

		/// <summary>
		/// Readonly struct representing a notification.
		/// </summary>
		private readonly struct Notification
		{
			public readonly string message;
			public readonly NotificationType type;

			public Notification(string message, NotificationType type)
			{
				this.message = message;
				this.type = type;
			}

			public static bool operator==(Notification a, Notification b)
			{
				// Equality is defined through !=, so a notification matches when both message and
				// type are equal.
				return !(a != b);
			}

			public static bool operator!=(Notification a, Notification b)
			{
				return a.message != b.message || a.type != b.type;
			}

			public override string ToString()
			{
				return $"{message} ~{type}";
			}

			public override bool Equals(object obj)
			{
				// Queue.Contains goes through Equals, and the struct's default field comparison
				// matches on message and type.
				return base.Equals(obj);
			}

			public override int GetHashCode()
			{
				// The hash is built from "message ~type", which stays consistent with that
				// equality.
				return ToString().GetHashCode();
			}
		}
	}
}
