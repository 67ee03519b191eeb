/*
 * The window shown for warnings; implementing ICustomDialog lets the dialog service create it and
 * bind it to a view model.
 */
using System.Windows;
using Installer.Services.UserInterfaceServices.CustomDialogService;

namespace Installer.Views;

/// <summary>
/// The warning dialog.
/// </summary>
public partial class WarningWindow : Window, ICustomDialog
{
    public WarningWindow()
    {
        InitializeComponent();
    }
}
