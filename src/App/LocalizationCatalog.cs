/*
 * The login window's texts. Each entry hands out its text through GetValue; the auto-login
 * password is not known here, so its entry is empty and the auto login is rejected.
 */
namespace App
{
    internal static class LocalizationCatalog
    {
        public static readonly Entry LoginRejectedBusyMessage = new Entry("The login was rejected. Try again in a moment.");

        public static readonly Entry LoginRejectedMessage = new Entry("The e-mail address or password is wrong.");

        public static readonly Entry LoginErrorMessage = new Entry("The login failed. Check the connection and try again.");

        public static readonly Entry AutoLoginPassword = new Entry(string.Empty);

        internal sealed class Entry
        {
            private readonly string value;

            public Entry(string value)
            {
                this.value = value;
            }

            public string GetValue() => value;
        }
    }
}
