/*
 * Reads a setting's value back from its byte form (see SettingKey.Register).
 */
public delegate object ValueDecoder(byte[] bytes);
