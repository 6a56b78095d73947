/*
 * The options a TrackedLoader is opened with. A key that was never set reads as the key's default
 * value (SettingKey.GetValue()).
 */
using System.Collections.Generic;

public class PropertyBag
{
    private readonly Dictionary<SettingKey, object> values;

    public PropertyBag()
    {
        values = new Dictionary<SettingKey, object>();
    }

    public object GetValue(SettingKey key)
    {
        Guards.RequireNotNull(NullProvider.Create(), key, "key");
        lock (values)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : key.GetValue();
        }
    }
}
