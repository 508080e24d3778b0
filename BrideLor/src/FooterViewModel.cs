/*
 * Drives an app footer: badge counts for pending tasks and unread chat messages, the chat column
 * width, the footer height, and a navigation command for footer taps. The constructor builds the
 * command, gets the toast service, fills the task badge and subscribes to MessagingCenter. Later
 * messages re-read counts from Util.Instance into the bound properties or trigger navigation
 * through GoToPage. The chat badge stays unset until its update message arrives.
 */
using System;
using BrideLor.ViewModels;
using Xamarin.Forms;

namespace BrideLor
{
    public class FooterViewModel : ViewModelBase
	{
		readonly IToast _toastInterface;
		/// <summary>
		/// Starting height; FooterHeight keeps returning this value on platforms other than iOS and
		/// Android.
		/// </summary>
		GridLength _footerHeight = 55;
		/// <summary>
		/// Read by GoToPage's can-execute predicate; NavigateToPage clears it while it runs.
		/// </summary>
		bool canNavigate = true;
		private string _pendingTasksCount;
		private string _unreadChatMessagesCount;
		private bool _hasPendingTasks;
		private bool _hasUnreadChatMessages;
		private int _taskAlertDigits;
		private int _chatAlertDigits;

		public Command GoToPage { get; set; }

		public FooterViewModel()
		{
			GoToPage = new Command<string>(NavigateToPage, (arg) => canNavigate);
		    _toastInterface = DependencyService.Get<IToast>();
		    SetTasksCount();
		    SubscribeMessagingCenter();
		}

		/// <summary>
		/// With null permissions this is false, because one chat permission must be exactly true.
		/// </summary>
		public bool HasChatFeatures => Util.Instance.AccessPermissions?.IsTerminatedEmployee != true &&
		                               Util.Instance.AccessPermissions?.HasPayDocumentsOnly != true &&
		                               (Util.Instance.AccessPermissions?.HasViewChatMessages == true ||
		                                Util.Instance.AccessPermissions?.HasSendChatMessages == true);

		public string PendingTasksCount
		{
			get => _pendingTasksCount;
			set
			{
				_pendingTasksCount = value;
				OnPropertyChanged(nameof(PendingTasksCount));
			}
		}

		public bool HasPendingTasks
		{
			get => _hasPendingTasks;
			set
			{
				_hasPendingTasks = value;
				OnPropertyChanged(nameof(HasPendingTasks));
			}
		}

		public int TaskAlertDigits
		{
			get => _taskAlertDigits;
			set
			{
				_taskAlertDigits = value;
				OnPropertyChanged(nameof(TaskAlertDigits));
			}
		}

		public int ChatAlertDigits
		{
			get => _chatAlertDigits;
			set
			{
				_chatAlertDigits = value;
				OnPropertyChanged(nameof(ChatAlertDigits));
			}
		}

		public string UnreadChatMessagesCount
		{
			get => _unreadChatMessagesCount;
			set
			{
				_unreadChatMessagesCount = value;
				OnPropertyChanged(nameof(UnreadChatMessagesCount));
			}
		}

		public bool HasUnreadChatMessages
		{
			get => _hasUnreadChatMessages;
			set
			{
				_hasUnreadChatMessages = value;
				OnPropertyChanged(nameof(HasUnreadChatMessages));
			}
		}

		public GridLength FooterHeight
		{
			get
			{
				if (Device.RuntimePlatform == Device.iOS)
				{
					// On iOS, "TouchId" devices get 55; any other biometry value, including null,
					// gets 70.
					_footerHeight = Util.Instance.BiometryTypeiOS == "TouchId" ? 55 : 70;
				}
				else if (Device.RuntimePlatform == Device.Android)
				{
					_footerHeight = 55;
				}

				return _footerHeight;
			}
		}

	    public GridLength iOSChatColumnWidth
	    {
	        get
	        {
	            if (Device.RuntimePlatform == Device.iOS)
	            {
	                // Collapses the chat column to zero width when neither chat permission is
	                // true, including when permissions are null; other platforms always get Star.
	                return Util.Instance.AccessPermissions?.HasViewChatMessages != true &&
	                       Util.Instance.AccessPermissions?.HasSendChatMessages != true
	                    ? 0
	                    : GridLength.Star;
	            }
	            else
	            {
	                return GridLength.Star;
	            }
	        }
	    }

