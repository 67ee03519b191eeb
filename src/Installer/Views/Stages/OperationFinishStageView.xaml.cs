using System.Windows.Controls;

namespace Installer.Views.Stages;

/// <summary>
/// The finish stage: the outcome, the components' results and the buttons the model shows.
/// </summary>
public partial class OperationFinishStageView : UserControl
{
    public OperationFinishStageView()
    {
        InitializeComponent();
    }
}
