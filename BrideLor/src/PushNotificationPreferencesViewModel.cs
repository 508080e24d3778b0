using Newtonsoft.Json;
using BrideLor.Services.Factory;
using BrideLor.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BrideLor
{
	/// <summary>
	/// Represents the notification preferences data sent to us by the API.
	/// </summary>
	public class MobilePreferences
	{
		/// <summary>
		/// Gets or sets the user identifier.
		/// </summary>
		[JsonProperty("userId")]
		public string UserId { get; set; }

		/// <summary>
		/// Gets or sets the language.
		/// </summary>
		[JsonProperty("language")]
		public string Language { get; set; }

		/// <summary>
		/// Gets or sets the notifications.
		/// </summary>
		[JsonProperty("notifications")]
		public List<NotificationData> Notifications { get; set; }
	}

	/// <summary>
	/// The items given in greater detail simulating a DTO object.
	/// </summary>
	public class NotificationData
	{
		/// <summary>
		/// Gets or sets the message key.
		/// </summary>
		[JsonProperty("messageKey")]
		public string MessageKey { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [allow notification].
		/// </summary>
		[JsonProperty("allowNotification")]
		public bool AllowNotification { get; set; }

		/// <summary>
		/// Gets or sets the category.
		/// </summary>
		[JsonProperty("category")]
		public string Category { get; set; }

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		[JsonProperty("id")]
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the label text.
		/// </summary>
		[JsonProperty("text")]
		public string LabelText { get; set; }

		/// <summary>
		/// Gets or sets the help text.
		/// </summary>
		[JsonProperty("helpText")]
		public string HelpText { get; set; }
	}

	/// <summary>
	/// View class that is in charge of the display of Items in a group for Push Notification Preferences.
	/// </summary>
	public class MobilePreferencesDisplay
	{
		/// <summary>
		/// Gets or sets the category.
		/// </summary>
		public string Category { get; set; }

		/// <summary>
		/// Gets or sets the category key.
		/// </summary>
		public string CategoryKey { get; set; }

		/// <summary>
		/// Gets or sets the items.
		/// </summary>
		public List<MobilePreferencesDisplayItem> Items { get; set; }
	}

	/// <summary>
	/// View class that is in charge of the display of items in the Push Notification Preferences.
	/// </summary>
	public class MobilePreferencesDisplayItem
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance has text.
		/// </summary>
		public bool HasText { get; set; }

		/// <summary>
		/// Gets or sets the help text.
		/// </summary>
		public string HelpText { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance has help text.
		/// </summary>
		public bool HasHelpText { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [allow notification].
		/// </summary>
		public bool AllowNotification { get; set; }
	}

	/// <summary>
	/// ViewModel for Push Notification Preferences VIew.
	/// </summary>
	/// <seealso cref="BrideLor.ViewModels.ViewModelBase" />
	public class PushNotificationPreferencesViewModel : ViewModelBase
	{
		private System.Collections.ObjectModel.ObservableCollection<MobilePreferencesDisplay> _preferencesDisplay;
		private bool _isTogglingAllNotifications = false;
		/// <summary>
		/// Starts from the locally stored value. Once data loads, the server's item states replace
		/// it.
		/// </summary>
		private bool _isMasterSwitchOn = Settings.ZallariaPushNotificationsEnabled;
		private bool _areChildSwitchesSeen = false;
		private List<MobilePreferencesDisplay> _displayList;
		private MobilePreferences _currentPreferences;
		private RefreshObject _refreshObj;
		private bool _preferencesDataLoaded = false;
		private readonly IActivityIndicator _activityIndicator;

		/// <summary>
		/// Gets or sets the preferences display.
		/// </summary>
		/// <value>
		/// The preferences display.
		/// </value>
		public System.Collections.ObjectModel.ObservableCollection<MobilePreferencesDisplay> PreferencesDisplay
		{
			get
			{
				return _preferencesDisplay;
			}

			set
			{
				_preferencesDisplay = value;
				OnPropertyChanged("PreferencesDisplay");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is master switch on.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is master switch on; otherwise, <c>false</c>.
		/// </value>
		public bool IsMasterSwitchOn
		{
			get
			{
				return _isMasterSwitchOn;
			}

			set
			{
				_isMasterSwitchOn = value;
				OnPropertyChanged("IsMasterSwitchOn");
				if (value)
				{
					EnableAllNotifications();
				}
				else
				{
					DisableAllNotifications();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [are child switches seen].
		/// </summary>
		/// <value>
		///   <c>true</c> if [are child switches seen]; otherwise, <c>false</c>.
		/// </value>
		public bool AreChildSwitchesSeen
		{
			get
			{
				return _areChildSwitchesSeen;
			}

			set
			{
				_areChildSwitchesSeen = value;
				OnPropertyChanged("AreChildSwitchesSeen");
			}
		}

		/// <summary>
		/// Gets the refresh obj.
		/// </summary>
		/// <value>
		/// The refresh obj.
		/// </value>
		public RefreshObject RefreshObj
		{
			get => _refreshObj;
			private set
			{
				_refreshObj = value;
				OnPropertyChanged(nameof(RefreshObj));
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [preferences data loaded].
		/// </summary>
		/// <value>
		/// <c>true</c> if [preferences data loaded]; otherwise, <c>false</c>.
		/// </value>
		public bool PreferencesDataLoaded
		{
			get
			{
				return _preferencesDataLoaded;
			}

			set
			{
				_preferencesDataLoaded = value;
				OnPropertyChanged("PreferencesDataLoaded");
			}
		}

		/// <summary>
		/// Gets the individual switch toggle command.
		/// </summary>
		/// <value>
		/// The individual switch toggle command.
		/// </value>
		public ICommand IndividualSwitchToggleCommand { get; private set; }

		public ICommand RetryCommand { get; set; }
		public bool ViewLoaded;

		/// <summary>
		/// Initializes a new instance of the <see cref="PushNotificationPreferencesViewModel"/> class.
		/// </summary>
		public PushNotificationPreferencesViewModel()
		{
			_activityIndicator = DependencyService.Get<IActivityIndicator>();

			RefreshObj = new RefreshObject();
			ViewLoaded = false;
			IndividualSwitchToggleCommand = new Command(async (obj) =>
			{
				await IndividualSwitchToggled(obj);
			});

			RetryCommand = new Command(async () =>
			{
				await ReloadPushNotificationPreferencesData();
			});

			// Loading starts here, but the constructor does not wait for it. The view binds before
			// any data arrives.
			LoadData();
		}

		/// <summary>
		/// Reloads the push notification preferences data.
		/// </summary>
		/// <returns></returns>
		public async Task ReloadPushNotificationPreferencesData()
		{
			await LoadData();
		}

		/// <summary>
		/// Loads the data.
		/// </summary>
		private async Task LoadData()
		{
			// Hide the retry control and show the no-records text until the list is shown or an
			// error switches them.
			RefreshObj.DataRefresh = false;
			RefreshObj.IsNoRecordsTextVisible = true;
			try
			{
				var response = await ServiceFactory.CreatePushNotificationService().GetNotificationPreferences(BrideLorMainApp.Language);

				if (response.StatusCode == HttpStatusCode.OK)
				{
					var responseContent = await response.Content.ReadAsStringAsync();
					var preferences = JsonConvert.DeserializeObject<MobilePreferences>(responseContent);
					// A body that deserializes to null shows the no-data state instead of the
					// list.
					if (preferences != null)
					{
						_currentPreferences = preferences;
						DisplayNotificationPreferences();
					}
					else
					{
						RefreshObj.IsNoDataFound = true;
					}
				}
				else
				{
					HandleError();
				}
			}
			catch (AppNetworkError network)
			{
				Logger.ReportException(network);
				AlertsHelper.DisplayAlertWithDictionaryData("ConnectionErrorTitle", "NoConnectionMessage", "AlertOk");
				HandleError();
			}
			catch (System.Exception e)
			{
				Logger.ReportException(e);
				HandleError();
			}
			finally
			{
				// Runs whether the load succeeded or failed.
				Logger.TrackEvent("User Viewed Notification Preferences");
			}
		}

		/// <summary>
		/// Puts the screen in the retry state: the retry control is shown and the no-records text
		/// is hidden.
		/// </summary>
		public void HandleError()
		{
			PreferencesDataLoaded = false;
			RefreshObj.DataRefresh = true;
			RefreshObj.IsNoRecordsTextVisible = false;
		}

		/// <summary>
		/// Displays the notification preferences.
		/// </summary>
		private void DisplayNotificationPreferences()
		{
			// An empty or null notifications list throws here. The catch in LoadData then shows
			// the retry state.
			var currentCategory = _currentPreferences.Notifications[0].Category;
			_displayList = new List<MobilePreferencesDisplay>();
			var items = new MobilePreferencesDisplay();
			items.Items = new List<MobilePreferencesDisplayItem>();
			items.Category = ResourceHandler.GetPropertyValue(currentCategory).ToUpper();
			items.CategoryKey = currentCategory;

			// Groups consecutive items of the same category, so the server order decides the
			// groups. For example, categories A, A, B, A give three groups: A(2), B(1), A(1).
			// Category names are compared case-sensitively.
			foreach (var notification in _currentPreferences.Notifications)
			{
				if (currentCategory.Equals(notification.Category))
				{
					items.Items.Add(AddItem(notification));
				}
				else
				{
					_displayList.Add(items);
					items = new MobilePreferencesDisplay();
					items.Items = new List<MobilePreferencesDisplayItem>();
					items.Category = ResourceHandler.GetPropertyValue(notification.Category).ToUpper();
					items.CategoryKey = notification.Category;
					items.Items.Add(AddItem(notification));
					currentCategory = notification.Category;
				}
			}

			_displayList.Add(items);
			PreferencesDisplay = new ObservableCollection<MobilePreferencesDisplay>(_displayList);

			// The master switch is on if at least one item allows notifications. For example, 1 of
			// 5 items on gives master on.
			bool masterSwitchValue = PreferencesDisplay.Any(x => x.Items.Any(y => y.AllowNotification));

			// Setting the property runs Enable/DisableAllNotifications. ViewLoaded is still false
			// here, so this sync sends nothing to the server.
			if (!masterSwitchValue.Equals(IsMasterSwitchOn))
			{
				IsMasterSwitchOn = masterSwitchValue;
			}

			// Child switches are shown only while the master switch is on.
			AreChildSwitchesSeen = IsMasterSwitchOn;
			RefreshObj.IsNoRecordsTextVisible = false;
			PreferencesDataLoaded = true;
			// Set last so that the syncing above never reaches the server.
			ViewLoaded = true;
		}

		private MobilePreferencesDisplayItem AddItem(NotificationData notification)
		{
			return new MobilePreferencesDisplayItem()
			{
				AllowNotification = notification.AllowNotification,
				HelpText = notification.HelpText,
				Text = notification.LabelText,
				Id = notification.Id,
				HasText = !string.IsNullOrEmpty(notification.LabelText),
				HasHelpText = !string.IsNullOrEmpty(notification.HelpText)
			};
		}

		/// <summary>
		/// Individuals the switch toggled.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns></returns>
		private async Task IndividualSwitchToggled(object obj)
		{
			// Throws if the command parameter is not a MobilePreferencesDisplayItem.
			var id = ((MobilePreferencesDisplayItem)obj).Id;
			// Ignored before loading and during a bulk update, so the per-item rewrites do not
			// each send a request.
			if (ViewLoaded && !_isTogglingAllNotifications)
			{
				// _currentPreferences holds the last server-confirmed state, and the display item
				// holds the user's new value. A request is sent only when they differ.
				var currentRecord = _currentPreferences.Notifications.First(x => x.Id == id);
				// Matches the category key case-insensitively and takes the first group with that
				// key that holds the item.
				var items = PreferencesDisplay.FirstOrDefault(y => y.CategoryKey.ToLower().Equals(currentRecord.Category.ToLower()) && y.Items.Any(t => t.Id == id));
				var newRecord = items.Items.First(t => t.Id == id);
				if (currentRecord.AllowNotification != newRecord.AllowNotification)
				{
					if (await UpdateNotificationPreferencesByMessageName(newRecord.AllowNotification, currentRecord.MessageKey))
					{
						currentRecord.AllowNotification = newRecord.AllowNotification;
					}
					else
					{
						// On failure, put the display value back to the confirmed state.
						newRecord.AllowNotification = currentRecord.AllowNotification;
						PreferencesDisplay = new ObservableCollection<MobilePreferencesDisplay>(_displayList);
					}
				}
			}
		}

		/// <summary>
		/// Disables all notifications.
		/// </summary>
		private void DisableAllNotifications()
		{
			if (ViewLoaded)
			{
				// Asks for confirmation only while the child switches are visible. A confirmed
				// answer sends false for every notification.
				if (AreChildSwitchesSeen)
				{
					AlertsHelper.DisplayQuestion(
						ResourceHandler.GetPropertyValue("DisablePushNotificationsTitle"),
						ResourceHandler.GetPropertyValue("DisablePushNotificationsMessage"),
						ResourceHandler.GetPropertyValue("AlertOk"),
						ResourceHandler.GetPropertyValue("AlertCancel"),
						async (yes) =>
						 {
							 if (yes)
							 {
								 _isTogglingAllNotifications = true;
								 if (await UpdateNotificationPreferences(false))
								 {
									 // The display items raise no change notifications, so a new
									 // collection is assigned to make the view re-read them.
									 _displayList.ForEach(x =>
									 {
										 x.Items.ForEach(y =>
										 {
											 y.AllowNotification = false;
										 });
									 });
									 PreferencesDisplay = new ObservableCollection<MobilePreferencesDisplay>(_displayList);
									 _currentPreferences.Notifications.ForEach(x =>
									 {
										 x.AllowNotification = false;
									 });
									 AreChildSwitchesSeen = false;
								 }

								 // Cleared whether or not the request succeeded.
								 _isTogglingAllNotifications = false;
							 }
							 else
							 {
								 // On cancel, the master switch is restored. The setter then calls
								 // EnableAllNotifications, which does nothing because
								 // AreChildSwitchesSeen is still true.
								 IsMasterSwitchOn = true;
							 }
						 });
				}
			}
		}

		/// <summary>
		/// Enables all notifications.
		/// </summary>
		/// <returns></returns>
		private async Task EnableAllNotifications()
		{
			// Acts only when the child switches are hidden, meaning the master switch was off.
			// Restoring the switch after a cancel therefore sends no request.
			if (ViewLoaded && !AreChildSwitchesSeen)
			{
				_isTogglingAllNotifications = true;
				if (await UpdateNotificationPreferences(true))
				{
					_displayList.ForEach(x =>
					{
						x.Items.ForEach(y =>
						{
							y.AllowNotification = true;
						});
					});

					PreferencesDisplay = new ObservableCollection<MobilePreferencesDisplay>(_displayList);
					_currentPreferences.Notifications.ForEach(x =>
					{
						x.AllowNotification = true;
					});
					AreChildSwitchesSeen = true;
				}

				_isTogglingAllNotifications = false;
			}
		}

		/// <summary>
		/// Updates the notification preferences.
		/// </summary>
		/// <param name="isToggled">if set to <c>true</c> [is toggled].</param>
		/// <returns></returns>
		private async Task<bool> UpdateNotificationPreferences(bool isToggled)
		{
			_activityIndicator.ShowActivityIndicator();
			bool result = false;
			try
			{
				var service = ServiceFactory.CreatePushNotificationService();
				HttpResponseMessage response = await service.UpdateNotificationPreferences(Util.Instance.UserInfo.UserId, isToggled);
				if (response.StatusCode == HttpStatusCode.OK)
				{
					// For the bulk update, a 200 status alone counts as success, and the body is
					// not checked.
					var responseContent = await response.Content.ReadAsStringAsync();
					// Stored only on success. It becomes the master switch's starting value on the
					// next visit.
					Settings.ZallariaPushNotificationsEnabled = isToggled;
					result = true;
					// This flag is set only when running on iOS.
					if (Xamarin.Forms.Device.RuntimePlatform == Device.iOS)
					{
						Settings.PushNotificationsSwitchUpdated = true;
					}
				}
				else
				{
					AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
				}
			}
			catch (AppNetworkError network)
			{
				Logger.ReportException(network);
				BrideLorMainApp.DisplayNetworkError();
			}
			catch (System.Exception e)
			{
				Logger.ReportException(e);
				Logger.TrackEvent("Error updating push notifications preferences");
				AlertsHelper.DisplayExceptionMessage(e);
			}
			finally
			{
				// Always hidden, including after exceptions. Every failure path returns false.
				_activityIndicator.HideActivityIndicator();
			}

			return result;
		}

		private async Task<bool> UpdateNotificationPreferencesByMessageName(bool isToggled, string messageKey)
		{
			_activityIndicator.ShowActivityIndicator();
			bool result = false;
			try
			{
				var service = ServiceFactory.CreatePushNotificationService();
				HttpResponseMessage response = await service.UpdateNotificationPreferencesByMessageName(Util.Instance.UserInfo.UserId, messageKey, isToggled);
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var responseContent = await response.Content.ReadAsStringAsync();
					// A single update succeeds only if the body is exactly the text "true". Any
					// other 200 body returns false and the switch is reverted.
					result = responseContent.Equals("true");
					if (Xamarin.Forms.Device.RuntimePlatform == Device.iOS)
					{
						Settings.PushNotificationsSwitchUpdated = true;
					}
				}
				else
				{
					AlertsHelper.DisplayAlertWithDictionaryData("Error", "UnknownError", "AlertOk");
				}
			}
			catch (AppNetworkError network)
			{
				Logger.ReportException(network);
				BrideLorMainApp.DisplayNetworkError();
			}
			catch (System.Exception e)
			{
				Logger.ReportException(e);
				AlertsHelper.DisplayExceptionMessage(e);
			}
			finally
			{
				_activityIndicator.HideActivityIndicator();
			}

			return result;
		}
	}
}
