/*
 * Hands out one lazily created UserData kept in a static field, so every instance shares it, and
 * saves it on request.
 */
namespace Syvetia.Office.Common.Data.Implementation
{
    public class UserDataManager : IUserDataManager
    {
        private static UserData _currentUserData = null;

        public UserData GetUserData()
        {
            if (_currentUserData == null)
            {
                _currentUserData = new UserData();
            }

            return _currentUserData;
        }

        public void PersistUserData()
        {
            // Does nothing until GetUserData has run at least once.
            _currentUserData?.Save();
        }
    }
}
