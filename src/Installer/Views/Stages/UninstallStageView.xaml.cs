using System.Windows.Controls;

namespace Installer.Views.Stages;

/// <summary>
/// The uninstall stage: the devices to uninstall the driver from.
/// </summary>
public partial class UninstallStageView : UserControl
{
    public UninstallStageView()
    {
        InitializeComponent();
    }
}
