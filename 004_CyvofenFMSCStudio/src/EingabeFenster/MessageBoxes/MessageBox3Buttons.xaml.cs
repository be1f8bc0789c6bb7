/*
 * Shows a modal three-button message box and returns which button was chosen. Show builds the view
 * model, passes it to the window as DataContext, and blocks in ShowDialog. The view model also
 * acts as the buttons' command: the command parameter names a result value, which is stored before
 * the window is closed. If the window is closed any other way, the result stays Nothing_Selected.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Cyvofen.FMSCStudio.EingabeFenster.MessageBoxes
{
    /// <summary>
    /// Interaction logic for MessageBox3Buttons.xaml
    /// </summary>
    public partial class MessageBox3Buttons : Window
    {
        public static MessageBox3ButtonsResult Show(string message, string titel, string button1, string button2, string button3)
        {
            MessageBox3ButtonsViewModel vm = new MessageBox3ButtonsViewModel(message, titel, button1, button2, button3);
            MessageBox3Buttons mb = new MessageBox3Buttons(vm);
            mb.ShowDialog();
            return vm.Result;
        }
        /// <summary>
        /// Parent must be set before any button can execute, because Execute closes it. The size
        /// follows the primary screen height: for 1080 pixels, the width is 607.5 and the height is
        /// 303.75.
        /// </summary>
        public MessageBox3Buttons(MessageBox3ButtonsViewModel Model)
        {
            this.DataContext = Model;
            Model.Parent = this;
            this.InitializeComponent();
            double windowHeight = SystemParameters.PrimaryScreenHeight;
            this.Width = windowHeight * 0.5625;
            this.Height = this.Width / 2;
            this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            IconHelper.RemoveIcon(this);
        }
    }

    public class MessageBox3ButtonsViewModel : ICommand
    {
        public MessageBox3ButtonsViewModel(string message, string titel, string button1, string button2, string button3)
        {
            this.Message = message;
            this.Titel = titel;
            this.Button1Text = button1;
            this.Button2Text = button2;
            this.Button3Text = button3;
            this.Result = MessageBox3ButtonsResult.Nothing_Selected;
        }

        public Window Parent { get; set; }
        public string Message { get; set; }
        public string Titel { get; set; }
        public string Button1Text { get; set; }
        public string Button2Text { get; set; }
        public string Button3Text { get; set; }
        public MessageBox3ButtonsResult Result { get; set; }
        
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// A string that is not a member name of MessageBox3ButtonsResult makes Enum.Parse throw,
        /// and the window stays open. A non-string parameter does nothing at all.
        /// </summary>
        public void Execute(object parameter)
        {
            string s = parameter as string;
            if (s != null)
            {
                this.Result = (MessageBox3ButtonsResult)Enum.Parse(typeof(MessageBox3ButtonsResult), s);
                Parent.Close();
            }

        }

        public bool CanExecute(object parameter)
        {
            return true;
        }
    }
}
