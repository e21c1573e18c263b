namespace Syvetia.Office.Common.Data.Implementation
{
    public class UserDataManager : IUserDataManager
    {
        #region Attributes

        /// <summary>
        /// Static, so all manager instances share one UserData.
        /// </summary>
        static UserData _currentUserData = null;

        #endregion

        #region Constructors

        public UserDataManager()
        {
        }

        #endregion

        #region Methods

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
            // Does nothing if GetUserData has never been called.
            _currentUserData?.Save();
        }

        #endregion
    }
}
