/*
 * Keeps per-user settings (user ID, email address, API access token, licence override) through the
 * .NET application settings store, and stamps each save with a UTC time that also signals whether
 * stored settings exist.
 */
using System;
using System.Configuration;

namespace Syvetia.Office.Common.Data
{
    public class UserData : ApplicationSettingsBase
    {
        public UserData()
        {
            // A null LastSaved means no saved settings were loaded for the current version, so
            // Upgrade copies values from a previous version's settings if any exist.
            if (LastSaved == null)
            {
                // we've lost the user data.
                Upgrade();
            }
        }

        [UserScopedSetting] public int? UserId
        {
            get => (int?) this["UserId"];
            set => this["UserId"] = value;
        }

        [UserScopedSetting] public string EmailAddress
        {
            get => (string) this["EmailAddress"];
            set => this["EmailAddress"] = value;
        }

        [UserScopedSetting] public string ApiAccessToken
        {
            get => (string) this["ApiAccessToken"];
            set => this["ApiAccessToken"] = value;
        }

        [UserScopedSetting] public int? LicenceIdOverride
        {
            get => (int?) this["LicenceIdOverride"];
            set => this["LicenceIdOverride"] = value;
        }

        [UserScopedSetting] public DateTime? LastSaved
        {
            get => (DateTime?) this["LastSaved"];
            private set => this["LastSaved"] = value;
        }

        public override void Save()
        {
            // Set before base.Save so the timestamp is written with the other values, letting
            // later constructions skip Upgrade.
            LastSaved = DateTime.UtcNow;
            base.Save();
        }
    }
}
