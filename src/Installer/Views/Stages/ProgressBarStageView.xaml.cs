using System.Windows.Controls;

namespace Installer.Views.Stages;

/// <summary>
/// The progress stage: the status of the running installation.
/// </summary>
public partial class ProgressBarStageView : UserControl
{
    public ProgressBarStageView()
    {
        InitializeComponent();
    }
}