	    public GridLength AndroidChatColumnWidth
	    {
	        get
	        {
	            if (Device.RuntimePlatform == Device.Android)
	            {
	                return Util.Instance.AccessPermissions?.HasViewChatMessages != true &&
	                       Util.Instance.AccessPermissions?.HasSendChatMessages != true
	                    ? 0
	                    : GridLength.Star;
	            }
	            else
	            {
	                return GridLength.Star;
	            }
	        }
	    }

		/// <summary>
		/// Null permissions give false here.
		/// </summary>
		public bool IsLimitedAccessUser => Util.Instance.AccessPermissions?.IsTerminatedEmployee == true ||
		                                  Util.Instance.AccessPermissions?.HasPayDocumentsOnly == true;

		public void NavigateToPage(string pageName)
		{
		    SetTasksCount();
			canNavigate = false;

			try
			{
				Logger.TrackEvent($"Footer Clicked: {pageName}");

				if (Device.RuntimePlatform == Device.Android)
				{
					// On Android the page is not built here; whoever subscribes to "ShowPage" does
					// the navigation.
					MessagingCenter.Send("Navigation", "ShowPage", pageName); // handling navigation from footer for Android pages
				}
				else if (Device.RuntimePlatform == Device.iOS)
				{
					// .Result blocks the calling thread until the page task completes.
					var page = NavigationHelper.SetNavigationPage(pageName).Result;

					if (page == null)
					{
						// A null page means the page could not be built; MainPage is left
						// unchanged.
						HandleError();
					}
					else
					{
						BrideLorMainApp.Instance.MainPage = page;
					}
				}

				canNavigate = true;
			}
			catch (Exception e)
			{
				Logger.ReportException(e);
				return;
			}
			finally
			{
				// Runs after the catch's return as well, so the flag is restored even when
				// navigation throws.
				canNavigate = true;
			}
		}

		void HandleError()
		{
			// Shows a loading-error toast only when the network is reachable; otherwise shows the
			// app's network error.
			if (BrideLorMainApp.IsNetworkReachable)
			{
				_toastInterface.ShowToast(ResourceHandler.GetControlValue("LoadingError"), false, true);
			}
			else
			{
				BrideLorMainApp.DisplayNetworkError();
			}
		}

		void SetTasksCount()
		{
			// Digits come from the raw count, not the shown text: 7 gives 1 and "7"; 150 gives 3
			// but the text is "99+".
			TaskAlertDigits = Util.Instance.PendingTasksCount.ToString().Length;
			PendingTasksCount = Util.Instance.PendingTasksCount > 99 ? "99+" : Util.Instance.PendingTasksCount.ToString();
			HasPendingTasks = Util.Instance.PendingTasksCount > 0;
		}

		void SubscribeMessagingCenter()
		{
		    MessagingCenter.Subscribe<string>("Footer", "UpdateTasksCounts", (sender) =>
		    {
		        SetTasksCount();
		    });

		    MessagingCenter.Subscribe<string>("Footer", "UpdateUnreadChatMessagesCounts", (sender) =>
		    {
		        SetChatUnreadMessagesCount();
		    });

		    // Deep links go through GoToPage, so they follow the same logging and platform path as
		    // a footer tap.
		    MessagingCenter.Subscribe<string>("Alerts", "DeepLink", (sender) =>
		    {
		        GoToPage.Execute("Alerts");
		    });

		    MessagingCenter.Subscribe<string>("Footer", "DeepLinkChat", (sender) =>
		    {
		        GoToPage.Execute("Chat");
		    });
		}

		void SetChatUnreadMessagesCount()
		{
			// Same rules as the task badge: 120 unread gives 3 digits, "99+" and true.
			ChatAlertDigits = Util.Instance.UnreadChatMessagesCount.ToString().Length;
			UnreadChatMessagesCount = Util.Instance.UnreadChatMessagesCount > 99 ? "99+" : Util.Instance.UnreadChatMessagesCount.ToString();
			HasUnreadChatMessages = Util.Instance.UnreadChatMessagesCount > 0;
		}
    }
}
