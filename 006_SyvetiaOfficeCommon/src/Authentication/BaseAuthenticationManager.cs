/*
 * Manages the user's connection to the API. It checks a stored access token by fetching the user's
 * details, and when that fails it falls back to a modal login form. On success it records the user
 * id, raises the user-data and status events, and calls the subclass hook. Status and the two
 * event delegates are shared state, and every status change goes through UpdateStatus so
 * subscribers hear about it. Subclasses react through OnConnectionEstablished and
 * OnConnectionLost.
 */
using Syvetia.Office.Common.API;
using Syvetia.Office.Common.API.Models.Auth;
using Syvetia.Office.Common.Data;
using Syvetia.Office.Common.DpiScaling;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Unity;

namespace Syvetia.Office.Common.Authentication
{
  public abstract class BaseAuthenticationManager : IAuthenticationManager
  {
    [Dependency]
    public IUserDataManager UserDataManager { get; set; }
    [Dependency]
    public IUnityContainer UnityContainer { get; set; }
    [Dependency]
    public IScalingHelper ScalingHelper { get; set; }
    [Dependency]
    public ICommonApiClient CommonApiClient { get; set; }
    [Dependency]
    public IApplicationSettings ApplicationSettings { get; set; }

    public ConnectionStatus Status { get; protected set; }

    public EventHandler<ConnectionStatus> ConnectionStatusChanged { get; set; }

    public EventHandler<UserDetailsChangedEventModel> UserDataChanged { get; set; }

    protected abstract Task OnConnectionEstablished(UserData userData);

    protected abstract Task OnConnectionLost();

    /// <summary>
    /// Returns true only when a non-blank stored token is accepted, meaning the API returns
    /// non-null details. A missing, blank or rejected token falls through to Disconnected and
    /// OnConnectionLost. Status moves to Connecting only when there is a token to test.
    /// </summary>
    public async Task<bool> CheckConnectionStatus()
    {
      var userData = UserDataManager.GetUserData();
      if (!String.IsNullOrWhiteSpace(userData?.ApiAccessToken))
      {
        if (ApplicationSettings.EnableDetailedLogging)
        {
          StackifyLib.Logger.Queue("DEBUG", "Testing existing API token...");
        }

        UpdateStatus(ConnectionStatus.Connecting);
        // A null result is how a rejected or unusable token shows up here; no exception path is
        // handled.
        var userDetails = await CommonApiClient.GetUserDetails(userData.ApiAccessToken);

        if (userDetails != null)
        {
          if (ApplicationSettings.EnableDetailedLogging)
          {
            StackifyLib.Logger.Queue("DEBUG", $"... API token accepted for user {userDetails.Email}");
          }

          await ProcessUserDetails(userDetails, userData);
          return true;
        }
        else
        {
          if (ApplicationSettings.EnableDetailedLogging)
          {
            StackifyLib.Logger.Queue("DEBUG", "... API token not accepted");
          }
        }
      }

      UpdateStatus(ConnectionStatus.Disconnected);
      await OnConnectionLost();
      return false;
    }

    /// <summary>
    /// Login tracking runs only after a successful check. ConfigureAwait(false) lets the code after
    /// each await run off the calling thread.
    /// </summary>
    public async Task<bool> CheckConnectionStatusAndTrackLogin()
    {

      var isLoggedIn = await CheckConnectionStatus().ConfigureAwait(false);
      if (isLoggedIn == true)
      {
        await CommonApiClient.IdentifyUser().ConfigureAwait(false);
        await CommonApiClient.Track(TrackingEvents.LoggedIn).ConfigureAwait(false);
      }

      return isLoggedIn;
    }

    public async Task Connect()
    {
      if (ApplicationSettings.EnableDetailedLogging)
      {
        StackifyLib.Logger.Queue("DEBUG", "Connecting to Syvetia");
      }

      var isConnected = await CheckConnectionStatusAndTrackLogin();
      if (isConnected)
      {
        return;
      }

      // Reached only when the stored token failed. Resolving through the container fills the
      // form's injected properties, and the using block disposes the form after the dialog closes.
      using (var loginForm = UnityContainer.Resolve<SyvetiaLoginForm>())
      {
        ScalingHelper.ScaleForm(loginForm);

        if (loginForm.ShowDialog() == DialogResult.OK)
        {
          // The token is read again from user data because the form's login has run in between.
          var userData = UserDataManager.GetUserData();
          var userDetails = await CommonApiClient.GetUserDetails(userData.ApiAccessToken);
          if (userDetails == null)
          {
            MessageBox.Show("An error occurred trying to connect to Syvetia. Please try again or contact support.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            UpdateStatus(ConnectionStatus.Disconnected);
            return;
          }

          await ProcessUserDetails(userDetails, userData);

          await CommonApiClient.IdentifyUser();
          await CommonApiClient.Track(TrackingEvents.LoggedIn);

          if (ApplicationSettings.EnableDetailedLogging)
          {
            StackifyLib.Logger.Queue("DEBUG", $"Connected to API as {userDetails.Email}");
          }

          return;
        }
      }

      // Reached when the dialog closes with anything but OK, for example through the Cancel
      // button.
      await OnConnectionLost();
      UpdateStatus(ConnectionStatus.Disconnected);
    }

    /// <summary>
    /// Clears the token in memory without calling PersistUserData. The null details make both flags
    /// in the event report false.
    /// </summary>
    public virtual void Disconnect()
    {
      var userData = UserDataManager.GetUserData();
      userData.ApiAccessToken = null;
      UpdateStatus(ConnectionStatus.Disconnected);
      NotifyOfUserDataChange(userData, null);
    }

    /// <summary>
    /// Changes only the in-memory user data; nothing is persisted here.
    /// </summary>
    public void SetLicenceOverride(int? licenceId)
    {
      UserDataManager.GetUserData().LicenceIdOverride = licenceId;
    }

    protected void UpdateStatus(ConnectionStatus status)
    {
      Status = status;
      // Both events pass a null sender, so subscribers get only the payload.
      ConnectionStatusChanged?.Invoke(null, status);
    }

    protected void NotifyOfUserDataChange(UserData userData, UserDetailsModel userDetails)
    {
      UserDataChanged?.Invoke(null, new UserDetailsChangedEventModel()
      {
        UserData = userData,
        IsSuperUser = userDetails?.IsSuperUser ?? false,
        HasAccessToMultipleLicences = userDetails?.HasAccessToMultipleLicences ?? false
      });
    }

    /// <summary>
    /// Saves only when the user changed. For example, a stored id of 5 and an API id of 7 sets the
    /// id to 7, clears the licence override and persists. Notification, Connected status and the
    /// hook then run in that order, so the hook already sees Connected.
    /// </summary>
    private async Task ProcessUserDetails(UserDetailsModel userDetails, UserData userData)
    {
      var changesMade = false;
      if (userData.UserId != userDetails.Id)
      {
        userData.UserId = userDetails.Id;

        //Clear the licence override if the user has changed
        userData.LicenceIdOverride = null;
        changesMade = true;
      }

      if (changesMade)
      {
        UserDataManager.PersistUserData();
      }

      NotifyOfUserDataChange(userData, userDetails);
      UpdateStatus(ConnectionStatus.Connected);
      await OnConnectionEstablished(userData);
    }
  }
}
