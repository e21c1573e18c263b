/*
 * Supplies the current user's data and persists changes to it.
 */
namespace Syvetia.Office.Common.Data
{
    public interface IUserDataManager
    {
        UserData GetUserData();

        void PersistUserData();
    }
}
