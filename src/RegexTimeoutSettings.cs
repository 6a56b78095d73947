using System;
using System.CodeDom.Compiler;
using System.Text.RegularExpressions;

[GeneratedCode("System.Text.RegularExpressions.Generator", "7.0.9.1910")]
internal static class RegexTimeoutSettings {
    internal static readonly TimeSpan Timeout;

    internal static readonly bool HasTimeout;

    static RegexTimeoutSettings() {
        TimeSpan timeSpan;
        object data = AppContext.GetData(ResourceStringTable.GetString(104918985));
        if (data is TimeSpan) {
            timeSpan = (TimeSpan)data;
        } else {
            timeSpan = Regex.InfiniteMatchTimeout;
        }
        Timeout = timeSpan;
        HasTimeout = Timeout != System.Threading.Timeout.InfiniteTimeSpan;
    }
}
