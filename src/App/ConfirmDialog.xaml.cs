#pragma warning disable CS1591

namespace App {
    
    
    public sealed partial class ConfirmDialog : System.Windows.Controls.Border, IDialog<DialogChoice> {
        private DialogChoice choices;
        
        private bool isModal;
        
        private bool isShown;
        
        private DialogChoice result;
        
        private global::System.Action closeAction;
        
        public ConfirmDialog() {
            this.InitializeComponent();
        }
        
        public ConfirmDialog(string message, DialogChoice choices, bool isModal = false) {
            this.DataContext = this;
            
            this.choices = choices;
            
            this.IsModal = isModal;
            
            this.InitializeComponent();
            
            this.messageLabel.Text = "<div style=\"text-align:center; hyphens:auto; color:" + AppExtensions.ToHexString(((System.Windows.Media.SolidColorBrush)(System.Windows.Application.Current.FindResource("ForegroundBrush")))) + ";\">" + message + "</div>";
        }
        
        public bool IsNo {
            get {
                return ((this.choices & DialogChoice.No) != 0);
            }
        }
        
        public bool IsYes {
            get {
                return ((this.choices & DialogChoice.Yes) != 0);
            }
        }
        
        public bool IsCancel {
            get {
                return ((this.choices & DialogChoice.Cancel) != 0);
            }
        }
        
        public bool IsOk {
            get {
                return ((this.choices & DialogChoice.Ok) != 0);
            }
        }
        
        public bool IsModal {
            get {
                return this.isModal;
            }
            set {
                this.isModal = value;
            }
        }
        
        public bool IsShown {
            get {
                return this.isShown;
            }
            set {
                this.isShown = value;
            }
        }
        
        public RelayCommand OkCommand {
            get {
                return new RelayCommand(
                            delegate (object ob) {
                                this.result = DialogChoice.Ok;
                                if ((this.closeAction != null)) {
                                    this.closeAction();
                                }
                            }, null);
            }
        }
        
        public RelayCommand YesCommand {
            get {
                return new RelayCommand(
                            delegate (object ob) {
                                this.result = DialogChoice.Yes;
                                if ((this.closeAction != null)) {
                                    this.closeAction();
                                }
                            }, null);
            }
        }
        
        public RelayCommand NoCommand {
            get {
                return new RelayCommand(
                            delegate (object ob) {
                                this.result = DialogChoice.No;
                                if ((this.closeAction != null)) {
                                    this.closeAction();
                                }
                            }, null);
            }
        }
        
        public RelayCommand CancelCommand {
            get {
                return new RelayCommand(
                            delegate (object ob) {
                                this.result = DialogChoice.Cancel;
                                if ((this.closeAction != null)) {
                                    this.closeAction();
                                }
                            }, null);
            }
        }
        
        public DialogChoice Result {
            get {
                return this.result;
            }
            set {
                this.result = value;
            }
        }
        
        public global::System.Action CloseAction {
            get {
                return this.closeAction;
            }
            set {
                this.closeAction = value;
            }
        }
        
        private void OnDialogLoaded(object sender, System.Windows.RoutedEventArgs e) {
            if (this.IsCancel) {
                System.Windows.Input.Keyboard.Focus(this.cancelButton);
            }
            else if (this.IsNo) {
                System.Windows.Input.Keyboard.Focus(this.noButton);
            }
            else if (this.IsYes) {
                System.Windows.Input.Keyboard.Focus(this.yesButton);
            }
            else if (this.IsOk) {
                System.Windows.Input.Keyboard.Focus(this.okButton);
            }
        }
    }
}

#pragma warning restore CS1591
