/*
 * Wraps the subset of WPF Window members that a dialog service needs to place, bind, show modally
 * and close a view.
 */
using System.Windows;

namespace Installer.Services.UserInterfaceServices.CustomDialogService;

public interface ICustomDialog
{
    object DataContext { get; set; }

    bool? DialogResult { get; set; }

    Window? Owner { get; set; }

    double Top { get; set; }

    double Left { get; set; }

    WindowStartupLocation WindowStartupLocation { get; set; }

    void Close();

    bool? ShowDialog();
}
