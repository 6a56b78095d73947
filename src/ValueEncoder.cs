/*
 * Turns a setting's value into its byte form (see SettingKey.Register).
 */
public delegate byte[] ValueEncoder(object value);
