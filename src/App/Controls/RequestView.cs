using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
namespace App.Controls
{
    public sealed class RequestView : UserControl, IComponentConnector
    {
        private bool contentLoaded;

        public RequestView()
        {
            InitializeComponent();
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "8.0.0.0")]
        public void InitializeComponent()
        {
            if (!contentLoaded)
            {
                contentLoaded = true;
                Application.LoadComponent(this, new Uri(ResourceStringTable.GetString(1685362674), UriKind.Relative));
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "8.0.0.0")]
        internal Delegate CreateEventDelegate(Type delegateType, string handler)
        {
            return Delegate.CreateDelegate(delegateType, this, handler);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "8.0.0.0")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            contentLoaded = true;
        }
    }
}
