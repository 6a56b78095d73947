/*
 * Keeps one shared set of WPF routed commands and four command-service objects for the app window,
 * all created together the first time any member of the class is touched. Each RoutedCommand gets
 * its name from ResourceStringTable and ShellCommands as its owner type. Callers reach them
 * through read-only static properties or Get methods, so every caller gets the same instance. WPF
 * matches a CommandBinding or InputBinding to a command by object identity, so handlers and
 * triggers must use these members rather than building their own RoutedCommand with the same name.
 */
using System.Windows;
using System.Windows.Input;

using App;

namespace App
{
    /// <summary>
    /// Static holder with no state beyond its readonly fields, so nothing here is ever replaced
    /// after type initialization and there is no call order to respect.
    /// </summary>
    public static class ShellCommands
    {
        /// <summary>
        /// Static fields are initialized in the order they are written, so all thirty resource
        /// lookups run once, in one pass, before any member returns. If a lookup throws, or returns
        /// null so that the RoutedCommand constructor throws, the whole type initializer fails and
        /// every later access to ShellCommands throws TypeInitializationException, not only access
        /// to the one command.
        /// </summary>
        static readonly RoutedCommand shellCommand01 = new RoutedCommand(ResourceStringTable.GetString(105078814), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand02 = new RoutedCommand(ResourceStringTable.GetString(105089583), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand03 = new RoutedCommand(ResourceStringTable.GetString(105078827), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand04 = new RoutedCommand(ResourceStringTable.GetString(105078836), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand05 = new RoutedCommand(ResourceStringTable.GetString(105078858), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand06 = new RoutedCommand(ResourceStringTable.GetString(105078875), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand07 = new RoutedCommand(ResourceStringTable.GetString(105078884), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand08 = new RoutedCommand(ResourceStringTable.GetString(105078902), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand09 = new RoutedCommand(ResourceStringTable.GetString(105100988), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand10 = new RoutedCommand(ResourceStringTable.GetString(105079680), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand11 = new RoutedCommand(ResourceStringTable.GetString(105083486), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand12 = new RoutedCommand(ResourceStringTable.GetString(105079695), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand13 = new RoutedCommand(ResourceStringTable.GetString(105090017), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand14 = new RoutedCommand(ResourceStringTable.GetString(105080693), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand15 = new RoutedCommand(ResourceStringTable.GetString(105096774), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand16 = new RoutedCommand(ResourceStringTable.GetString(105101102), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand17 = new RoutedCommand(ResourceStringTable.GetString(105089608), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand18 = new RoutedCommand(ResourceStringTable.GetString(105079707), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand19 = new RoutedCommand(ResourceStringTable.GetString(105079720), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand20 = new RoutedCommand(ResourceStringTable.GetString(105079735), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand21 = new RoutedCommand(ResourceStringTable.GetString(105079746), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand22 = new RoutedCommand(ResourceStringTable.GetString(105079753), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand23 = new RoutedCommand(ResourceStringTable.GetString(105079766), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand24 = new RoutedCommand(ResourceStringTable.GetString(105079775), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand25 = new RoutedCommand(ResourceStringTable.GetString(105079786), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand26 = new RoutedCommand(ResourceStringTable.GetString(105079803), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand27 = new RoutedCommand(ResourceStringTable.GetString(105079566), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand28 = new RoutedCommand(ResourceStringTable.GetString(105079581), typeof(ShellCommands));
        /// <summary>
        /// The four objects below are built in the same initializer pass as the commands. Each is a
        /// single shared instance, so any state it holds is seen by every caller.
        /// </summary>
        static readonly MinimizeWindowCommand minimizeWindowCommand = new MinimizeWindowCommand();
        static readonly ExitCommand exitCommand = new ExitCommand();
        static readonly ShowWindowCommand showWindowCommand = new ShowWindowCommand();
        static readonly CloseWindowCommand closeWindowCommand = new CloseWindowCommand();
        /// <summary>
        /// These two are declared after the services, but they are still built in the same
        /// initializer pass, so the place a field sits in the list does not change when it becomes
        /// available.
        /// </summary>
        static readonly RoutedCommand shellCommand29 = new RoutedCommand(ResourceStringTable.GetString(105079597), typeof(ShellCommands));
        static readonly RoutedCommand shellCommand30 = new RoutedCommand(ResourceStringTable.GetString(105079622), typeof(ShellCommands));

        /// <summary>
        /// Properties like this one return the stored field unchanged, so XAML that reaches it
        /// through x:Static and code that reads it both get the very object that a CommandBinding
        /// must name for its handler to run.
        /// </summary>
        public static RoutedCommand ShellCommand01
        {
            get
            {
                return shellCommand01;
            }
        }

        public static RoutedCommand ShellCommand02
        {
            get
            {
                return shellCommand02;
            }
        }

        public static RoutedCommand ShellCommand03
        {
            get
            {
                return shellCommand03;
            }
        }

        public static RoutedCommand ShellCommand04
        {
            get
            {
                return shellCommand04;
            }
        }

        public static RoutedCommand ShellCommand05
        {
            get
            {
                return shellCommand05;
            }
        }

        public static RoutedCommand ShellCommand06
        {
            get
            {
                return shellCommand06;
            }
        }

        public static RoutedCommand ShellCommand07
        {
            get
            {
                return shellCommand07;
            }
        }

        public static RoutedCommand ShellCommand08
        {
            get
            {
                return shellCommand08;
            }
        }

        public static RoutedCommand ShellCommand09
        {
            get
            {
                return shellCommand09;
            }
        }

        public static RoutedCommand ShellCommand10
        {
            get
            {
                return shellCommand10;
            }
        }

        public static RoutedCommand ShellCommand11
        {
            get
            {
                return shellCommand11;
            }
        }

        public static RoutedCommand ShellCommand12
        {
            get
            {
                return shellCommand12;
            }
        }

        public static RoutedCommand ShellCommand13
        {
            get
            {
                return shellCommand13;
            }
        }

        public static RoutedCommand ShellCommand14
        {
            get
            {
                return shellCommand14;
            }
        }

        /// <summary>
        /// Commands exposed through a Get method are not static properties or fields, so XAML
        /// x:Static markup cannot reach them; bindings for these must be wired up in code that
        /// calls the method.
        /// </summary>
        public static RoutedCommand GetShellCommand15()
        {
            return shellCommand15;
        }

        public static RoutedCommand GetShellCommand16()
        {
            return shellCommand16;
        }

        public static RoutedCommand ShellCommand17
        {
            get
            {
                return shellCommand17;
            }
        }

        public static RoutedCommand ShellCommand18
        {
            get
            {
                return shellCommand18;
            }
        }

        public static RoutedCommand ShellCommand19
        {
            get
            {
                return shellCommand19;
            }
        }

        public static RoutedCommand ShellCommand20
        {
            get
            {
                return shellCommand20;
            }
        }

        public static RoutedCommand ShellCommand21
        {
            get
            {
                return shellCommand21;
            }
        }

        public static RoutedCommand GetShellCommand22()
        {
            return shellCommand22;
        }

        public static RoutedCommand GetShellCommand23()
        {
            return shellCommand23;
        }

        public static RoutedCommand GetShellCommand24()
        {
            return shellCommand24;
        }

        public static RoutedCommand GetShellCommand25()
        {
            return shellCommand25;
        }

        public static RoutedCommand GetShellCommand26()
        {
            return shellCommand26;
        }

        public static RoutedCommand GetShellCommand27()
        {
            return shellCommand27;
        }

        public static RoutedCommand GetShellCommand28()
        {
            return shellCommand28;
        }

        /// <summary>
        /// Returns the one MinimizeWindowCommand built at type initialization; it is never rebuilt or
        /// reset.
        /// </summary>
        public static MinimizeWindowCommand GetMinimizeWindowCommand()
        {
            return minimizeWindowCommand;
        }

        /// <summary>
        /// Returns the shared ExitCommand instance, whatever the method name suggests.
        /// </summary>
        public static ExitCommand GetShellService02()
        {
            return exitCommand;
        }

        public static ShowWindowCommand GetShellService03()
        {
            return showWindowCommand;
        }

        public static CloseWindowCommand GetShellService04()
        {
            return closeWindowCommand;
        }

        /// <summary>
        /// Like the other Get methods, this returns the one command created at type initialization.
        /// </summary>
        public static RoutedCommand GetShellCommand29()
        {
            return shellCommand29;
        }

        public static RoutedCommand GetShellCommand30()
        {
            return shellCommand30;
        }
    }
}
