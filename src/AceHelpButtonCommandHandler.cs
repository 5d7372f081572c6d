using Autodesk.AutoCAD.ApplicationServices;
using System;
using System.Windows.Input;

namespace AceLoader
{
    /// <summary>
    /// Implements the help command handler.
    /// </summary>
    internal class AceHelpButtonCommandHandler : ICommand
    {
        /// <summary>
        /// Implements the can execute event
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Determines if the command can execute or not.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // Always enabled, so this handler never disables the help button.
            return true;
        }

        /// <summary>
        /// Invoke AutoCAD help.
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            // The empty string passes no topic, only the help file.
            Application.InvokeHelp(UIUtils.GetHelpFile(), "");
            RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Raises the CanExecuteChanged event.
        /// </summary>
        private void RaiseCanExecuteChanged()
        {
            // This is null when nothing has subscribed.
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, new EventArgs());
        }
    }
}
