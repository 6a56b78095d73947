/*
 * Keeps a process-wide registry of setting keys indexed by GUID, each key holding a default value
 * and a display name. The static constructor registers the built-in keys through Register, giving
 * each one a byte decoder and encoder pair, and stores each key in its own static field for the
 * public getters. Register rejects a GUID already in use, so each GUID maps to exactly one key
 * instance.
 */
using System;
using System.Collections.Generic;

public sealed class SettingKey {
    private static Dictionary<Guid, SettingKey> registry;
    private static SettingKey enabled;
    private static SettingKey visible;
    private static SettingKey priority;
    private static SettingKey timeout;
    private static SettingKey longTimeout;
    private static SettingKey hidden;
    private static SettingKey callback;
    private object value;
    private string displayName;
    private Guid guid;
    private ValueDecoder decoder;
    private ValueEncoder encoder;

    static SettingKey() {
        // The registry must exist before any Register call, because Register locks on it and would
        // fail on a null reference if this line came later.
        registry = new Dictionary<Guid, SettingKey>();
        SetEnabled(Register(new Guid(ResourceStringTable.GetString(105047833)), new ValueDecoder(DecodeBoolean), new ValueEncoder(EncodeBoolean), false, ResourceStringTable.GetString(105047882)));
        SetVisible(Register(new Guid(ResourceStringTable.GetString(105047898)), new ValueDecoder(DecodeBoolean), new ValueEncoder(EncodeBoolean), false, ResourceStringTable.GetString(105047687)));

        // Priority is stored as its first byte cast to EnumMode; an empty array decodes to null.
        SetPriority(Register(new Guid(ResourceStringTable.GetString(105047707)), new ValueDecoder(bytes => bytes.Length >= 1 ? (object) (EnumMode) bytes[0] : null), new ValueEncoder(mode => new byte[] { (byte) (EnumMode) mode }),
            EnumMode.Normal, ResourceStringTable.GetString(105047748)));

        SetTimeout(Register(new Guid(ResourceStringTable.GetString(105047767)), new ValueDecoder(DecodeInt32), new ValueEncoder(EncodeInt32), 3000,
            ResourceStringTable.GetString(105047552)));

        SetLongTimeout(Register(new Guid(ResourceStringTable.GetString(105047581)), new ValueDecoder(DecodeInt32), new ValueEncoder(EncodeInt32), 30000,
            ResourceStringTable.GetString(105047630)));

        SetHidden(Register(new Guid(ResourceStringTable.GetString(105047655)), new ValueDecoder(DecodeBoolean), new ValueEncoder(EncodeBoolean), false,
            ResourceStringTable.GetString(105048861)));

        // The callback key cannot be turned into bytes or read from them, since both codecs throw
        // NotSupportedException, and its default is null.
        SetCallback(Register(new Guid(ResourceStringTable.GetString(105046416)), new ValueDecoder(bytes => throw new NotSupportedException()), new ValueEncoder(item => throw new NotSupportedException()),
            null, ResourceStringTable.GetString(105046461)));
    }

    public static SettingKey GetEnabled() {
        return enabled;
    }

    private static void SetEnabled(SettingKey key) {
        enabled = key;
    }

    public static SettingKey GetVisible() {
        return visible;
    }

    private static void SetVisible(SettingKey key) {
        visible = key;
    }

    public static SettingKey GetPriority() {
        return priority;
    }

    private static void SetPriority(SettingKey key) {
        priority = key;
    }

    public static SettingKey GetTimeout() {
        return timeout;
    }

    private static void SetTimeout(SettingKey key) {
        timeout = key;
    }

    public static SettingKey GetLongTimeout() {
        return longTimeout;
    }

    private static void SetLongTimeout(SettingKey key) {
        longTimeout = key;
    }

    public static SettingKey GetHidden() {
        return hidden;
    }

    private static void SetHidden(SettingKey key) {
        hidden = key;
    }

    internal static SettingKey GetCallback() {
        return callback;
    }

    private static void SetCallback(SettingKey key) {
        callback = key;
    }

    /// <summary>
    /// Equality is by reference identity. This agrees with the GUID-based hash because Register
    /// never creates two keys with the same GUID.
    /// </summary>
    public override bool Equals(object obj) {
        return obj == (object) this;
    }

    public override int GetHashCode() {
        return GetGuid().GetHashCode();
    }

    public override string ToString() {
        return GetDisplayName();
    }

    public static SettingKey Register(Guid guid, ValueDecoder decoder, ValueEncoder encoder, object defaultValue, string displayName) {
        Guards.RequireNotNull<ValueDecoder>(NullProvider.Create(), decoder, ResourceStringTable.GetString(105046483));
        Guards.RequireNotNull<ValueEncoder>(NullProvider.Create(), encoder, ResourceStringTable.GetString(105046505));
        // The duplicate check and the add happen under one lock, so two threads cannot register
        // the same GUID. A duplicate throws ArgumentException and leaves the registry unchanged.
        lock (registry) {
            if (registry.ContainsKey(guid)) {
                throw new ArgumentException();
            }
            SettingKey key = new SettingKey();
            key.SetGuid(guid);
            key.SetValue(defaultValue);
            key.decoder = decoder;
            key.encoder = encoder;
            // When no display name is given, the GUID formatted as text is used instead.
            key.SetDisplayName(displayName ?? guid.ToString(ResourceStringTable.GetString(105046273)));
            registry.Add(guid, key);
            return key;
        }
    }

    private static object DecodeBoolean(byte[] bytes) {
        if (bytes.Length < 1) {
            return null;
        }
        // Only the lowest bit of the first byte counts and any later bytes are ignored, so 0x02
        // decodes to false and 0x03 to true.
        return (bytes[0] & 1) != 0;
    }

    private static byte[] EncodeBoolean(object item) {
        // The item must be a boxed bool; any other type fails when it is unboxed.
        return new byte[] { (byte) ((bool) item ? 1 : 0) };
    }

    private static object DecodeInt32(byte[] bytes) {
        if (bytes.Length < 4) {
            return null;
        }
        // Reads the first four bytes in the platform's byte order; on a little-endian machine, B8
        // 0B 00 00 gives 3000.
        return BitConverter.ToInt32(bytes, 0);
    }

    private static byte[] EncodeInt32(object item) {
        // Unboxing needs an exact boxed int, so a boxed long or short throws InvalidCastException.
        return BitConverter.GetBytes((int) item);
    }

    public object GetValue() {
        return value;
    }

    private void SetValue(object newValue) {
        value = newValue;
    }

    public string GetDisplayName() {
        return displayName;
    }

    private void SetDisplayName(string name) {
        displayName = name;
    }

    public Guid GetGuid() {
        return guid;
    }

    private void SetGuid(Guid newGuid) {
        guid = newGuid;
    }

    public ValueDecoder GetDecoder() {
        return decoder;
    }

    public ValueEncoder GetEncoder() {
        return encoder;
    }
}
