using Syvetia.Office.Common.API;
using System;
using System.Configuration;

namespace Syvetia.Office.Common.Data
{
    public class UserData : ApplicationSettingsBase
    {
        public UserData()
        {
            // LastSaved is null until a save happens in this version's settings store. Until then,
            // Upgrade copies values across from the previous version.
            if (LastSaved == null)
            {
                Upgrade();
            }
        }

        [UserScopedSetting] public int? UserId { get => (int?)this["UserId"]; set => this["UserId"] = value; }

        [UserScopedSetting] public string EmailAddress { get => (string)this["EmailAddress"]; set => this["EmailAddress"] = value; }

        [UserScopedSetting] public string ApiAccessToken { get => (string)this["ApiAccessToken"]; set => this["ApiAccessToken"] = value; }

        [UserScopedSetting] public int? LicenceIdOverride { get => (int?)this["LicenceIdOverride"]; set => this["LicenceIdOverride"] = value; }

        [UserScopedSetting] public DateTime? LastSaved { get => (DateTime?)this["LastSaved"]; private set => this["LastSaved"] = value; }

        public override void Save()
        {
            // Stamping LastSaved before saving makes it non-null afterwards, so the upgrade in the
            // constructor stops after the first save.
            LastSaved = DateTime.UtcNow;
            base.Save();
        }
    }
}
