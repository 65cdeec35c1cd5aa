using System.IO;
using ObvaLor.UserLogin;
using UnityEngine;
using welrira.Encryption;
using Xunit;

namespace Game.Tests
{
    public class AccountSaveTests : GameTest
    {
        [Fact]
        public void AccountValuesAreKeptInThePlayerPrefsFileOfTheDataFolder()
        {
            // With no custom file, values land in the data folder's PlayerPrefs.json under keys
            // prefixed AccountSystem_, as the last assertion checks.
            AccountSystemSaveSystem.SetCustomSaveFile(null);
            AccountSystemSaveSystem.SetString("token", "abc");
            AccountSystemSaveSystem.SetInt("age", 17);
            AccountSystemSaveSystem.SetFloat("time", 1.5f);
            AccountSystemSaveSystem.Save();

            Assert.Equal("abc", AccountSystemSaveSystem.GetString("token"));
            Assert.Equal(17, AccountSystemSaveSystem.GetInt("age"));
            Assert.Equal(1.5f, AccountSystemSaveSystem.GetFloat("time"));
            Assert.Equal("none", AccountSystemSaveSystem.GetString("missing", "none"));
            Assert.Contains("\"AccountSystem_token\":\"abc\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
        }

        [Fact]
        public void DesEncryptedSaveTextDecryptsOnlyWithItsKey()
        {
            string saved = DesHelper.Encrypt("{\"level\":3}", "CHANGEME", "CHANGEIV");
            Assert.NotEqual("{\"level\":3}", saved);
            Assert.Equal("{\"level\":3}", DesHelper.Decrypt(saved, "CHANGEME", "CHANGEIV"));
            // A wrong key is expected to return some other text, not to throw.
            Assert.NotEqual("{\"level\":3}", DesHelper.Decrypt(saved, "OTHERKEY", "CHANGEIV"));
        }
    }
}
