namespace Syvetia.Office.Common.Data;

/// <summary>
/// Source of the stored user data, including the access token and licence override.
/// </summary>
public interface IUserDataManager
{
    UserData GetUserData();

    void PersistUserData();
}
