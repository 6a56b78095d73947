/*
 * Keeps a secret setting out of the settings file as plain text: it is written encrypted for the
 * current Windows user with the data protection API, as Base64. A stored value that does not
 * decrypt, such as one written before, is read as it stands, so older settings files still load.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace App
{
    public sealed class ProtectedStringJsonConverter : JsonConverter<string>
    {
        public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            string stored = reader.GetString();
            if (string.IsNullOrEmpty(stored))
                return stored;
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception ex) when (ex is FormatException || ex is CryptographicException)
            {
                return stored;
            }
        }

        public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(string.IsNullOrEmpty(value) ? value : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(value), null, DataProtectionScope.CurrentUser)));
        }
    }
}
