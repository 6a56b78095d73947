/*
 * Splits one command string on spaces and handles each token in turn, after stripping its dashes
 * and slashes, by matching it against a fixed set of prefixes. The launch, verify, scheduled and
 * folder options set the shared IsEnabled flag. They then poll once a second until the main window
 * reports ready before calling into its view model, so they wait indefinitely if it never does.
 * The troubleshooter option probes three endpoints in turn and gathers status codes or exception
 * text into one report. It writes that report to the desktop and shows it in a message box.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using App;

internal static class CommandLineRunner
{
    /// <summary>
    /// Set to true by the lifeline, integrity, timer and task branches before they act; nothing
    /// here resets it.
    /// </summary>
    internal static bool IsEnabled;

    /// <summary>
    /// Being async void, callers cannot await it, and tokens run strictly in order, so a later
    /// option waits for any awaited launch before it.
    /// </summary>
    internal static async void RunCommandAsync(string command)
    {
        if (string.IsNullOrEmpty(command)) return;

        // Repeated spaces yield empty tokens, which match no prefix and are skipped.
        string[] args = command.Split(' ');

        for (int i = 0; i < args.Length; i++)
        {
            // All leading and trailing dashes go first, then slashes; for example "-/timer:5/"
            // becomes "/timer:5/" and then "timer:5".
            string arg = args[i].Trim('-').Trim('/');

            if (arg.StartsWith("lifeline", StringComparison.OrdinalIgnoreCase))
            {
                // The id is read from character 19 onward; a shorter token makes AsSpan throw, and
                // non-numeric text is skipped silently.
                if (int.TryParse(arg.AsSpan(19), out int id))
                {
                    IsEnabled = true;

                    // The null-conditional with != true keeps waiting both while the window does
                    // not exist and while it is not ready.
                    while (ActiveViewLocator.MainWindow?.IsReady != true)
                    {
                        await Task.Delay(1000);
                    }

                    await ActiveViewLocator.GetViewDataContext().LaunchTrainerAsync(id, new GameInfo { ID = id }, true);
                }

                continue;
            }

            if (arg.StartsWith("integrity:", StringComparison.OrdinalIgnoreCase))
            {
                // Substring throws for tokens shorter than 25 characters.
                string arguments = arg.Substring(25);
                DistributionPlatform[] platforms = null;
                int id;

                // An optional "&method:" part names one DistributionPlatform; if it does not
                // parse, platforms stays null and null is passed on.
                if (arguments.Contains("&method:"))
                {
                    if (Enum.TryParse(arguments.Substring(arguments.IndexOf('&') + 14), out DistributionPlatform platform))
                    {
                        platforms = new DistributionPlatform[] { platform };
                    }

                    // The id is the text before "&method:"; a failed parse leaves id at 0, which
                    // the check below rejects.
                    int.TryParse(arguments.AsSpan(0, arguments.IndexOf("&method:")), out id);
                }
                else
                {
                    int.TryParse(arguments, out id);
                }

                // Only positive ids proceed, so failed parses and negative numbers are ignored.
                if (id > 0)
                {
                    IsEnabled = true;

                    while (ActiveViewLocator.MainWindow?.IsReady != true)
                    {
                        await Task.Delay(1000);
                    }

                    // Not awaited, so the loop moves to the next token while this start runs.
                    ActiveViewLocator.GetViewDataContext().StartTrainerAsync(id, null, platforms, false);
                }

                platforms = null;
                continue;
            }

            if (arg.StartsWith("timer:", StringComparison.OrdinalIgnoreCase))
            {
                string argument = arg.Substring(24);

                if (arg.Contains("&time:"))
                {
                    var p = argument.IndexOf("&time:");
                    // The text from 11 characters past "&time:" is kept only if no message is set
                    // yet, so an existing value wins.
                    if (string.IsNullOrEmpty(SessionState.Message)) SessionState.Message = argument.AsSpan(p + 11).ToString();
                    argument = argument.Substring(0, p);
                }

                // Unlike the integrity branch, any parsed integer proceeds here, including 0 or
                // negative values.
                if (!int.TryParse(argument, out int id)) continue;

                IsEnabled = true;

                while (ActiveViewLocator.MainWindow?.IsReady != true)
                {
                    await Task.Delay(1000);
                }

                await ActiveViewLocator.GetViewDataContext().LaunchTrainerAsync(id, new GameInfo { ID = id }, true);

                continue;
            }

            if (arg.StartsWith("task:", StringComparison.OrdinalIgnoreCase))
            {
                IsEnabled = true;

                Encoding encoding = Encoding.UTF8;
                // The rest of the token is Base64 of a UTF-8 path; invalid Base64 makes
                // FromBase64String throw.
                string buffer = encoding.GetString(Convert.FromBase64String(arg.Substring("task:".Length)));

                // A missing path is skipped, but IsEnabled has already been set.
                if (!File.Exists(buffer)) continue;

                while (ActiveViewLocator.MainWindow?.IsReady != true)
                {
                    await Task.Delay(1000);
                }

                ActiveViewLocator.GetViewDataContext().OpenTrainerFolder(buffer);

                continue;
            }

            // This prefix check is case-sensitive and does not wait for the window, so nothing
            // happens if it does not exist yet.
            if (arg.StartsWith("diagnostics"))
            {
                var window = ActiveViewLocator.MainWindow;
                if (window is not null) AppExtensions.CenterWindow(window);
                continue;
            }

            if (arg.StartsWith("troubleshooter"))
            {
                StringBuilder stringBuilder = new();

                stringBuilder.AppendLine($"{ResourceStringTable.GetString(105011723)}{Environment.NewLine}{Environment.NewLine}");
                stringBuilder.AppendLine("FARM RESPONSE");

                // Each probe has its own try block, so one failure is recorded and the other
                // probes still run.
                try
                {
                    HttpResponseMessage farm = await UserSession.Client.GetAsync(ResourceStringTable.GetString(105011828));

                    stringBuilder.AppendLine($"HTTP {farm.StatusCode}");

                    // The body is read only for non-success codes.
                    if (!farm.IsSuccessStatusCode) stringBuilder.AppendLine($"MESSAGE: {await farm.Content.ReadAsStringAsync()}");
                }
                catch (Exception ex)
                {
                    stringBuilder.AppendLine(AppExtensions.JoinExceptionMessages(ex));
                }

                stringBuilder.AppendLine($"{Environment.NewLine}{Environment.NewLine}LOCATION RESPONSE");

                try
                {
                    HttpResponseMessage datacenter = await UserSession.Client.GetAsync(ResourceStringTable.GetString(105010674));

                    stringBuilder.AppendLine($"HTTP {datacenter.StatusCode}");

                    if (!datacenter.IsSuccessStatusCode) stringBuilder.AppendLine($"MESSAGE: {await datacenter.Content.ReadAsStringAsync()}");
                }
                catch (Exception ex)
                {
                    stringBuilder.AppendLine(AppExtensions.JoinExceptionMessages(ex));
                }

                stringBuilder.AppendLine($"{Environment.NewLine}{Environment.NewLine}GLOBAL RESPONSE");

                try
                {
                    HttpResponseMessage global = await UserSession.Client.GetAsync(ResourceStringTable.GetString(105010497));

                    stringBuilder.AppendLine($"HTTP {global.StatusCode}");

                    if (!global.IsSuccessStatusCode) stringBuilder.AppendLine($"MESSAGE: {await global.Content.ReadAsStringAsync()}");
                }
                catch (Exception ex)
                {
                    stringBuilder.AppendLine(AppExtensions.JoinExceptionMessages(ex));
                }

                try
                {
                    // Write failures are swallowed, and the report is still shown below.
                    File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), ResourceStringTable.GetString(105010530)), stringBuilder.ToString());
                }
                catch
                {
                }

                System.Windows.MessageBox.Show(stringBuilder.ToString());

                stringBuilder = null;

                continue;
            }
        }
    }
}
