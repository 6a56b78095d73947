/*
 * Reads and writes a KeyGesture as the settings file stores it: an object with the Key and
 * Modifiers numbers (the form System.Text.Json writes for a KeyGesture by itself, which it cannot
 * read back because KeyGesture has no parameterless constructor).
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Input;

namespace App
{
    public sealed class KeyGestureJsonConverter : JsonConverter<KeyGesture>
    {
        public override KeyGesture Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            if (reader.TokenType == JsonTokenType.Null)
                return null;
            if (reader.TokenType != JsonTokenType.StartObject)
                throw new JsonException();

            var key = Key.None;
            var modifiers = ModifierKeys.None;
            while (reader.Read() && reader.TokenType != JsonTokenType.EndObject)
            {
                string name = reader.GetString();
                reader.Read();
                if (name == "Key")
                    key = (Key)reader.GetInt32();
                else if (name == "Modifiers")
                    modifiers = (ModifierKeys)reader.GetInt32();
                else
                    reader.Skip();
            }
            return new KeyGesture(key, modifiers);
        }

        public override void Write(Utf8JsonWriter writer, KeyGesture value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            writer.WriteNumber("Key", (int)value.Key);
            writer.WriteNumber("Modifiers", (int)value.Modifiers);
            writer.WriteString("DisplayString", value.DisplayString);
            writer.WriteEndObject();
        }
    }
}
